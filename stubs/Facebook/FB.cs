// Stand-in for the Facebook SDK for Unity (sign-in): FB, FBResult, Facebook.HttpMethod and
// Facebook.FacebookDelegate. Login signs in one local user whose id and name come from the
// environment variables FB_USER_ID and FB_USER_NAME (defaults "1" and "Player"); API answers
// "/me?fields=id,name" with that user as JSON text.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";
	public static string AccessToken { get; private set; } = "";

	static string userName = "";
	// Every token handed out, with the user (id, name) it was handed to.
	static readonly Dictionary<string, string[]> tokens = new Dictionary<string, string[]>();

	public static void Login(string scope, Facebook.FacebookDelegate callback)
	{
		UserId = Setting("FB_USER_ID", "1");
		userName = Setting("FB_USER_NAME", "Player");
		AccessToken = "local-token-" + UserId;
		tokens[AccessToken] = new string[] { UserId, userName };
		IsLoggedIn = true;
		if (callback != null)
			callback(new FBResult("{\"id\":" + JsonSerializer.Serialize(UserId) + ",\"access_token\":" + JsonSerializer.Serialize(AccessToken) + "}", null));
	}

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
	{
		FBResult result;
		if (!IsLoggedIn)
			result = new FBResult("", "not logged in");
		else if (query.StartsWith("/me"))
			result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", UserId }, { "name", userName } }), null);
		else
			result = new FBResult("", "unsupported query " + query);
		if (callback != null)
			callback(result);
	}

	static string Setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	// For the App42 stand-in: the Facebook user (id, name) a token was handed to, or null.
	internal static string[] ProfileForToken(string token)
	{
		string[] profile;
		return token != null && tokens.TryGetValue(token, out profile) ? profile : null;
	}
}

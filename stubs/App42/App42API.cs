// Stand-in for the App42 cloud SDK (com.shephertz.app42.paas.sdk.csharp), a leaderboard and
// storage server. This is a small in-memory replacement: the services built here share one
// store that lasts as long as the program, and every call answers synchronously through the
// App42CallBack it is given.
using System;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.achievement;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public static class App42API
	{
		public static string ApiKey;
		public static string SecretKey;

		public static void Initialize(string apiKey, string secretKey)
		{
			ApiKey = apiKey;
			SecretKey = secretKey;
		}

		public static SocialService BuildSocialService()
		{
			return new SocialService();
		}

		public static StorageService BuildStorageService()
		{
			return new StorageService();
		}

		public static ScoreBoardService BuildScoreBoardService()
		{
			return new ScoreBoardService();
		}

		public static AchievementService BuildAchievementService()
		{
			return new AchievementService();
		}
	}

	public static class App42Log
	{
		public static void Console(string message)
		{
			Debug.Log(message);
		}
	}

	// The one in-memory store behind every service.
	internal static class App42Store
	{
		// game -> user -> best score
		public static readonly Dictionary<string, Dictionary<string, double>> Scores = new Dictionary<string, Dictionary<string, double>>();
		// user name -> the Facebook access token it is linked to
		public static readonly Dictionary<string, string> FacebookLinks = new Dictionary<string, string>();
		// "db/collection" -> "key=value" -> JSON document
		public static readonly Dictionary<string, Dictionary<string, string>> Documents = new Dictionary<string, Dictionary<string, string>>();

		// The Facebook user (id, name) signed in with that token in the Facebook stand-in, or null.
		public static string[] FacebookProfile(string accessToken)
		{
			return FB.ProfileForToken(accessToken);
		}
	}
}

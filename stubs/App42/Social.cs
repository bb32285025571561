// Stand-in for the App42 social service (com.shephertz.app42.paas.sdk.csharp.social): reads the
// Facebook profile of an access token from the Facebook stand-in and links user names to it.
using System;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.social
{
	public class Social
	{
		public class FacebookProfile
		{
			public string id;
			public string name;

			public string GetId()
			{
				return id;
			}

			public string GetName()
			{
				return name;
			}
		}

		public string userName;
		public string facebookAccessToken;
		public FacebookProfile facebookProfile;

		public string GetUserName()
		{
			return userName;
		}

		public string GetFacebookAccessToken()
		{
			return facebookAccessToken;
		}

		public FacebookProfile GetFacebookProfile()
		{
			return facebookProfile;
		}
	}

	public class SocialService
	{
		public void GetFacebookProfile(string accessToken, App42CallBack callBack)
		{
			string userName = null;
			foreach (var link in App42Store.FacebookLinks)
				if (link.Value == accessToken)
					userName = link.Key;
			Answer(userName, accessToken, callBack);
		}

		// Links the user name, and the Facebook id of the token's user, to that token.
		public void LinkUserFacebookAccount(string userName, string accessToken, string appId, string appSecret, App42CallBack callBack)
		{
			string[] profile = App42Store.FacebookProfile(accessToken);
			if (profile != null)
			{
				App42Store.FacebookLinks[userName] = accessToken;
				App42Store.FacebookLinks[profile[0]] = accessToken;
			}
			Answer(userName, accessToken, callBack);
		}

		static void Answer(string userName, string accessToken, App42CallBack callBack)
		{
			string[] profile = App42Store.FacebookProfile(accessToken);
			if (profile == null)
			{
				callBack.OnException(new Exception("Invalid Facebook access token: " + accessToken));
				return;
			}
			Social social = new Social();
			social.userName = userName;
			social.facebookAccessToken = accessToken;
			social.facebookProfile = new Social.FacebookProfile { id = profile[0], name = profile[1] };
			callBack.OnSuccess(social);
		}
	}
}

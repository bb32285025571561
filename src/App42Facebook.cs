/*
 * Links the game to the App42 back-end services and to Facebook login, to save scores, fetch
 * leaderboards and store save data. initialize must run first, because every service field is
 * built there. A leaderboard request sets a flag and starts a chain of callbacks. The friends path
 * goes through Facebook login and the /me request, then APICallback, then initializeFacebook, then
 * OnSuccess, which links the account, and finally UnityFacebookLoginCallback, which submits scores
 * and sets IsInitialized. The public path submits the score first, and SubmitScoreCallBack then
 * runs whichever query is still flagged. The nested callbacks reach this object through
 * GameSaveManager.instance.app42 and pass their results to FacebookHighScore.instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.achievement;
using SimpleJSON;
using UnityEngine;
using Facebook.MiniJSON;
using Social = com.shephertz.app42.paas.sdk.csharp.social.Social;

public class App42FaceBook:MonoBehaviour,App42CallBack
{
	/// <summary>
	/// This stays empty until setAccessToken or LoadFriendsHighScores copies in FB.AccessToken.
	/// </summary>
	private string accessToken = System.String.Empty;
	private string appId = "YOUR_FACEBOOK_APP_ID";
	private string appSecret = "YOUR_FACEBOOK_APP_SECRET";
	SocialService socialService;
	StorageService storageService;
	ScoreBoardService scoreBoardService;
	AchievementService achievementService;
	/// <summary>
	/// UnityFacebookLoginCallback sets this after linking. Once it is set, LoadFriendsHighScores
	/// queries directly without requesting the profile again.
	/// </summary>
	public bool IsInitialized;

	Social social;
	string userName;
	/// <summary>
	/// initializeFacebook requests the profile only once per instance. Later calls do nothing, even
	/// if that first request failed.
	/// </summary>
	bool runOnce = true;

	bool setTokenBool =  false;
	bool setUserBool =  false;
	/// <summary>
	/// SubmitScoreCallBack reads these flags after a submit, and each query clears its own flag as
	/// it is sent.
	/// </summary>
	public bool loadPublicHighScores = false;
	public bool loadFriendsHighScores = false;
	public bool submitHighScores = false;
	
	public void initialize()
	{
		App42API.Initialize("YOUR_APP42_API_KEY","YOUR_APP42_SECRET_KEY");

		socialService =  App42API.BuildSocialService();
		storageService =  App42API.BuildStorageService();
		scoreBoardService = App42API.BuildScoreBoardService();
		achievementService = App42API.BuildAchievementService();
		
		// Asks the hosting web page to run its checkLoginState function.
		Application.ExternalCall("checkLoginState");

	}

	public void LoadPublicHighScores()
	{
		loadPublicHighScores = true;
		// The public board is queried only after this submit succeeds, through
		// SubmitScoreCallBack.
		SubmitHighScore (GameSaveManager.instance.GetHighScore ());
	}

	public void LoadFriendsHighScores()
	{

		loadFriendsHighScores = true;

		if(FB.IsLoggedIn)
		{
			if(!IsInitialized)
			{
				// A token that was already set is kept.
				if(accessToken == System.String.Empty)
				{
					accessToken = FB.AccessToken;
				}
				FB.API ("/me?fields=id,name", Facebook.HttpMethod.GET, this.APICallback);
			}else
			{
				QueryFriendHighScore();
			}
		}else
		{
			// Not logged in, so the player logs in first and AuthCallbackPublic continues the
			// chain. This flag marks a submit as pending.
			submitHighScores = true;
			FB.Login("", this.AuthCallbackPublic);
		}

	}

	//----------FB PUBLIC HIGHSCORES--------------

	private void AuthCallbackPublic(FBResult result)
	{
		if (FB.IsLoggedIn) {
			Debug.Log (FB.UserId);
			// setAccessToken also sets setTokenBool, which lets isSuccess start
			// initializeFacebook.
			setAccessToken(FB.AccessToken);
			FB.API ("/me?fields=id,name", Facebook.HttpMethod.GET, this.APICallback);
		}else{
			LoadingNotification.instance.Dismiss();
			Debug.Log("User cancelled login");
		}

	}


	//these methods are used to load the friends hig hscores and submit to app42 
	void APICallback(FBResult result)
	{
		print ("Result: "+result.Text);
		// The `as IDictionary` cast yields null when the response text is not a JSON object.
		var dict = Json.Deserialize(result.Text) as IDictionary;
		// A failed request or one without a name ends like a cancelled login.
		if(dict == null || !dict.Contains("name")){
			LoadingNotification.instance.Dismiss();
			return;
		}
		setUser(dict["name"].ToString());
		// The chain continues to App42 only when some leaderboard work is pending.
		if(loadPublicHighScores || loadFriendsHighScores || submitHighScores)
		{
			initializeFacebook();
		}

	}

	public void setUser(string userName)
	{
		Log("unity got user: " + userName);
		this.userName = userName;
		setUserBool = true;
	}
	
	public void setAccessToken(string accessToken)
	{
		Log("unity got access token");
		this.accessToken = accessToken;
		setTokenBool = true;
	}
	
	public  void initializeFacebook()
	{
		print("Works");
		if(runOnce)
		{
			Log("initializing facebook");
			runOnce = false;
			try {
				// The result arrives later at OnSuccess or OnException. The catch only covers
				// exceptions thrown while the request is being sent.
				socialService.GetFacebookProfile(accessToken,  this);
			} catch(Exception ex) {
				Log(ex.Message);
			}
		}
	}
	
	
	public void OnSuccess(object response)
	{
		// QueryFriendHighScore, GetAllAchivements and Save read the profile and token from this
		// cached object, so they need this success first.
		social = (Social)response;
		socialService.LinkUserFacebookAccount(userName,accessToken,appId,appSecret, new UnityFacebookLoginCallback());
		Log("userName is " + social.GetUserName());
	}
	
	/// <summary>
	/// Calling this after a token has arrived starts initialization. It returns true only once the
	/// link callback has run.
	/// </summary>
	public bool isSuccess()
	{
		if(setTokenBool)
		{
			initializeFacebook();
		}
		return IsInitialized;
	}

	public void OnException(Exception e)
	{
		Log("Exception : " + e);
	}

	//--------------SCORE FUNCTIONS --------------
	
	public void SubmitHighScore(int score)
	{
		// The public board key is the user name, then "@", then the device id. The leaderboard
		// callbacks split on "@" to show only the name.
		scoreBoardService.SaveUserScore("GalacticJunkPSM", GameSaveManager.instance.GetUserName() + "@" + SystemInfo.deviceUniqueIdentifier, score, new SubmitScoreCallBack());
	}
	
	//-----------HIGH SCORES--------------
	//FACEBOOK AND PUBLIC
	
	public void QueryFriendHighScore()
	{
		// The token comes from the cached social object, not from the accessToken field. At most
		// 100 rankers are requested.
		scoreBoardService.GetTopNRankersFromFacebook("GalacticJunkFriends", social.GetFacebookAccessToken() ,  100 , new FacebookFriendsCallBack ());
		// The flag is cleared as soon as the request is sent, not when its result arrives.
		loadFriendsHighScores = false;
	}
	
	public void QueryTopHighScore()
	{
		scoreBoardService.GetTopNRankers("GalacticJunkPSM",  100,  new PSMLeaderboards ());
		loadPublicHighScores = false;
	}

	//back end methods to set and get achivemnents

	public void EarnAchivement(string achievementName,string description)
	{
	}
	
	public void GetAllAchivements()
	{
		achievementService.GetAllAchievementsForUserInGame(social.GetFacebookProfile().GetId(), "GalacticJunk", new AchivementGetCallBack());
	}

	//-----------------CLOUD SAVES -------------------
	
	public void Save(byte[] data)
	{	
		Log("starting save...");
		
		string dbName = "GalacticJunk";
		string collectionName= "savedGame";
		
		JSONClass saveDocument =  new JSONClass();
		// The document is keyed by the Facebook profile id, so each user has one saved game that
		// is updated in place.
		saveDocument.Add("userId",social.facebookProfile.id);
		// Base64 lets the binary save data fit in a JSON string.
		saveDocument.Add("save",Convert.ToBase64String(data));
		
		Log("the save data: " + saveDocument.ToString());
		
		try
		{
			storageService.SaveOrUpdateDocumentByKeyValue(dbName, collectionName, "userId", social.facebookProfile.id, saveDocument.ToString(), new App42Save());
		}
		catch(Exception e)
		{
			Log("Exception : " + e);
		}

	}
	public void Load()
	{
	}

	public class App42Save : App42CallBack
	{	
		
		public void OnSuccess(object response)
		{
			Storage storage = (Storage)response;
			
			IList<Storage.JSONDocument>  jsonDocList = storage.GetJsonDocList();
			Log("Save Success");
		}
		
		
		public void OnException(Exception e)
		{
			Log("Exception : " + e);
		}
	}
	
	public class App42Load : App42CallBack
	{	
		
		public void OnSuccess(object response)
		{
			Storage storage = (Storage)response;
			
			IList<Storage.JSONDocument>  jsonDocList = storage.GetJsonDocList();
			Log("Load Success");
			
			for(int i = 0; i< jsonDocList.Count; i++)
			{
				string jsonDoc = jsonDocList[i].GetJsonDoc();
				
				JSONObject json = new JSONObject (jsonDoc);
				// Each document's "save" field is decoded and handed to GameSaveManager.
				// OnException hands over null instead.
				GameSaveManager.instance.App42LoadCallBack(Convert.FromBase64String(json.GetField("save").str));
				
			}
		}
		
		public void OnException(Exception e)
		{
			Log("Exception : " + e);
			GameSaveManager.instance.App42LoadCallBack(null);
		}
	}
	
	//------------LEADERBOARD--------
	
	public class PSMLeaderboards : App42CallBack
	{	
		public void OnSuccess(object response)
		{
			
			Game game = (Game)response;
			HighScore[] highScores = new HighScore[game.GetScoreList().Count];
			
			for(int i = 0; i< game.GetScoreList().Count; i++)
			{
				// Only the part before "@" is shown. For example, "pilot@1234" displays as
				// "pilot".
				string[] split = game.GetScoreList()[i].GetUserName().Split('@');
				highScores[i].name = split[0];
				// The score is shown with an "M" suffix, so 250 becomes "250M".
				highScores[i].score = (game.GetScoreList()[i].GetValue() + "M");

			}

			FacebookHighScore.instance.SetScore(highScores);
		}
		
		public void OnException(Exception e)
		{
			Log("Exception : " + e);
		}
	}

	
	public class UnityFacebookLoginCallback : App42CallBack
	{	
		
		public void OnSuccess(object response)
		{
			Log("Login Success");
			
			// The friends board is keyed by Facebook id and the public board by name@id. Both
			// receive the locally saved high score.
			GameSaveManager.instance.app42.scoreBoardService.SaveUserScore("GalacticJunkFriends", GameSaveManager.instance.app42.social.GetFacebookProfile().GetId(), GameSaveManager.instance.GetHighScore(), new SubmitScoreCallBack());
			GameSaveManager.instance.app42.scoreBoardService.SaveUserScore("GalacticJunkPublic", GameSaveManager.instance.app42.social.GetFacebookProfile().GetName() + "@" + GameSaveManager.instance.app42.social.GetFacebookProfile().GetId(), GameSaveManager.instance.GetHighScore(), new SubmitScoreCallBack());
			// This is set after both submits have been sent, not after they complete.
			GameSaveManager.instance.app42.IsInitialized = true;
		}
		
		public void OnException(Exception e)
		{
			
			Log("Exception : " + e);
			
		}
	}
	
	
	public class SubmitScoreCallBack : App42CallBack
	{	
		
		public void OnSuccess(object response)
		{
			// Any successful submit clears the pending-submit flag.
			GameSaveManager.instance.app42.submitHighScores = false;
			Game game = (Game)response;
			Log("Submit Score Success");
			for(int i = 0;i<game.GetScoreList().Count;i++)
			{
			}
			
			// Both flags can be set at once, and each one starts its own query.
			if(GameSaveManager.instance.app42.loadFriendsHighScores)
				GameSaveManager.instance.app42.QueryFriendHighScore();
			if(GameSaveManager.instance.app42.loadPublicHighScores)
				GameSaveManager.instance.app42.QueryTopHighScore();
		}
		
		public void OnException(Exception e)
		{
			
			Log("Exception : " + e);
			
		}
	}
	
	
	public class FacebookFriendsCallBack : App42CallBack
	{
		
		public void OnSuccess(object response)
		{
			
			Game game = (Game)response;
			HighScore[] highScore = new HighScore[game.GetScoreList().Count];
			
			for(int i=0; i< game.GetScoreList().Count; i++)
			{
				highScore[i].score = (game.GetScoreList()[i].GetValue() + "M");
				highScore[i].name = (game.GetScoreList()[i].GetFacebookProfile().GetName());
				highScore[i].facebookId = (game.GetScoreList()[i].GetFacebookProfile().GetId());

			}
			FacebookHighScore.instance.SetScore(highScore);
		}
		
		public void OnException(Exception e)
		{
			
			Log("Exception : " + e);
		}
	}

	public class PublicHighScoreCallBack : App42CallBack
	{
		string accessToken;
		public PublicHighScoreCallBack(string accessToken)
		{
			this.accessToken = accessToken;
		}
		public void OnSuccess(object response)
		{
			
			Game game = (Game)response;
			HighScore[] highScores = new HighScore[game.GetScoreList().Count];
			
			for(int i = 0; i< game.GetScoreList().Count; i++)
			{
				string[] split = game.GetScoreList()[i].GetUserName().Split('@');

				highScores[i].name = split[0];
				highScores[i].score = (game.GetScoreList()[i].GetValue() + "M");
				// A Facebook id is stored only when the user name contains "@".
				if( split.Length > 1)
				{
					highScores[i].facebookId = split[1];
				}
			}
			FacebookHighScore.instance.SetScore(highScores);
		}
		
		public void OnException(Exception e)
		{
			 App42Log.Console("Exception : " + e);
		}
	}

	public class AchivementCallBack : App42CallBack
	{
		
		public void OnSuccess(object response)
		{
			Achievement achivement = (Achievement)response;
		}
		
		public void OnException(Exception e)
		{
			App42Log.Console("Exception : " + e);
			
		}
	}

	public class AchivementGetCallBack : App42CallBack
	{
		
		public void OnSuccess(object response)
		{
			var list  = (IList<Achievement>)response;
			for(int x = 0; x < list.Count; x++)
			{
			}
		}
		
		public void OnException(Exception e)
		{
			
			App42Log.Console("Exception : " + e);
		}
	}
	
	public static void Log(string message)
	{
		// Messages go to the browser console through the hosting page, not to Unity's log.
		Application.ExternalCall("console.log", message);
	}
}

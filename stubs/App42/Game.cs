// Stand-in for the App42 leaderboard service (com.shephertz.app42.paas.sdk.csharp.game):
// scores are kept per game and user (the best one counts), top-N lists come best first.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	/// <summary>
	/// Game carries a leaderboard name and its scores. ScoreBoardService keeps each user's best
	/// score per game in App42Store.Scores, answers a save with only the score just sent, and
	/// answers top-N queries best first, capped at max and limited to users linked to the token.
	/// </summary>
	public class Game
	{
		public class Score
		{
			public string userName;
			public double value;
			public social.Social.FacebookProfile facebookProfile;

			public string GetUserName()
			{
				return userName;
			}

			public double GetValue()
			{
				return value;
			}

			public social.Social.FacebookProfile GetFacebookProfile()
			{
				return facebookProfile;
			}
		}

		public string name;
		public IList<Score> scoreList = new List<Score>();

		public IList<Score> GetScoreList()
		{
			return scoreList;
		}
	}

	public class ScoreBoardService
	{
		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
		{
			Dictionary<string, double> scores;
			if (!App42Store.Scores.TryGetValue(gameName, out scores))
				App42Store.Scores[gameName] = scores = new Dictionary<string, double>();
			double best;
			if (!scores.TryGetValue(userName, out best) || gameScore > best)
				scores[userName] = gameScore;

			Game game = new Game { name = gameName };
			game.scoreList.Add(new Game.Score { userName = userName, value = gameScore });
			callBack.OnSuccess(game);
		}

		public void GetTopNRankers(string gameName, int max, App42CallBack callBack)
		{
			callBack.OnSuccess(TopN(gameName, max, null, null));
		}

		// Only the users linked to that token (see SocialService.LinkUserFacebookAccount), each
		// score carrying the token's Facebook profile.
		public void GetTopNRankersFromFacebook(string gameName, string fbAccessToken, int max, App42CallBack callBack)
		{
			string[] profile = App42Store.FacebookProfile(fbAccessToken);
			if (profile == null)
			{
				callBack.OnException(new Exception("Invalid Facebook access token: " + fbAccessToken));
				return;
			}
			callBack.OnSuccess(TopN(gameName, max, fbAccessToken, profile));
		}

		static Game TopN(string gameName, int max, string fbAccessToken, string[] profile)
		{
			Game game = new Game { name = gameName };
			Dictionary<string, double> scores;
			if (!App42Store.Scores.TryGetValue(gameName, out scores))
				return game;
			string linkedToken;
			foreach (var entry in scores.OrderByDescending(s => s.Value))
			{
				if (game.scoreList.Count >= max)
					break;
				if (fbAccessToken != null && !(App42Store.FacebookLinks.TryGetValue(entry.Key, out linkedToken) && linkedToken == fbAccessToken))
					continue;
				Game.Score score = new Game.Score { userName = entry.Key, value = entry.Value };
				if (profile != null)
					score.facebookProfile = new social.Social.FacebookProfile { id = profile[0], name = profile[1] };
				game.scoreList.Add(score);
			}
			return game;
		}
	}
}

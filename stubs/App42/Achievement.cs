// Stand-in for the App42 achievement service (com.shephertz.app42.paas.sdk.csharp.achievement):
// no achievements are ever earned on this server, so every user's list is empty.
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.achievement
{
	public class Achievement
	{
	}

	public class AchievementService
	{
		public void GetAllAchievementsForUserInGame(string userName, string gameName, App42CallBack callBack)
		{
			callBack.OnSuccess(new List<Achievement>());
		}
	}
}

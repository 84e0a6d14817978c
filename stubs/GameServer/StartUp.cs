// Stand-in for the game's server (see Server.cs): what the login reply carries for the start-up popups.
// Attendance (data/attendance.json: the reward of each day of a 7-day round): the first login of a day
// gives that day's reward to the player and puts the daily popup (0) in popupRotation. Events
// (data/events.json): the event goods list, the main event shown (1), the version-up reward given once to
// a player who signed up before it. The main event and the friend ranking (3) follow the daily popup on the
// first login of a day. The server's day can be moved on
// with GAME_SERVER_DAYS (days added to its clock), to play the next day's login.
// Keys kept: `attendDay`, `attendCount`, `updateRewardVersion`, `cid` (the login's social channel id).
// The monthly package (`monthlyPackage`: {"day", "days", "items": [[code, count], ...]}, kept by a paid
// purchase; the store stand-in answers unpaid, so a job seeds it): the first login of each later day
// gives that day's items and sends pkgType 1, pkgDay, pkgItem (the monthly item reward popup).
// The hall of fame (events.json's hallOfFame, kept: `hallOfFame`): see StartUpReply.
// The push reward: a login whose localPushReward is 1 (3 to 7 days away) or 2 (7 days or more) gets that
// reward of data/events.json's pushReward; localPushStatus 0 lets the client set its reminders again.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		public static long ServerDay()
		{
			long nDays;
			long.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_DAYS"), out nDays);
			return PlayerStore.Now() / 86400 + nDays;
		}

		// Gives an item code's count to the player (rubies 501, gold 502, hearts 503, items).
		public static void GiveItem(JsonObject player, int nItem, long nCount)
		{
			AddMail(player, "gift", "0", string.Empty, nItem, (int)nCount);
			JsonArray arrMail = MailOf(player);
			JsonObject mail = arrMail[arrMail.Count - 1].AsObject();
			arrMail.RemoveAt(arrMail.Count - 1);
			TakeMail(player, mail);
		}

		// Fills the login reply's start-up keys (call last, with the login's form) and saves the player.
		public static JsonObject StartUpReply(Dictionary<string, string> form, JsonObject player, JsonObject reply)
		{
			bool bFirstLogin = player["updateRewardVersion"] == null;
			if (Field(form, "cid", "-1") != "-1")
				player["cid"] = Field(form, "cid");
			JsonArray arrRotation = new JsonArray();

			JsonArray arrAttend = ServerData.Read("attendance").AsArray();
			long nToday = ServerDay();
			long nCount = Num(player, "attendCount") % arrAttend.Count;
			string strPush = Field(form, "localPushReward", "0");
			JsonNode pushReward = ServerData.Read("events")["pushReward"];
			if (pushReward != null && pushReward[strPush] != null)
			{
				foreach (JsonNode item in pushReward[strPush].AsArray())
					GiveItem(player, (int)item[0], (long)item[1]);
				Server.Log("push reward " + strPush + " for " + (string)player["uid"]);
			}
			reply["localPushStatus"] = 0;
			JsonObject package = player["monthlyPackage"] as JsonObject;
			if (package != null && Num(player, "attendDay", -1) != nToday && Num(package, "day") < Num(package, "days"))
			{
				package["day"] = Num(package, "day") + 1;
				foreach (JsonNode item in package["items"].AsArray())
					GiveItem(player, (int)item[0], (long)item[1]);
				Server.Log("monthly package day " + Num(package, "day") + " for " + (string)player["uid"]);
				reply["pkgType"] = 1;
				reply["pkgDay"] = Num(package, "day");
				reply["pkgItem"] = package["items"].DeepClone();
			}
			if (Num(player, "attendDay", -1) != nToday)
			{
				player["attendDay"] = nToday;
				player["attendCount"] = nCount + 1;
				GiveItem(player, (int)arrAttend[(int)nCount][0], (long)arrAttend[(int)nCount][1]);
				Server.Log("attendance day " + (nCount + 1) + " for " + (string)player["uid"] + ": item " + arrAttend[(int)nCount][0] + " x" + arrAttend[(int)nCount][1]);
				reply["dailyBonus"] = 0;
				reply["dailyBonusCount"] = nCount;
				arrRotation.Add((int)POPUP_DAILY);
				arrRotation.Add(1);
				arrRotation.Add(3);
			}
			else
			{
				reply["dailyBonus"] = 1;
				reply["dailyBonusCount"] = 0;
			}
			reply["dailyItem"] = arrAttend;
			reply["dailyBonusMonth"] = 0;

			JsonNode events = ServerData.Read("events");
			reply["eventPrtList"] = events["eventPrtList"].DeepClone();
			reply["eventPrtView"] = events["eventPrtView"].DeepClone();
			// The sign-up's login opens none: the new user's first map goes on to stage 1 by itself.
			reply["popupRotation"] = Num(player, "logins") > 1 ? arrRotation : new JsonArray();

			long nUpdate = Num(events["updateReward"].AsObject(), "version");
			JsonArray arrUpdate = new JsonArray();
			if (bFirstLogin)
				player["updateRewardVersion"] = nUpdate;
			else if (Num(player, "updateRewardVersion") < nUpdate)
			{
				player["updateRewardVersion"] = nUpdate;
				foreach (JsonNode item in events["updateReward"]["items"].AsArray())
				{
					if ((long)item[1] > 0)
						GiveItem(player, (int)item[0], (long)item[1]);
					arrUpdate.Add(item.DeepClone());
				}
				Server.Log("version-up reward for " + (string)player["uid"]);
			}
			reply["migrationReward"] = arrUpdate;

			// The hall of fame (data/events.json's hallOfFame: [stage, item code, count]): the first login after
			// that stage's first clear gives the reward and opens the hall of fame popup (theHallOfFameGuest 1).
			JsonArray arrFame = events["hallOfFame"].AsArray();
			reply["theHallOfFame"] = arrFame.DeepClone();
			JsonObject stage = StageResult(player, (int)arrFame[0], false);
			if (player["hallOfFame"] == null && stage != null && Num(stage, "clearCount") > 0)
			{
				player["hallOfFame"] = nToday;
				GiveItem(player, (int)arrFame[1], (long)arrFame[2]);
				Server.Log("hall of fame for " + (string)player["uid"] + ": item " + arrFame[1] + " x" + arrFame[2]);
				reply["theHallOfFameGuest"] = 1;
			}

			int nBadge = 0;
			AchieveRows(player, "daily", ref nBadge);
			AchieveRows(player, "main", ref nBadge);
			reply["achieveBadge"] = nBadge;
			reply["gradeId"] = GradeId(player);
			AddWelcomeMail(player);
			reply["mailCount"] = MailCount(player);
			PlayerStore.Save(player);
			return SyncReply(player, reply);
		}

		private const int POPUP_DAILY = 0;

		// The events' images (the CDN's eventUrl, Server.EVENT_PATH): a blank 2x2 PNG for every one.
		public const string EVENT_IMAGE = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAADklEQVR4nGP4DwYMEAoAU7oL9ZisIGcAAAAASUVORK5CYII=";
	}
}

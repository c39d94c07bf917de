/*
 * Shared client state and the path that requests take to the server. Global holds static objects
 * that every scene reads directly: the stage canvas, the GData copy of server data and the event
 * dispatcher. Replacing Global.Data therefore changes what Super.GData and the lookups below see.
 * Super collects hints and does layout arithmetic. GameInstance turns each request into a command
 * ID plus colon-joined arguments and hands it to Connection, which must be set before the first
 * send.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using Server.Protocol;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Data;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameFramework
{
	public static class Global
	{
		/// <summary>The stage.</summary>
		public static Canvas GlobalMainWindow = new Canvas();
		public static GData Data = new GData();
		public static EventDispatcher GlobalEventDispatcher = new EventDispatcher();

		public static string GetLang(string text)
		{
			return text;
		}

		public static SceneUIClasses GetMapSceneUIClass()
		{
			return Data.MapSceneUIClass;
		}

		public static string FormatRoleName(RoleData roleData)
		{
			return roleData.RoleName;
		}

		/// <summary>
		/// List.Find returns the first entry whose name matches exactly, or null when none does.
		/// </summary>
		public static FriendData FindFriendData(string otherRoleName)
		{
			return Data.FriendDataList.Find(fd => fd.OtherRoleName == otherRoleName);
		}

		public static long GetCorrectLocalTime()
		{
			// Milliseconds of local time counted from DateTime.MinValue; callers compare two
			// readings, so only differences matter.
			return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
		}

		public static string GetGameResImageURL(string path)
		{
			return "NetImages/GameRes/" + path;
		}
	}

	public static class Super
	{
		/// <summary>The hints shown on the screen.</summary>
		public static List<string> Hints = new List<string>();

		/// <summary>
		/// Reads Global.Data on each access, so it follows any replacement of that object.
		/// </summary>
		public static GData GData { get { return Global.Data; } }

		public static void HintMainText(string text, int fontSize, int seconds)
		{
			Hints.Add(text);
		}

		public static Point GetObjectCenterPos(UIElement element)
		{
			// Center from the top-left corner: an element at 600, 660 sized 40 by 40 gives 620,
			// 680.
			return new Point(element.Left + element.Width / 2, element.Top + element.Height / 2);
		}

		public static int GetChildLeft(int outerWidth, int innerWidth)
		{
			// Integer division truncates toward zero: outer 1280 and inner 730 give 275, and an
			// inner size larger than the outer gives a negative offset.
			return (outerWidth - innerWidth) / 2;
		}

		public static int GetChildTop(int outerHeight, int innerHeight)
		{
			return (outerHeight - innerHeight) / 2;
		}
	}
}

namespace AldaRix.GameFramework.Data
{
	/// <summary>
	/// The client's copy of what the server sent.
	/// </summary>
	public class GData
	{
		public RoleData OtherRoleData;
		public List<JingMaiData> OtherJingMaiDataList;
		public TeamData CurrentTeamData;
		public List<FriendData> FriendDataList = new List<FriendData>();
		public List<SkillData> SkillDataList = new List<SkillData>();
		public SceneUIClasses MapSceneUIClass;
	}
}

namespace AldaRix.GameFramework.Logic
{
	public enum SceneUIClasses { Normal, KuafuHuodong }

	public enum GameChatChannelTypes { Private }

	public enum GameInfoTypeIndexes { Error }

	public enum ShowGameInfoTypes { ErrAndBox }

	public class PlayGameContolEvent
	{
	}

	public static class GGameInfocs
	{
		/// <summary>The game messages shown.</summary>
		public static List<string> Messages = new List<string>();

		public static void AddGameInfoMessage(GameInfoTypeIndexes index, ShowGameInfoTypes showType, string text)
		{
			Messages.Add(text);
		}
	}
}

namespace AldaRix.GameFramework.Network
{
	/// <summary>
	/// The game client: each request goes to the server as its command ID and its arguments joined
	/// by ':'.
	/// </summary>
	public class GameInstance
	{
		public static GameInstance Game = new GameInstance();

		public ITCPClient Connection;

		public void SendGameCmd(TCPGameServerCmds cmd, params object[] args)
		{
			// Arguments are joined with ':' using their ToString, and with no arguments the data
			// is an empty string; a null Connection throws NullReferenceException here.
			Connection.SendCmd((int)cmd, string.Join(":", args));
		}

		public void SpriteGoodsExchange(int otherRoleID, int exchangeType, int exchangeID)
		{
			// For example, otherRoleID 1001, type 1 and ID -1 send command 1 with data 1001:1:-1.
			SendGameCmd(TCPGameServerCmds.GoodsExchange, otherRoleID, exchangeType, exchangeID);
		}

		public void SpriteAddFriend(int dbID, string otherRoleName, int friendType)
		{
			SendGameCmd(TCPGameServerCmds.AddFriend, dbID, otherRoleName, friendType);
		}

		public void SpriteTeam(int teamCmd, int thingOpt, int extTag)
		{
			SendGameCmd(TCPGameServerCmds.Team, teamCmd, thingOpt, extTag);
		}

		public void SpriteQueryIDByName(string roleName, int queryType)
		{
			SendGameCmd(TCPGameServerCmds.QueryIDByName, roleName, queryType);
		}
	}
}

namespace Server
{
	public enum FriendTypes { Friend, Block, Enemy }

	public enum TeamCmds { CreateAndAllowOthers }

	public enum QueryIDTypes { TeamInfo }
}

namespace Server.Protocol
{
	/// <summary>
	/// The game server's command IDs, one a request.
	/// </summary>
	public enum TCPGameServerCmds
	{
		GoodsExchange = 1,
		AddFriend,
		Team,
		QueryIDByName,
		QueryChuanCheng,
		QueryShiLianTa,
		QueryForge,
		QuerySubForge,
	}
}

namespace Server.Tools
{
	public static class StringUtil
	{
		/// <summary>
		/// Puts args[i] in place of each {i} of the format.
		/// </summary>
		public static string substitute(string format, params object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				format = format.Replace("{" + i + "}", args[i].ToString());
			}
			return format;
		}
	}
}

namespace Server.Data
{
	public class RoleData
	{
		public int RoleID;
		public string RoleName;
	}

	public class FriendData
	{
		public int DbID;
		public string OtherRoleName;
		public int FriendType;
	}

	public class SkillData
	{
		public int SkillID;
		/// <summary>The skill's degree, and the degree its next level needs.</summary>
		public int Degree, NextLevelDegree;
	}

	public class TeamData
	{
	}

	public class JingMaiData
	{
	}
}

using System;
using System.Collections.Generic;
using Server.Data;
using Server.Protocol;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Network;
using AldaRix.GameEngine.SilverLight;

namespace GameServerScript.Scripts.Logic
{
	public class BasePlayZone
	{
		/// <summary>The canvas that holds the scene's windows.</summary>
		public Canvas Root = new Canvas();

		protected void InitChildWindow(GChildWindow win, string title)
		{
			win.Title = title;
			Canvas.SetZIndex(win, ++GChildWindow.ZZ);
		}

		/// <summary>
		/// Hides the window; it stays in Root.
		/// </summary>
		protected void CloseChildWindow(GChildWindow win)
		{
			win.Visibility = false;
		}
	}
}

namespace GameServerScript.Scripts.UI
{
	public interface ISystemHelpPart
	{
	}

	/// <summary>
	/// The base of the parts shown in a window's body.
	/// </summary>
	public class BasePart : Canvas
	{
		public ImageURL BodyBackgroundURL;
		public Action<object, DPSelectedItemEventArgs> DPSelectedItem;

		public void InitPartSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void Destroy()
		{
			DPSelectedItem = null;
		}
	}

	/// <summary>
	/// Another role's profile: DataFields as the server sent it, [0] the role ID, [1] its name.
	/// </summary>
	public class OtherAttributePart : BasePart
	{
		public new Func<object, DPSelectedItemEventArgs, bool> DPSelectedItem;
		public string[] DataFields;

		public void GetNewData()
		{
			Super.GData.OtherRoleData = new RoleData { RoleID = int.Parse(DataFields[0]), RoleName = DataFields[1] };
		}
	}

	public class SkillPart : BasePart
	{
		public List<SkillData> SkillDataList;

		public void InitPartData()
		{
			GetNewData();
		}

		/// <summary>
		/// Takes the role's skills; with onlyOnce a list already taken is kept.
		/// </summary>
		public void GetNewData(bool onlyOnce = false)
		{
			if (!onlyOnce || null == SkillDataList)
			{
				SkillDataList = new List<SkillData>(Global.Data.SkillDataList);
			}
		}

		public void CleanUpChildWindows()
		{
			Children.ForEach(c => (c as GChildWindow)?.Visibility = false);
		}
	}

	public class FriendsPart : BasePart
	{
		public List<FriendData> FriendDataList;

		public void GetNewData()
		{
			FriendDataList = new List<FriendData>(Global.Data.FriendDataList);
		}
	}

	public class ZhuangBeiChuanChengPart : BasePart
	{
		public void InitPartData()
		{
			GameInstance.Game.SendGameCmd(TCPGameServerCmds.QueryChuanCheng);
		}
	}

	public class ShiLianTaPart : BasePart
	{
		public void InitPartData()
		{
			GameInstance.Game.SendGameCmd(TCPGameServerCmds.QueryShiLianTa);
		}
	}

	public class ForgePart : BasePart
	{
		public bool Forging;

		public void InitPartData()
		{
			GameInstance.Game.SendGameCmd(TCPGameServerCmds.QueryForge);
		}
	}

	public class SubForgePart : BasePart
	{
		public bool Forging;
		/// <summary>The goods whose icon is shown as needed; -1 for none.</summary>
		public int NeedGoodsID = -1;

		public void InitPartData()
		{
			GameInstance.Game.SendGameCmd(TCPGameServerCmds.QuerySubForge);
		}

		public void SetNeedGoodsIcon(int goodsID)
		{
			NeedGoodsID = goodsID;
		}
	}

	public class HunQiHuiShouPart : BasePart
	{
	}

	public class HuiZhangHuiShouPart : BasePart
	{
	}

	public class TopListPart : BasePart
	{
		public bool m_bIsModalSate;
	}

	public class NPCMobaiPart : BasePart
	{
		public bool IsModalVisable;
	}

	public class GameChatBoxPart : BasePart
	{
		public int ChannelType;
		public string RoleName;
	}
}

/*
 * Opens, toggles and closes this zone's pop-up child windows: another player's attributes, skills,
 * friends, equipment inheritance, the tower, forging, the second forge window and the two recycle
 * windows. Each window is built lazily as a GChildWindow paired with a content part, and each
 * window/part pair lives in fields of this class. A build goes through InitChildWindow, wires
 * ChildWindowClose, adds the window to Root.Children, sizes the part to the body minus 18 by 9,
 * then calls SetContent. A later Show call either toggles visibility or returns at once. Close
 * methods null the window and part fields so the next Show rebuilds them, except CloseSkillWindow,
 * which only hides its window.
 */
using System;
using Server;
using Server.Data;
using Server.Protocol;
using Server.Tools;
using AldaRix.GameFramework.Data;
using AldaRix.GameFramework.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using GameServerScript.Scripts.UI;
using GameServerScript.Scripts.Logic;
using AldaRix.GameEngine.Tools;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
	/// <summary>
	/// If the window already exists, it is reused and fed the new dataFields. With caching true, a
	/// newly built window is left hidden so a later call only has to show it.
	/// </summary>
	protected void ShowOtherAttributeWindow(string[] dataFields, bool caching = false)
	{
		// On reuse, a visible window first goes through CloseOtherAttributeWindow and is then made
		// visible again, so a repeat call refreshes the window instead of toggling it off.
		if (null != OtherAttributeWindow)
		{
			if (OtherAttributeWindow.Visibility)
			{
				CloseOtherAttributeWindow();
			}
			OtherAttributeWindow.Visibility = true;
			otherAttributePart.DataFields = dataFields;
			otherAttributePart.GetNewData();
			return;
		}

		// These two flags on other parts are cleared only when this window is first built, not on
		// reuse.
		if (null != topListPart) topListPart.m_bIsModalSate = false;
		
		if(NPCMobaiPart != null) 
			NPCMobaiPart.IsModalVisable = false;
		
		OtherAttributeWindow = U3DUtils.NEW<GChildWindow>();
		InitChildWindow(OtherAttributeWindow, Global.GetLang(""));
		OtherAttributeWindow.ModalType = ChildWindowModalType.TransBak;
		// Closing clears the viewed player's role data and the second data list. The item handler
		// below reads Super.GData.OtherRoleData, so it only holds valid data while this window is
		// open.
		OtherAttributeWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			CloseOtherAttributeWindow();
            Super.GData.OtherRoleData = null;
            Global.Data.OtherJingMaiDataList = null;
			return true;
		};

		Root.Children.Add(OtherAttributeWindow);

		otherAttributePart = U3DUtils.NEW<OtherAttributePart>();
		otherAttributePart.DataFields = dataFields;
		otherAttributePart.GetNewData();
		// Dispatches on e.ID, and for some IDs also on e.Type. Every path returns true.
		otherAttributePart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
		{
			if (-1 == e.ID)
			{
				CloseOtherAttributeWindow();
			}
			else if (1 == e.ID && 6 == e.Type)
			{
                // ID 1 with Type 6 asks the game for an exchange with the viewed role, except in
                // the KuafuHuodong scene class, where only a hint text is shown and the window
                // stays open.
                if (Global.GetMapSceneUIClass() == SceneUIClasses.KuafuHuodong)
                {
                    Super.HintMainText(Global.GetLang("当前不能进行此操作"), 10, 3);
                }
                else
                {
                    GameInstance.Game.SpriteGoodsExchange(Super.GData.OtherRoleData.RoleID, 1, -1);
                    CloseOtherAttributeWindow(); 
                }
			}
			else if (2 == e.ID)
			{
				// A private chat opens only when the formatted name is non-empty, but the window
				// closes either way.
				string roleName = Global.FormatRoleName(Super.GData.OtherRoleData);
				if (0 < roleName.Length)
					PrivateChat(roleName);
                MUDebug.Log("私聊");
				CloseOtherAttributeWindow();
			}
			else if (3 == e.ID && -1 != e.Type)
			{
                // ID 3 with any Type other than -1 adds or moves the role named by e.Tag in the
                // friend lists, using e.Type as the target list. In the KuafuHuodong scene it
                // returns early with a hint.
                if (Global.GetMapSceneUIClass() == SceneUIClasses.KuafuHuodong)
                {
                    Super.HintMainText(Global.GetLang("当前不能进行此操作"), 10, 3);
                    return true;
                }

                int newFriendType = e.Type;

		        FriendData fd = Global.FindFriendData(e.Tag.ToString());
                // With no existing record, the add is sent with -1 in place of a database id.
                if (null == fd)
                {
                    GameInstance.Game.SpriteAddFriend(-1, e.Tag.ToString(), newFriendType);
                }
                else
                {
                    // With an existing record, a different type re-sends using fd.DbID, which
                    // moves the entry. For example, an Enemy entry clicked with a Block type is
                    // sent again with the Block type.
                    if (fd.FriendType != newFriendType)
                    {
                        GameInstance.Game.SpriteAddFriend(fd.DbID, fd.OtherRoleName, newFriendType);
                    }
                    else
                    {
                        // Same type: nothing is sent, and the hint names the list. The label
                        // defaults to the friend label unless the type is Block or Enemy.
                        string typeName = Global.GetLang("好友");
                        if (fd.FriendType == (int)FriendTypes.Block)
                        {
                            typeName = Global.GetLang("屏蔽");
                        }
                        else if (fd.FriendType == (int)FriendTypes.Enemy)
                        {
                            typeName = Global.GetLang("仇人");
                        }

                        Super.HintMainText(StringUtil.substitute(Global.GetLang("【{0}】已经在{1}列表中"), fd.OtherRoleName, typeName), 10, 3);
                    }
                }
			}
			else if (5 == e.ID)
			{
                if (Global.GetMapSceneUIClass() == SceneUIClasses.KuafuHuodong)
                {
                    Super.HintMainText(Global.GetLang("当前不能进行此操作"), 10, 3);
                }
                else
                {
                    // ID 5 first creates a team that lets others join, but only when the player
                    // has no CurrentTeamData. It then asks the server for the id behind the e.Tag
                    // name for team info.
                    if (null == Global.Data.CurrentTeamData)
                    {
                        GameInstance.Game.SpriteTeam((int)TeamCmds.CreateAndAllowOthers, e.GetThingOpt, 0);
                    }

                    GameInstance.Game.SpriteQueryIDByName(e.Tag.ToString(), (int)QueryIDTypes.TeamInfo);
                }
			}

			return true;
		};

		// This part is placed at offset 0,0 without InitPartSize, unlike the other parts here,
		// which use 9,0 and the body size minus 18 by 9.
		OtherAttributeWindow.SetContent(OtherAttributeWindow.BodyPresenter, otherAttributePart, 0, 0, true);
		OtherAttributeWindow.Top = 9;
		
		if (caching)
		{
			OtherAttributeWindow.Visibility = false;
		}
	}

	///
	/// 技能窗.
	///
	protected bool IsShowSkillWindow()
	{
		// Reports whether the skill window exists and is visible. Hidden or not yet built both
		// count as false.
		return null != SkillWindow && SkillWindow.Visibility;
	}

	protected void CloseSkillWindow()
	{
		// Before hiding, this stores the on-screen center of the bottom menu's SkillBtn in
		// WinTouchPos, cleans up the skill part's child windows and calls JugeSkillDegreeHints.
		// SkillWindow and skillPart are kept, not nulled, so ShowSkillWindow can reuse them.
		if (null != SkillWindow)
		{
			SkillWindow.WinTouchPos = Super.GetObjectCenterPos(BottomMenu.FindName("SkillBtn"));
            skillPart.CleanUpChildWindows();
			SkillWindow.Visibility = false;
            JugeSkillDegreeHints();
			this.CloseChildWindow(SkillWindow);
		}
	}

	/// <summary>
	/// toSelectSkillID is not read in this method. onlyOnce goes to skillPart.GetNewData only when
	/// an existing hidden window is shown again.
	/// </summary>
	protected void ShowSkillWindow(int toSelectSkillID = -1, bool caching = false, bool onlyOnce = false)
	{
		if (null != SkillWindow)
		{
			// A positive HideSkillWindowTicks marks a pending timed hide. While it is set,
			// toggling is ignored and ReShowSkillWindow brings the window back.
			if (0 < HideSkillWindowTicks)
			{
				return;
			}

			if (SkillWindow.Visibility)
			{
				CloseSkillWindow();
			}
			else
			{
				// On reshow the position comes from the window's current Width and Height, while
				// the first build uses a fixed 1000 by 600. The window is then shifted 300 right
				// and 20 down.
				SkillWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, (int)SkillWindow.Width) + 300;
				SkillWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, (int)SkillWindow.Height) + 20;
				SkillWindow.Visibility = true;

				// GChildWindow.ZZ is a counter shared by all child windows. Bumping it and raising
				// this window's z-index only when the counter is higher puts the window above
				// every window raised before it.
				++GChildWindow.ZZ;
				if (GChildWindow.ZZ > Canvas.GetZIndex(SkillWindow))
				{
					Canvas.SetZIndex(SkillWindow, GChildWindow.ZZ);
				}

				skillPart.GetNewData(onlyOnce);
			}

			return;
		}

		SkillWindow = U3DUtils.NEW<GChildWindow>();
		SkillWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 300;
		SkillWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 20;
		SkillWindow.HeadLeft = 0;
		SkillWindow.HeadTop = 0;
		SkillWindow.HeadWidth = 303;
		SkillWindow.HeadHeight = 64;
		SkillWindow.BodyLeft = 0;
		SkillWindow.BodyTop = 64;
		SkillWindow.BodyWidth = 303;
		SkillWindow.BodyHeight = 370;
		SkillWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/Jinen.png";
		InitChildWindow(SkillWindow, Global.GetLang("人物技能"));
		SkillWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			CloseSkillWindow();
			return true;
		};

		Root.Children.Add(SkillWindow);

		skillPart = U3DUtils.NEW<SkillPart>();
		skillPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/jn_bak.png"));
		// The part is 18 narrower and 9 shorter than the 303 by 370 body, which matches the 9
		// pixel left offset used in SetContent.
		skillPart.InitPartSize((int)SkillWindow.BodyWidth - 18, (int)SkillWindow.BodyHeight - 9);
		skillPart.InitPartData();

		SkillWindow.SetContent(SkillWindow.BodyPresenter, skillPart, 9, 0, true);
		if (caching)
		{
			SkillWindow.Visibility = false;
		}
	}

	/// <summary>
	/// Shows the skill window again once the timed hide has lasted at least 1000 in
	/// GetCorrectLocalTime units. It does nothing if no hide is pending, the window does not exist
	/// or it is already visible.
	/// </summary>
	protected void ReShowSkillWindow()
	{
		if (0 >= HideSkillWindowTicks)
		{
			return;
		}

		if (null == SkillWindow)
		{
			return;
		}

		if (SkillWindow.Visibility)
		{
			return;
		}

		// Example: HideSkillWindowTicks is 5000. At time 5800 the gap is 800, so the window stays
		// hidden. At 6000 the gap is 1000, so the ticks reset to 0 and the window shows.
		if (Global.GetCorrectLocalTime() - HideSkillWindowTicks < 1000)
		{
			return;
		}

		HideSkillWindowTicks = 0;
		SkillWindow.Visibility = true;
	}

	///
	/// 好友列表窗
	///
	protected void CloseFriendsWindow()
	{
		// Both fields are nulled, so the next ShowFriendsWindow builds a new window and part
		// instead of reusing them.
		if (null != FriendsWindow)
		{
			this.CloseChildWindow(FriendsWindow);
			FriendsWindow = null;
            friendsPart = null;
		}
	}

	/// <summary>
	/// A second call closes a visible window, which drops it entirely, or shows a hidden one and
	/// refreshes its data.
	/// </summary>
	protected void ShowFriendsWindow(bool caching = false)
	{
		if (null != FriendsWindow)
		{
			if (FriendsWindow.Visibility)
			{
				CloseFriendsWindow();
			}
			else
			{
				FriendsWindow.Visibility = true;
                friendsPart.GetNewData();
			}
			return;
		}

		FriendsWindow = U3DUtils.NEW<GChildWindow>();
		FriendsWindow.Modal = true;
		InitChildWindow(FriendsWindow, Global.GetLang("好友列表"));
		FriendsWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
            CloseFriendsWindow();
			return true;
		};

		Root.Children.Add(FriendsWindow);

		friendsPart = U3DUtils.NEW<FriendsPart>();
		friendsPart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
		{
			// IDType 1 closes this window and opens the private chat channel for e.Title. IDType
			// -10 only closes it.
			if (1 == e.IDType)
			{
				CloseFriendsWindow();
				ShowGameChatBoxWindow((int)GameChatChannelTypes.Private, e.Title);
			}
			// 退出
			else if (-10 == e.IDType)
			{
				CloseFriendsWindow();
			}

			return;
		};

		FriendsWindow.SetContent(FriendsWindow.BodyPresenter, friendsPart, 9, 0, true);
		// When caching, the data fetch is skipped and the window is built hidden. A later call
		// then takes the hidden branch above, which fetches the data.
		if (!caching)
		{
			friendsPart.GetNewData();
		}
		if (caching)
		{
			FriendsWindow.Visibility = false;
		}
	}

    /// <summary>
    /// Opening again while the window is open does nothing, as the forge window does.
    /// </summary>
    protected void ShowZhuangBeiChuanChengWindow()
    {
        if (null != ZhuangBeiChuanChengWindow)
        {
            return;
        }

        // A PlayGameContolEvent goes to the global dispatcher before the window is built. The
        // forge windows do the same.
        Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());

        ZhuangBeiChuanChengWindow = U3DUtils.NEW<GChildWindow>();
        ZhuangBeiChuanChengWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 105 + 78;
        ZhuangBeiChuanChengWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 50 - 10;
        ZhuangBeiChuanChengWindow.HeadLeft = 0;
        ZhuangBeiChuanChengWindow.HeadTop = 0;
        ZhuangBeiChuanChengWindow.HeadWidth = 358;
        ZhuangBeiChuanChengWindow.HeadHeight = 64;
        ZhuangBeiChuanChengWindow.BodyLeft = 0;
        ZhuangBeiChuanChengWindow.BodyTop = 64;
        ZhuangBeiChuanChengWindow.BodyWidth = 358;
        ZhuangBeiChuanChengWindow.BodyHeight = 389;
        InitChildWindow(ZhuangBeiChuanChengWindow, Global.GetLang("装备传承"));
        ZhuangBeiChuanChengWindow.ChildWindowClose = (object s, EventArgs e) =>
        {
            // Closing is refused, with a false return, when the part field is already null.
            // Otherwise the window is closed, its field nulled and the part destroyed.
            if (null != zhuangBeiChuanChengPart)
            {
                CloseChildWindow(s as GChildWindow);
                ZhuangBeiChuanChengWindow = null;
                zhuangBeiChuanChengPart.Destroy();
                zhuangBeiChuanChengPart = null;
                return true;
            }
            return false;
        };

        Root.Children.Add(ZhuangBeiChuanChengWindow);

        zhuangBeiChuanChengPart = U3DUtils.NEW<ZhuangBeiChuanChengPart>();
        zhuangBeiChuanChengPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/chuanCheng_bak.png"));
        zhuangBeiChuanChengPart.InitPartSize((int)ZhuangBeiChuanChengWindow.BodyWidth - 18, (int)ZhuangBeiChuanChengWindow.BodyHeight - 9);
        zhuangBeiChuanChengPart.InitPartData();
        // Selection events from this part are ignored.
        zhuangBeiChuanChengPart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
        {
            return;
        };

        ZhuangBeiChuanChengWindow.SetContent(ZhuangBeiChuanChengWindow.BodyPresenter, zhuangBeiChuanChengPart, 9, 0, true);
    }

	/// <summary>
	/// Nulls both fields, so the next ShowShiLianTaWindow rebuilds the window.
	/// </summary>
	public void CloseShiLianTaWindow()
	{
		if (null != ShiLianTaWindow)
		{
			this.CloseChildWindow(ShiLianTaWindow);
			ShiLianTaWindow = null;
			shiLianTaPart = null;
		}
	}

	public void ShowShiLianTaWindow()
	{
		if (null != ShiLianTaWindow)
		{
			if (ShiLianTaWindow.Visibility)
			{
				CloseShiLianTaWindow();
			}
			else
			{
				// Reshowing positions against 648 by 570, while the first build uses the window's
				// own 304 by 377.
				ShiLianTaWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
				ShiLianTaWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 570);
				ShiLianTaWindow.Visibility = true;

				++GChildWindow.ZZ;
				if (GChildWindow.ZZ > Canvas.GetZIndex(ShiLianTaWindow))
				{
					Canvas.SetZIndex(ShiLianTaWindow, GChildWindow.ZZ);
				}
			}

			return;
		}

		ShiLianTaWindow = U3DUtils.NEW<GChildWindow>();
		ShiLianTaWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 304);
		ShiLianTaWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 377);
		ShiLianTaWindow.HeadLeft = 0;
		ShiLianTaWindow.HeadTop = 0;
		ShiLianTaWindow.HeadWidth = 304;
		ShiLianTaWindow.HeadHeight = 64;
		ShiLianTaWindow.BodyLeft = 0;
		ShiLianTaWindow.BodyTop = 64;
		ShiLianTaWindow.BodyWidth = 304;
		ShiLianTaWindow.BodyHeight = 313;
		InitChildWindow(ShiLianTaWindow, Global.GetLang("通天塔"));
		ShiLianTaWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			CloseShiLianTaWindow();
			return true;
		};

		Root.Children.Add(ShiLianTaWindow);

        shiLianTaPart = U3DUtils.NEW<ShiLianTaPart>();
		shiLianTaPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/jingYanFuBen_bak.png"));
        shiLianTaPart.InitPartSize((int)ShiLianTaWindow.BodyWidth - 18, (int)ShiLianTaWindow.BodyHeight - 9);
        shiLianTaPart.InitPartData();
        shiLianTaPart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
		{
			// Item ID 1 from the part closes and drops the whole window.
			if (1 == e.ID)
			{
				CloseShiLianTaWindow();
            }
            return;
        };

        ShiLianTaWindow.SetContent(ShiLianTaWindow.BodyPresenter, shiLianTaPart, 9, 0, true);
	}

	///
	/// 装备强化窗.
	///
	protected void CloseForgeWindow()
	{
		// The part is destroyed as well as dereferenced, unlike the friends and tower windows.
		if (null != ForgeWindow)
		{
			this.CloseChildWindow(ForgeWindow);
			ForgeWindow = null;
			forgePart.Destroy();
			forgePart = null;
		}
	}

	protected void ShowForgeWindow()
	{
		// Any existing ForgeWindow, even a hidden one, makes this call return without doing
		// anything.
		if (null != ForgeWindow)
		{
			return;
		}

		Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());

		ForgeWindow = U3DUtils.NEW<GChildWindow>();
		ForgeWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 105 + 78;
		ForgeWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 50 - 16;
		ForgeWindow.HeadLeft = 0;
		ForgeWindow.HeadTop = 0;
		ForgeWindow.HeadWidth = 365;
		ForgeWindow.HeadHeight = 64;
		ForgeWindow.BodyLeft = 0;
		ForgeWindow.BodyTop = 64;
		ForgeWindow.BodyWidth = 365;
		ForgeWindow.BodyHeight = 424;
		InitChildWindow(ForgeWindow, Global.GetLang("装备强化"));
		ForgeWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			// While forgePart.Forging is true, the close is refused. An error message goes to the
			// game info log and box, and false is returned.
			if (!forgePart.Forging)
			{
				CloseChildWindow(s as GChildWindow);
				ForgeWindow = null;
				forgePart.Destroy();
				forgePart = null;
				return true;
			}
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error,
				ShowGameInfoTypes.ErrAndBox,
                StringUtil.substitute(Global.GetLang("正在强化中..., 无法关闭")));
			return false;
		};

		Root.Children.Add(ForgeWindow);

		forgePart = U3DUtils.NEW<ForgePart>();
		forgePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/dz_bak.png"));
		forgePart.InitPartSize((int)ForgeWindow.BodyWidth - 18, (int)ForgeWindow.BodyHeight - 9);
		forgePart.InitPartData();
		forgePart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
		{
			// IDType 1 hides the window without destroying it and records the hide time in
			// HideForgeWindowTicks.
			if (1 == e.IDType)
			{
				HideForgeWindowTicks = Global.GetCorrectLocalTime();
				ForgeWindow.Visibility = false;
			}

			return;
		};

		ForgeWindow.SetContent(ForgeWindow.BodyPresenter, forgePart, 9, 0, true);
	}

	/// <summary>
	/// 增幅强化窗.
	/// </summary>
	protected void CloseSubForgeWindow()
	{
		if (null != SubForgeWindow)
		{
			this.CloseChildWindow(SubForgeWindow);
			SubForgeWindow = null;
			MySubForgePart.Destroy();
			MySubForgePart = null;
		}
	}

	/// <summary>
	/// theGoodsID goes to SetNeedGoodsIcon after InitPartData and before SetContent. The default -1
	/// is passed on as is.
	/// </summary>
	protected void ShowSubForgeWindow(int theGoodsID = -1)
	{
		if (null != SubForgeWindow)
		{
			return;
		}

		Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());

		SubForgeWindow = U3DUtils.NEW<GChildWindow>();
		SubForgeWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 105 + 78;
		SubForgeWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 50 - 16;
		SubForgeWindow.HeadLeft = 0;
		SubForgeWindow.HeadTop = 0;
		SubForgeWindow.HeadWidth = 365;
		SubForgeWindow.HeadHeight = 39;
		SubForgeWindow.BodyLeft = 0;
		SubForgeWindow.BodyTop = 39;
		SubForgeWindow.BodyWidth = 365;
		SubForgeWindow.BodyHeight = 423;
		InitChildWindow(SubForgeWindow, Global.GetLang("装备精锻"));
		SubForgeWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			// Same rule as the forge window: no close while MySubForgePart.Forging is true.
			if (!MySubForgePart.Forging)
			{
				CloseChildWindow(s as GChildWindow);
				SubForgeWindow = null;
				MySubForgePart.Destroy();
				MySubForgePart = null;
				return true;
			}
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error,
				ShowGameInfoTypes.ErrAndBox,
				StringUtil.substitute(Global.GetLang("正在强化中..., 无法关闭")));
			return false;
		};

		Root.Children.Add(SubForgeWindow);

		MySubForgePart = U3DUtils.NEW<SubForgePart>();
		MySubForgePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/zengFuQiangHua_bak.png"));
		MySubForgePart.InitPartSize((int)SubForgeWindow.BodyWidth - 18, (int)SubForgeWindow.BodyHeight - 9);
		MySubForgePart.InitPartData();
		MySubForgePart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
		{
			// IDType 1 hides the window and stores the hide time in HideSubForgeWindowTicks.
			if (1 == e.IDType)
			{
				HideSubForgeWindowTicks = Global.GetCorrectLocalTime();
				SubForgeWindow.Visibility = false;
			}

			return;
		};
		MySubForgePart.SetNeedGoodsIcon(theGoodsID);
		SubForgeWindow.SetContent(SubForgeWindow.BodyPresenter, MySubForgePart, 9, 0, true);
	}

    /// <summary>
    /// 魂器回收窗口
    /// </summary>
    protected void CloseHunqiSHWindow()
    {
        if (null != HunQiHuiShouWindow)
        {
            this.CloseChildWindow(HunQiHuiShouWindow);
            HunQiHuiShouWindow = null;
            hunQiHuiShouPart = null;
        }
    }

    /// <summary>
    /// Toggles an existing window. On reshow it repeats the first build's position, 105 right and
    /// 50 down of the 730 by 650 placement, and raises the window's z-order.
    /// </summary>
    protected void ShowHunqiSHWindow()
    {
        if (null != HunQiHuiShouWindow)
        {
            if (HunQiHuiShouWindow.Visibility)
            {
                CloseHunqiSHWindow();
            }
            else
            {
                HunQiHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
                HunQiHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
                HunQiHuiShouWindow.Visibility = true;
                ++GChildWindow.ZZ;
                if (GChildWindow.ZZ > Canvas.GetZIndex(HunQiHuiShouWindow))
                {
                    Canvas.SetZIndex(HunQiHuiShouWindow, GChildWindow.ZZ);
                }
            }
            return;
        }


        HunQiHuiShouWindow = U3DUtils.NEW<GChildWindow>();
        HunQiHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
        HunQiHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
        HunQiHuiShouWindow.HeadLeft = 0;
        HunQiHuiShouWindow.HeadTop = 0;
        HunQiHuiShouWindow.HeadWidth = 276;
        HunQiHuiShouWindow.HeadHeight = 64;
        HunQiHuiShouWindow.BodyLeft = 0;
        HunQiHuiShouWindow.BodyTop = 64;
        HunQiHuiShouWindow.BodyWidth = 276;
        HunQiHuiShouWindow.BodyHeight = 356;
        InitChildWindow(HunQiHuiShouWindow, Global.GetLang("魂器回收"));
        HunQiHuiShouWindow.ChildWindowClose = (object s, EventArgs e) =>
        {
            CloseHunqiSHWindow();
            return true;
        };
        Root.Children.Add(HunQiHuiShouWindow);
        // Unlike the other parts here, this one is sized and placed without an InitPartData call
        // or a selection handler.
        hunQiHuiShouPart = U3DUtils.NEW<HunQiHuiShouPart>();
        hunQiHuiShouPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/hunqiHuishou_bak.png"));
        hunQiHuiShouPart.InitPartSize((int)HunQiHuiShouWindow.BodyWidth - 18, (int)HunQiHuiShouWindow.BodyHeight - 9);
        HunQiHuiShouWindow.SetContent(HunQiHuiShouWindow.BodyPresenter, hunQiHuiShouPart, 9, 0, true);
    }
    /// <summary>
    /// 徽章回收窗口
    /// </summary>
    protected void CloseHuiZhangSHWindow()
    {
        // Nulls both fields so the window is rebuilt on the next open.
        if (null != HuiZhangHuiShouWindow)
        {
            this.CloseChildWindow(HuiZhangHuiShouWindow);
            HuiZhangHuiShouWindow = null;
            huiZhangHuiShouPart = null;
        }
    }

}

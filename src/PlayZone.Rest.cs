/*
 * Part of the play scene that opens and hides its child windows. Each window field is built on its
 * first show, titled and raised through InitChildWindow, added to Root and given a part as its
 * body. Later calls reuse the same object and only change its visibility, position or the part's
 * fields. The static GChildWindow.ZZ counter, shared by all windows, orders them on screen, and
 * the size of the Global stage drives the centring.
 */
using System;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using GameServerScript.Scripts.UI;
using AldaRix.GameEngine.Tools;
using AldaRix.GameEngine.SilverLight;

public partial class PlayZone
{
	protected GChildWindow OtherAttributeWindow, SkillWindow, FriendsWindow, ZhuangBeiChuanChengWindow, ShiLianTaWindow,
		ForgeWindow, SubForgeWindow, HunQiHuiShouWindow, HuiZhangHuiShouWindow, GameChatBoxWindow;
	protected OtherAttributePart otherAttributePart;
	protected TopListPart topListPart;
	protected NPCMobaiPart NPCMobaiPart;
	protected SkillPart skillPart;
	protected FriendsPart friendsPart;
	protected ZhuangBeiChuanChengPart zhuangBeiChuanChengPart;
	protected ShiLianTaPart shiLianTaPart;
	protected ForgePart forgePart;
	protected SubForgePart MySubForgePart;
	protected HunQiHuiShouPart hunQiHuiShouPart;
	protected HuiZhangHuiShouPart huiZhangHuiShouPart;
	protected GameChatBoxPart gameChatBoxPart;
	protected long HideSkillWindowTicks, HideForgeWindowTicks, HideSubForgeWindowTicks;
	/// <summary>
	/// JugeSkillDegreeHints looks this button up by name, so it must stay named SkillBtn.
	/// </summary>
	protected Canvas BottomMenu = new Canvas { Children = { new UIElement { Name = "SkillBtn", Left = 600, Top = 660, Width = 40, Height = 40 } } };

	/// <summary>
	/// Hides the profile window and keeps it for the next show.
	/// </summary>
	protected void CloseOtherAttributeWindow()
	{
		if (null != OtherAttributeWindow)
		{
			this.CloseChildWindow(OtherAttributeWindow);
		}
	}

	/// <summary>
	/// The skill button's hint mark shows while one of the role's skills has reached the degree
	/// that its next level needs.
	/// </summary>
	protected void JugeSkillDegreeHints()
	{
		// Exists is false on an empty list, so a role without skills clears the mark, while a
		// skill at Degree 50 with NextLevelDegree 50 sets it.
		BottomMenu.FindName("SkillBtn").ShowHint = Global.Data.SkillDataList.Exists(sd => sd.Degree >= sd.NextLevelDegree);
	}

	protected void PrivateChat(string roleName)
	{
		ShowGameChatBoxWindow((int)GameChatChannelTypes.Private, roleName);
	}

	/// <summary>
	/// The chat box window is built once; each call sets its channel and role name and shows it.
	/// </summary>
	protected void ShowGameChatBoxWindow(int channelType, string roleName)
	{
		if (null == GameChatBoxWindow)
		{
			GameChatBoxWindow = U3DUtils.NEW<GChildWindow>();
			InitChildWindow(GameChatBoxWindow, Global.GetLang("聊天"));
			Root.Children.Add(GameChatBoxWindow);
			gameChatBoxPart = U3DUtils.NEW<GameChatBoxPart>();
			GameChatBoxWindow.SetContent(GameChatBoxWindow.BodyPresenter, gameChatBoxPart, 0, 0, false);
		}

		// These are set on every call, even when the window is already open, so a new whisper
		// retargets the same box.
		gameChatBoxPart.ChannelType = channelType;
		gameChatBoxPart.RoleName = roleName;
		GameChatBoxWindow.Visibility = true;
	}

	protected void ShowHuiZhangSHWindow()
	{
		if (null != HuiZhangHuiShouWindow)
		{
			// A call while the window is visible closes it, so repeated calls toggle the window.
			if (HuiZhangHuiShouWindow.Visibility)
			{
				CloseHuiZhangSHWindow();
			}
			else
			{
				// Same placement as at build time: on a 1280 by 720 stage, (1280 - 730) / 2 + 105
				// = 380 and (720 - 650) / 2 + 50 = 85.
				HuiZhangHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
				HuiZhangHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
				HuiZhangHuiShouWindow.Visibility = true;
				// The shared counter grows on each show, and the window is raised only when the
				// new value exceeds its current Z index, which puts it above windows raised
				// earlier.
				++GChildWindow.ZZ;
				if (GChildWindow.ZZ > Canvas.GetZIndex(HuiZhangHuiShouWindow))
				{
					Canvas.SetZIndex(HuiZhangHuiShouWindow, GChildWindow.ZZ);
				}
			}
			return;
		}

		HuiZhangHuiShouWindow = U3DUtils.NEW<GChildWindow>();
		HuiZhangHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
		HuiZhangHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
		// Head and body geometry must be set before SetContent with fit, which reads it: width
		// max(0 + 276, 0 + 276) = 276, height 64 + 356 = 420.
		HuiZhangHuiShouWindow.HeadLeft = 0;
		HuiZhangHuiShouWindow.HeadTop = 0;
		HuiZhangHuiShouWindow.HeadWidth = 276;
		HuiZhangHuiShouWindow.HeadHeight = 64;
		HuiZhangHuiShouWindow.BodyLeft = 0;
		HuiZhangHuiShouWindow.BodyTop = 64;
		HuiZhangHuiShouWindow.BodyWidth = 276;
		HuiZhangHuiShouWindow.BodyHeight = 356;
		InitChildWindow(HuiZhangHuiShouWindow, Global.GetLang("徽章回收"));
		// Returning true lets the frame close go ahead once CloseHuiZhangSHWindow has run.
		HuiZhangHuiShouWindow.ChildWindowClose = (object s, EventArgs e) =>
		{
			CloseHuiZhangSHWindow();
			return true;
		};
		Root.Children.Add(HuiZhangHuiShouWindow);
		huiZhangHuiShouPart = U3DUtils.NEW<HuiZhangHuiShouPart>();
		huiZhangHuiShouPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/huizhangHuishou_bak.png"));
		// The part is 18 narrower and 9 shorter than the body, 258 by 347, and SetContent places
		// it 9 in from the left, so 9 + 258 + 9 fills the 276 width.
		huiZhangHuiShouPart.InitPartSize((int)HuiZhangHuiShouWindow.BodyWidth - 18, (int)HuiZhangHuiShouWindow.BodyHeight - 9);
		HuiZhangHuiShouWindow.SetContent(HuiZhangHuiShouWindow.BodyPresenter, huiZhangHuiShouPart, 9, 0, true);
	}
}

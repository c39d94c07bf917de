/*
 * xUnit tests that drive the play scene's windows through a subclass of PlayZone. They assert on
 * the commands GameServer records, the hints and messages collected, and the fields of each
 * window. Global, Super.Hints, GGameInfocs.Messages and GameInstance.Game are static, so the
 * constructor, which xUnit runs before each test, rebuilds them. The assembly attribute turns off
 * parallel runs so that tests never share that state at the same time. The stage is 1280 by 720,
 * and the friend list holds Bob, blocked, with DbID 12.
 */
using System;
using Xunit;
using Server;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework.Network;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the play scene, run through PlayZone on a 1280 by 720 stage with the server
/// stand-in as the connection.
/// </summary>
public class PlayZoneTests : PlayZone
{
	GameServer server = new GameServer();

	public PlayZoneTests()
	{
		Global.GlobalMainWindow = new Canvas { Width = 1280, Height = 720 };
		Global.Data = new GData();
		Global.Data.FriendDataList.Add(new FriendData { DbID = 12, OtherRoleName = "Bob", FriendType = (int)FriendTypes.Block });
		Global.GlobalEventDispatcher = new EventDispatcher();
		Super.Hints.Clear();
		GGameInfocs.Messages.Clear();
		GameInstance.Game.Connection = server;
	}

	/// <summary>
	/// Invokes the frame close callback as the close button would; false means the window refused
	/// to close.
	/// </summary>
	bool Close(GChildWindow win)
	{
		return win.ChildWindowClose(win, EventArgs.Empty);
	}

	/// <summary>
	/// Feeds a selection to the profile part; GetThingOpt 7 comes back as the middle field of the
	/// team-create command.
	/// </summary>
	void Pick(int id, int type = 0, object tag = null)
	{
		otherAttributePart.DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id, Type = type, Tag = tag, GetThingOpt = 7 });
	}

	[Fact]
	public void ProfileTradeSendsExchangeAndHides()
	{
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		Assert.Contains(OtherAttributeWindow, Root.Children);
		Pick(1, 6);
		Assert.Equal(new[] { "GoodsExchange 1001:1:-1" }, server.Received);
		Assert.False(OtherAttributeWindow.Visibility);
	}

	[Fact]
	public void ProfileRequestsRefusedInCrossServerMap()
	{
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		// The cross-server map class makes the trade, friend and team picks each add the same
		// hint, send nothing and leave the profile open.
		Global.Data.MapSceneUIClass = SceneUIClasses.KuafuHuodong;
		Pick(1, 6);
		Pick(3, 0, "Zed");
		Pick(5, 0, "Bob");
		Assert.Empty(server.Received);
		Assert.Equal(new[] { "当前不能进行此操作", "当前不能进行此操作", "当前不能进行此操作" }, Super.Hints);
		Assert.True(OtherAttributeWindow.Visibility);
	}

	[Fact]
	public void ProfileWhisperOpensPrivateChatForANamedRole()
	{
		// A role with an empty name gets no chat window, yet the pick still hides the profile.
		ShowOtherAttributeWindow(new[] { "1002", "" });
		Pick(2);
		Assert.Null(GameChatBoxWindow);
		Assert.False(OtherAttributeWindow.Visibility);
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		Pick(2);
		Assert.True(GameChatBoxWindow.Visibility);
		Assert.Equal(("Bob", (int)GameChatChannelTypes.Private), (gameChatBoxPart.RoleName, gameChatBoxPart.ChannelType));
		Assert.False(OtherAttributeWindow.Visibility);
	}

	[Fact]
	public void ProfileFriendAddsMovesOrHintsTheList()
	{
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		// Type -1 sends nothing, and an unlisted name goes with DbID -1. Bob, blocked with DbID
		// 12, is sent as a friend with his DbID. Asking to block Bob, still listed as blocked,
		// only adds a hint.
		Pick(3, -1, "Zed");
		Pick(3, 0, "Zed");
		Pick(3, 0, "Bob");
		Pick(3, 1, "Bob");
		Assert.Equal(new[] { "AddFriend -1:Zed:0", "AddFriend 12:Bob:0" }, server.Received);
		Assert.Equal(new[] { "【Bob】已经在屏蔽列表中" }, Super.Hints);
	}

	[Fact]
	public void ProfileTeamInviteCreatesATeamFirstWhenThereIsNone()
	{
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		// Without CurrentTeamData the invite first sends Team 0:7:0, which is CreateAndAllowOthers
		// with opt 7, and then the ID query; once a team exists, only the query goes.
		Pick(5, 0, "Bob");
		Global.Data.CurrentTeamData = new TeamData();
		Pick(5, 0, "Bob");
		Assert.Equal(new[] { "Team 0:7:0", "QueryIDByName Bob:0", "QueryIDByName Bob:0" }, server.Received);
	}

	[Fact]
	public void ProfileFrameCloseDropsTheCachedProfile()
	{
		// The true argument builds the window hidden; the next show reuses it, so Root keeps one
		// child.
		ShowOtherAttributeWindow(new[] { "1001", "Bob" }, true);
		Assert.False(OtherAttributeWindow.Visibility);
		ShowOtherAttributeWindow(new[] { "1001", "Bob" });
		Assert.Single(Root.Children);
		Assert.True(OtherAttributeWindow.Visibility);
		Global.Data.OtherJingMaiDataList = new() { new JingMaiData() };
		// ID -1 only hides the window and keeps the cached role and JingMai data; the frame close
		// clears both and returns true.
		Pick(-1);
		Assert.False(OtherAttributeWindow.Visibility);
		Assert.NotNull(Global.Data.OtherRoleData);
		Assert.NotNull(Global.Data.OtherJingMaiDataList);
		Assert.True(Close(OtherAttributeWindow));
		Assert.Null(Global.Data.OtherRoleData);
		Assert.Null(Global.Data.OtherJingMaiDataList);
	}

	[Fact]
	public void SkillWindowToggles()
	{
		// A Degree equal to NextLevelDegree is enough to light the skill button's hint.
		Global.Data.SkillDataList.Add(new SkillData { SkillID = 100, Degree = 50, NextLevelDegree = 50 });
		ShowSkillWindow();
		Assert.True(IsShowSkillWindow());
		Assert.Equal((440d, 80d, 303d, 434d), (SkillWindow.Left, SkillWindow.Top, SkillWindow.Width, SkillWindow.Height));
		Assert.Equal((9d, 0d, 285d, 361d), (skillPart.Left, skillPart.Top, skillPart.Width, skillPart.Height));
		Assert.Equal("NetImages/GameRes/Images/Plate/jn_bak.png", skillPart.BodyBackgroundURL.URL);
		Assert.Single(skillPart.SkillDataList);
		// A second show hides the window and records the button's center, 600 + 40 / 2 and 660 +
		// 40 / 2, as its touch point.
		ShowSkillWindow();
		Assert.False(IsShowSkillWindow());
		Assert.Equal(new Point(620, 680), SkillWindow.WinTouchPos);
		Assert.True(BottomMenu.FindName("SkillBtn").ShowHint);
		int z = SkillWindow.ZIndex;
		ShowSkillWindow();
		Assert.True(IsShowSkillWindow());
		Assert.Equal((788d, 163d), (SkillWindow.Left, SkillWindow.Top));
		Assert.True(SkillWindow.ZIndex > z);
	}

	[Fact]
	public void SkillWindowStaysHiddenUntilReShownAfterASecond()
	{
		Global.Data.SkillDataList.Add(new SkillData { SkillID = 100, Degree = 10, NextLevelDegree = 50 });
		ShowSkillWindow(-1, true);
		Assert.False(IsShowSkillWindow());
		// With the hide time set to now, the window is still hidden after both calls, made within
		// the same second.
		HideSkillWindowTicks = Global.GetCorrectLocalTime();
		ShowSkillWindow();
		ReShowSkillWindow();
		Assert.False(IsShowSkillWindow());
		// Moving the hide time one second back lets ReShowSkillWindow show the window and reset
		// the time to 0.
		HideSkillWindowTicks -= 1000;
		ReShowSkillWindow();
		Assert.True(IsShowSkillWindow());
		Assert.Equal(0, HideSkillWindowTicks);
		BottomMenu.FindName("SkillBtn").ShowHint = true;
		CloseSkillWindow();
		Assert.False(IsShowSkillWindow());
		Assert.False(BottomMenu.FindName("SkillBtn").ShowHint);
	}

	[Fact]
	public void FriendsWindowToggles()
	{
		ShowFriendsWindow();
		Assert.True(FriendsWindow.Visibility);
		Assert.Single(friendsPart.FriendDataList);
		// Showing while open destroys the window and nulls the field; building it hidden with true
		// leaves the part without data until the next show.
		ShowFriendsWindow();
		Assert.Null(FriendsWindow);
		ShowFriendsWindow(true);
		Assert.False(FriendsWindow.Visibility);
		Assert.Null(friendsPart.FriendDataList);
		ShowFriendsWindow();
		Assert.True(FriendsWindow.Visibility);
		Assert.Single(friendsPart.FriendDataList);
	}

	[Fact]
	public void FriendsEntryOpensPrivateChatAndExitCloses()
	{
		ShowFriendsWindow();
		// IDType 1 opens a private chat with the entry's Title and destroys the friends window;
		// IDType -10 destroys it too.
		friendsPart.DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = 1, Title = "Bob" });
		Assert.Null(FriendsWindow);
		Assert.Equal("Bob", gameChatBoxPart.RoleName);
		ShowFriendsWindow();
		friendsPart.DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = -10 });
		Assert.Null(FriendsWindow);
	}

	[Fact]
	public void InheritanceWindowIsBuiltOnceAndDestroyedOnClose()
	{
		ShowZhuangBeiChuanChengWindow();
		Assert.Equal((323d, 100d), (ZhuangBeiChuanChengWindow.Left, ZhuangBeiChuanChengWindow.Top));
		ShowZhuangBeiChuanChengWindow();
		Assert.Single(Root.Children);
		Assert.Equal(new[] { "QueryChuanCheng " }, server.Received);
		GChildWindow win = ZhuangBeiChuanChengWindow;
		var part = zhuangBeiChuanChengPart;
		// The first close hides the window and clears the part's callback; a second close on the
		// same window returns false.
		Assert.True(Close(win));
		Assert.False(win.Visibility);
		Assert.Null(part.DPSelectedItem);
		Assert.False(Close(win));
		ShowZhuangBeiChuanChengWindow();
		Assert.True(ZhuangBeiChuanChengWindow.Visibility);
	}

	[Fact]
	public void TowerWindowToggles()
	{
		ShowShiLianTaWindow();
		Assert.Equal((488d, 171d), (ShiLianTaWindow.Left, ShiLianTaWindow.Top));
		Assert.Equal(new[] { "QueryShiLianTa " }, server.Received);
		// When the window is hidden from outside, the next show reopens it at a new position
		// instead of destroying it.
		ShiLianTaWindow.Visibility = false;
		ShowShiLianTaWindow();
		Assert.Equal((316d, 75d, true), (ShiLianTaWindow.Left, ShiLianTaWindow.Top, ShiLianTaWindow.Visibility));
		ShowShiLianTaWindow();
		Assert.Null(ShiLianTaWindow);
		ShowShiLianTaWindow();
		shiLianTaPart.DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 1 });
		Assert.Null(ShiLianTaWindow);
	}

	[Fact]
	public void ForgeWindowShowsOnceAndRefusesCloseWhileForging()
	{
		bool builtBeforeEvent = true;
		// The listener records whether ForgeWindow was set when the control event fired; false
		// shows that the event goes out before the window is built.
		Global.GlobalEventDispatcher.addEventListener(typeof(PlayGameContolEvent), e => builtBeforeEvent = null != ForgeWindow);
		ShowForgeWindow();
		Assert.False(builtBeforeEvent);
		Assert.Equal((323d, 94d, 365d, 488d), (ForgeWindow.Left, ForgeWindow.Top, ForgeWindow.Width, ForgeWindow.Height));
		ShowForgeWindow();
		Assert.Single(Root.Children);
		Assert.Equal(new[] { "QueryForge " }, server.Received);
		// IDType 1 hides the window and stamps HideForgeWindowTicks with a positive time.
		forgePart.DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = 1 });
		Assert.False(ForgeWindow.Visibility);
		Assert.True(0 < HideForgeWindowTicks);
		// While forging, the close is refused with one error message; after forging ends, the
		// close succeeds and nulls the field.
		forgePart.Forging = true;
		Assert.False(Close(ForgeWindow));
		Assert.Equal(new[] { "正在强化中..., 无法关闭" }, GGameInfocs.Messages);
		forgePart.Forging = false;
		Assert.True(Close(ForgeWindow));
		Assert.Null(ForgeWindow);
	}

	[Fact]
	public void RefineWindowShowsTheNeededGoodsAndRefusesCloseWhileForging()
	{
		// The goods ID from the first show sticks after a show with no ID, and the query goes out
		// once.
		ShowSubForgeWindow(5);
		ShowSubForgeWindow();
		Assert.Equal((323d, 94d, 365d, 462d), (SubForgeWindow.Left, SubForgeWindow.Top, SubForgeWindow.Width, SubForgeWindow.Height));
		Assert.Equal(5, MySubForgePart.NeedGoodsID);
		Assert.Equal(new[] { "QuerySubForge " }, server.Received);
		MySubForgePart.DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = 1 });
		Assert.False(SubForgeWindow.Visibility);
		Assert.True(0 < HideSubForgeWindowTicks);
		MySubForgePart.Forging = true;
		Assert.False(Close(SubForgeWindow));
		Assert.Single(GGameInfocs.Messages);
		MySubForgePart.Forging = false;
		Assert.True(Close(SubForgeWindow));
		Assert.Null(SubForgeWindow);
	}

	[Fact]
	public void SoulItemRecyclingWindowToggles()
	{
		ShowHunqiSHWindow();
		// Placed like the badge window at 380, 85; a show while open destroys it, as does the
		// frame close.
		Assert.Equal((380d, 85d, true), (HunQiHuiShouWindow.Left, HunQiHuiShouWindow.Top, HunQiHuiShouWindow.Visibility));
		ShowHunqiSHWindow();
		Assert.Null(HunQiHuiShouWindow);
		ShowHunqiSHWindow();
		Assert.True(Close(HunQiHuiShouWindow));
		Assert.Null(HunQiHuiShouWindow);
	}

	[Fact]
	public void BadgeRecyclingWindowToggles()
	{
		ShowHuiZhangSHWindow();
		// The position traces to (1280 - 730) / 2 + 105 and (720 - 650) / 2 + 50.
		Assert.Equal(("徽章回收", 380d, 85d, true), (HuiZhangHuiShouWindow.Title, HuiZhangHuiShouWindow.Left, HuiZhangHuiShouWindow.Top, HuiZhangHuiShouWindow.Visibility));
		Assert.Equal("NetImages/GameRes/Images/Plate/huizhangHuishou_bak.png", huiZhangHuiShouPart.BodyBackgroundURL.URL);
		ShowHuiZhangSHWindow();
		Assert.Null(HuiZhangHuiShouWindow);
		ShowHuiZhangSHWindow();
		Assert.True(Close(HuiZhangHuiShouWindow));
		Assert.Null(HuiZhangHuiShouWindow);
	}
}

/*
 * Covers the start menu, player creation, the save file, Home's pet, shop, settings and picture
 * book, and the editor menu commands. It does this through Session commands, reading state from
 * the UI and from the shared PlayerInfo, VELNOLOR_DataSaving and GameDataTable instances. Most
 * methods begin from NewPlayer. Several edit saved fields directly, call Save_PlayerData and then
 * Restart, and check what is read back. FirstPet and Count shorten reads of the first pet and an
 * item's count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start, the save, Home's panels and the editor's menus through the Home and VELNOLOR scenes as the start builds them.
public class HomeTests
{
	static Data_Pet FirstPet { get { return PlayerInfo.Share.plyPetInfo[0]; } }
	static int Count(string kana) { return PlayerInfo.Share.GetItem(kana).ITM_Count; }

	[Fact]
	public void StartMenuAnswersAfterAMomentAndNotificationsAreScheduled()
	{
		using Session s = new Session(settle: false);
		// Right after start, the Start button shows but its collider is off, so an immediate click
		// is refused. After 0.5 seconds the same click opens player creation.
		Assert.True(s.Shown("UI/StartMenu/Start"));
		Assert.Contains("its collider is off", s.Run("click UI/StartMenu/Start"));
		s.Run("wait 0.5", "click UI/StartMenu/Start");
		Assert.True(s.Shown("UI/CreatePlayer/Name"));
		// Notifications 1 to 4 are scheduled 1, 7, 14 and 21 days ahead, and only their dates are
		// compared.
		int[] days = { 1, 7, 14, 21 };
		for (int id = 1; id <= 4; id++)
			Assert.Contains("@ " + DateTime.Now.AddDays(days[id - 1]).ToString("yyyy-MM-dd"), LocalNotification.Scheduled[id]);
	}

	[Fact]
	public void NewPlayerNeedsANameAndStartsWithTheLittleRabbit()
	{
		using Session s = new Session();
		// A name made only of spaces is rejected with a popup, and the field is emptied.
		s.Run("click UI/StartMenu/Start", "type UI/CreatePlayer/Name    ", "click UI/CreatePlayer/Confirm");
		Assert.Equal("輸入無效", s.Text("Common/PopUp/Title"));
		Assert.Equal("", s.Find("UI/CreatePlayer/Name").GetComponent<UIInput>().value);
		// Once a name is accepted, the new player has one pet, shown as 1/1, and the player file
		// is written to the session's directory.
		s.Run("click Common/PopUp/OK/OK", "type UI/CreatePlayer/Name 小明", "click UI/CreatePlayer/Confirm");
		Assert.False(s.Shown("UI/CreatePlayer"));
		Assert.Equal("小明", s.Text("UI/Top/Name"));
		Assert.Equal("ああ小白兔", s.Text("UI/Home/Pet/Name"));
		Assert.Equal("1/1", s.Text("UI/Home/Count"));
		Assert.True(File.Exists(Path.Combine(s.Dir, DataPathCenter.file_PlayerInfo)));
	}

	[Fact]
	public void ReturningPlayerReadsTheSaveBackWithTheLoginStreak()
	{
		using Session s = new Session().NewPlayer();
		// Items, 100 coins and a wrong answer for か are saved with a last login of yesterday, so
		// the reload counts a streak of 2 and greets the player.
		s.Run("menu ScriptManager AddItem", "menu UI/Top TestAddEXPMONEY");
		VELNOLOR_DataSaving.Share.Answer_RightWrongAns("か", false);
		PlayerInfo.Share.plyInfo.PLY_LastLoginDate = DateTime.Now.AddDays(-1);
		VELNOLOR_DataSaving.Share.Save_PlayerData();
		s.Restart();
		s.Run("click UI/StartMenu/Start");
		Assert.Equal("小明", s.Text("UI/Top/Name"));
		Assert.Equal("ああ小白兔", s.Text("UI/Home/Pet/Name"));
		Assert.Equal("歡迎回來", s.Text("Common/PopUp/Title"));
		Assert.Equal(2, PlayerInfo.Share.plyInfo.PLY_ContinLogin);
		Assert.Equal(100, PlayerInfo.Share.plyInfo.PLY_Money);
		Assert.Equal(99, Count("あ"));
		Assert.Contains("か", VELNOLOR_DataSaving.Share.WrongAnsRecord);
		// Pet 101's illustration entry is read back with the Hungry status.
		Assert.Contains(PlayerInfo.Share.plyIllustrator, i => i.ILL_PetID == 101 && i.ILL_Status == (int)PetStatus.Hungry);
		// A three-day gap resets the streak to 1.
		PlayerInfo.Share.plyInfo.PLY_LastLoginDate = DateTime.Now.AddDays(-3);
		VELNOLOR_DataSaving.Share.Save_PlayerData();
		s.Restart();
		s.Run("click UI/StartMenu/Start");
		Assert.Equal(1, PlayerInfo.Share.plyInfo.PLY_ContinLogin);
	}

	[Fact]
	public void HomeSwitchesPetsAndRemembersTheLastOne()
	{
		using Session s = new Session().NewPlayer();
		// A new player's only pet shows its fifth picture, zero energy and no arrows.
		Assert.Equal("Textures/Pet/rabbit_1_5", s.Find("UI/Home/Pet/Picture").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(0f, s.Find("UI/Home/Pet/Energy/Bar").GetComponent<UISlider>().value);
		Assert.False(s.Shown("UI/Home/Left") || s.Shown("UI/Home/Right"));
		// After buying the second katakana pet and waiting, the count reads 1/2 and the exp bar is
		// full.
		s.Run("menu UI/Top TestAddEXPMONEY", "click UI/Bottom/Shop", "click UI/Shop/Pet", "click UI/Shop/Kata",
			"click UI/Shop/Scroll/Grid/ShopItem(Clone)#2", "click Common/PopUp/YesNo/Yes", "click UI/Bottom/Home", "wait 3");
		Assert.Equal("1/2", s.Text("UI/Home/Count"));
		Assert.Equal(1f, s.Find("UI/Top/Exp/Bar").GetComponent<UIProgressBar>().value);
		// Right moves to the second pet, shows Left and hides Right at the end of the list.
		s.Run("click UI/Home/Right");
		Assert.Equal("2/2", s.Text("UI/Home/Count"));
		Assert.Equal("イイ小企鵝", s.Text("UI/Home/Pet/Name"));
		Assert.True(s.Shown("UI/Home/Left") && !s.Shown("UI/Home/Right"));
		// After Restart the second pet is still selected, so the last pet shown is saved.
		s.Restart();
		s.Run("click UI/StartMenu/Start");
		Assert.Equal("2/2", s.Text("UI/Home/Count"));
		Assert.Equal("Textures/Pet/penguin_1_5", s.Find("UI/Home/Pet/Picture").GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void AFedPetShowsItsStatusForTenSecondsAndEachClickTakesTimeOff()
	{
		using Session s = new Session().NewPlayer();
		// Fed an hour ago with five hours of energy left, a click shows a line from status dialog
		// 5 and the sixth picture.
		FirstPet.PET_LastFeedTime = FirstPet.PET_AskQuestionTime = DateTime.Now.AddHours(-1);
		FirstPet.PET_NoEnergy = DateTime.Now.AddHours(5);
		DateTime fed = FirstPet.PET_LastFeedTime;
		string printed = s.Run("click UI/Home/Pet/Picture", "wait 0.05");
		Assert.Contains(s.Text("UI/Home/Status/Text"), GameDataTable.Share.StatusDialog[5].CHI_Dialog);
		Assert.Equal("Textures/Pet/rabbit_1_6", s.Find("UI/Home/Pet/Picture").GetComponent<UITexture>().mainTexture.name);
		// The click moves the last feed time 15 seconds earlier, which is why the hunger countdown
		// shows 59 minutes rather than a whole hour.
		Assert.StartsWith("肚子餓: 2小時59分", s.Text("UI/Home/Pet/HungryRemain/Time"));
		Assert.Equal(fed.AddSeconds(-15), FirstPet.PET_LastFeedTime);
		// The click also pronounces the pet's kana a.
		Assert.Contains("[sound] Sounds/pronounce/word/a", printed);
		// After 10.1 seconds the status and hunger panels are hidden again.
		s.Run("wait 10.1");
		Assert.False(s.Shown("UI/Home/Status"));
		Assert.False(s.Shown("UI/Home/Pet/HungryRemain"));
	}

	/// <summary>
	/// Returns the 1-based slot whose kana's English matches the question text. First throws when
	/// no slot matches.
	/// </summary>
	static int AnswerTo(Session s)
	{
		string question = s.Text("UI/Home/Pet/Question/Text");
		return Enumerable.Range(1, 4).First(i => Word.GetWord(s.Text("UI/Home/Pet/Answers/Answer" + i + "/Kana")).ENG == question);
	}

	[Fact]
	public void HungryPetAsksAndGrowsOnRightAnswers()
	{
		using Session s = new Session().NewPlayer();
		s.Run("click UI/Home/Pet/Picture");
		// wrong is the next slot round: 4 % 4 + 1 = 1 and 1 % 4 + 1 = 2.
		int right = AnswerTo(s), wrong = right % 4 + 1;
		string wrongKana = s.Text("UI/Home/Pet/Answers/Answer" + wrong + "/Kana");
		// Without food items even the right answer cannot feed, so a popup opens and the correct
		// count stays 0.
		s.Run("click UI/Home/Pet/Answers/Answer" + right);
		Assert.Equal("無法餵食", s.Text("Common/PopUp/Title"));
		Assert.Equal(0, FirstPet.PET_CorrectAnsCount);

		s.Run("click Common/PopUp/OK/OK", "menu ScriptManager AddItem", "click UI/Home/Pet/Picture", "click UI/Home/Pet/Picture");
		// A wrong answer marks its slot, records its kana and adds Exp_WrongFeed.
		s.Run("click UI/Home/Pet/Answers/Answer" + wrong);
		Assert.True(s.Shown("UI/Home/Pet/Answers/Answer" + wrong + "/Wrong"));
		Assert.Contains(wrongKana, VELNOLOR_DataSaving.Share.WrongAnsRecord);
		Assert.Equal(GameDataTable.Exp_WrongFeed, PlayerInfo.Share.plyInfo.PLY_Exp);

		// The right answer closes the answers within 0.6 seconds and adds 3 × Exp_CorrectFeed. It
		// half-fills energy, makes the pet Normal and schedules notification 10.
		s.Run("click UI/Home/Pet/Answers/Answer" + right, "wait 0.6");
		Assert.False(s.Shown("UI/Home/Pet/Answers"));
		Assert.Equal(GameDataTable.Exp_WrongFeed + GameDataTable.Exp_CorrectFeed * 3, PlayerInfo.Share.plyInfo.PLY_Exp);
		Assert.Equal(0.5f, s.Find("UI/Home/Pet/Energy/Bar").GetComponent<UISlider>().value, 2);
		Assert.Equal(PetStatus.Normal, PetStatusManager.thePetStatus(FirstPet));
		Assert.True(LocalNotification.Scheduled.ContainsKey(10));

		// Setting both times to MinValue makes the pet ask again. Four more right answers, five in
		// all, raise the life stage to 1 and the picture to rabbit_2_.
		for (int fed = 1; fed < 5; fed++)
		{
			FirstPet.PET_LastFeedTime = FirstPet.PET_AskQuestionTime = DateTime.MinValue;
			s.Run("click UI/Home/Pet/Picture");
			s.Run("click UI/Home/Pet/Answers/Answer" + AnswerTo(s));
		}
		Assert.Equal(1, FirstPet.PET_LifeStage);
		Assert.StartsWith("Textures/Pet/rabbit_2_", s.Find("UI/Home/Pet/Picture").GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void AngryPetAsksForNAndCalmsDownWhenFed()
	{
		using Session s = new Session().NewPlayer();
		s.Run("menu ScriptManager AddItem");
		// An angry pet with the exp bar at its combined maximum asks n, offering ん in slot 2 and ン
		// in slot 4 and hiding slot 1.
		FirstPet.PET_isAngrying = true;
		PlayerInfo.Share.plyInfo.PLY_Exp = PlayerInfo.Share.mExpBar.GetCombineMaxExp();
		s.Run("click UI/Bottom/Home", "click UI/Home/Pet/Picture");
		Assert.Equal("n", s.Text("UI/Home/Pet/Question/Text"));
		Assert.Equal("ん", s.Text("UI/Home/Pet/Answers/Answer2/Kana"));
		Assert.Equal("ン", s.Text("UI/Home/Pet/Answers/Answer4/Kana"));
		Assert.False(s.Shown("UI/Home/Pet/Answers/Answer1"));
		// Answering ン calms it, keeps the exp bar full and uses one of the 99 ン items. Status
		// dialog 7 is then shown.
		s.Run("click UI/Home/Pet/Answers/Answer4", "wait 0.2");
		Assert.False(FirstPet.PET_isAngrying);
		Assert.Equal(1f, s.Find("UI/Top/Exp/Bar").GetComponent<UIProgressBar>().value);
		Assert.Equal(98, Count("ン"));
		Assert.Contains(s.Text("UI/Home/Status/Text"), GameDataTable.Share.StatusDialog[7].CHI_Dialog);
	}

	[Fact]
	public void ShopSellsFoodItemsAndPetsForCoins()
	{
		using Session s = new Session().NewPlayer();
		// With no coins, the first food item cannot be bought and no kana is added.
		s.Run("click UI/Bottom/Shop", "click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes");
		Assert.Equal("無法購買", s.Text("Common/PopUp/Title"));
		Assert.Equal(0, Count("あ"));

		s.Run("click Common/PopUp/OK/OK", "click UI/Shop/Pet", "click UI/Shop/Kata", "click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes");
		Assert.Equal("無法購買", s.Text("Common/PopUp/Title"));
		Assert.False(s.Shown("UI/Shop/Scroll/Grid/ShopItem(Clone)#1/Owned"));

		s.Run("click Common/PopUp/OK/OK", "menu UI/Top TestAddEXPMONEY", "click UI/Shop/Food", "click UI/Shop/Hira");
		// Two buys of the first hiragana food give two of each of the ten column heads and none of
		// い. From 100 coins, 60 remain, so each buy costs 20.
		for (int bought = 0; bought < 2; bought++)
			s.Run("click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes");
		Assert.All("あかさたなはまやらわ", kana => Assert.Equal(2, Count(kana.ToString())));
		Assert.Equal(0, Count("い"));
		Assert.Equal(60, PlayerInfo.Share.plyInfo.PLY_Money);

		// The Item tab sells the double-coin item; Kata and Hira dim while Item stays lit.
		s.Run("click UI/Shop/Item", "click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes");
		Assert.Equal(1, VELNOLOR_DataSaving.Share.Get_DoubleCoinItem());
		Assert.True(s.Shown("UI/Shop/Kata/Dim") && s.Shown("UI/Shop/Hira/Dim") && !s.Shown("UI/Shop/Item/Dim"));

		s.Run("menu UI/Top TestAddEXPMONEY", "click UI/Shop/Pet", "click UI/Shop/Kata", "click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes");
		Assert.Equal("アア小企鵝", PlayerInfo.Share.plyPetInfo[1].PET_Name);
		Assert.True(s.Shown("UI/Shop/Scroll/Grid/ShopItem(Clone)#1/Owned"));
		Assert.Equal(10, PlayerInfo.Share.plyInfo.PLY_Money);

		// Clicking Owned opens no popup for the pet as bought, but once its life stage is 2 it
		// opens the already-owned popup.
		s.Run("click UI/Shop/Scroll/Grid/ShopItem(Clone)#1/Owned");
		Assert.False(s.Shown("Common/PopUp"));
		PlayerInfo.Share.plyPetInfo[1].PET_LifeStage = 2;
		s.Run("click UI/Shop/Scroll/Grid/ShopItem(Clone)#1/Owned");
		Assert.Contains("你已擁有了牠了", s.Text("Common/PopUp/Content"));
	}

	[Fact]
	public void SettingsOpenTheRevisionTheBookAndTheMainMenuAndDonationsStayUnpaid()
	{
		using Session s = new Session().NewPlayer();
		s.Run("click UI/Bottom/Settings", "click UI/Settings/Revision");
		Assert.True(s.Shown("Common/Revision/Chart"));
		s.Run("click Common/Revision/Close");
		Assert.False(s.Shown("Common/Revision"));
		// Each donation button reports its donation_hkd product, followed by the amount, as
		// unpaid.
		string[] amounts = { "8", "28", "100", "888" };
		for (int i = 0; i < 4; i++)
			Assert.Contains("[store] donation_hkd" + amounts[i] + ": unpaid", s.Run("click UI/Settings/Donation" + (i + 1)));
		s.Run("click UI/Settings/Close");
		Assert.False(s.Shown("UI/Settings"));
		s.Run("click UI/Bottom/Settings", "click UI/Settings/Illustration");
		Assert.True(s.Shown("UI/Illustration") && !s.Shown("UI/Settings"));
		// MainMenu returns to the start screen, and Start then loads the same player.
		s.Run("click UI/Illustration/Close", "click UI/Bottom/Settings", "click UI/Settings/MainMenu", "wait 0.5");
		Assert.True(s.Shown("UI/StartMenu/Start") && !s.Shown("UI/Home"));
		s.Run("click UI/StartMenu/Start");
		Assert.Equal("小明", s.Text("UI/Top/Name"));
	}

	[Fact]
	public void PictureBookShowsSeenPetsAndTheDatesOfTheirStatuses()
	{
		using Session s = new Session().NewPlayer();
		s.Run("click UI/Bottom/Settings", "click UI/Settings/Illustration");
		// Hira, Kata and Vocab list 45 entries in all, and for a new player 101-1 is unlocked
		// while 101-2 and 305-3 are locked.
		Assert.Equal(45, new[] { "Hira", "Kata", "Vocab" }.Sum(g => s.Find("UI/Illustration/Scroll/" + g).transform.childCount));
		Assert.False(s.Shown("UI/Illustration/Scroll/Hira/101-1/Locked"));
		Assert.True(s.Shown("UI/Illustration/Scroll/Hira/101-2/Locked"));
		Assert.True(s.Shown("UI/Illustration/Scroll/Vocab/305-3/Locked"));
		s.Run("click UI/Illustration/Scroll/Hira/101-1");
		Assert.Equal("ああ小白兔", s.Text("UI/FullIllustration/Name"));
		// Status 5 is dated today in dd.MM.yyyy form, while status 2 shows its name and a locked
		// date with its lock.
		Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), s.Text("UI/FullIllustration/Scroll/Grid/Status5/Date"));
		Assert.Equal("(開心的)", s.Text("UI/FullIllustration/Scroll/Grid/Status2/Status"));
		Assert.Equal("未解鎖", s.Text("UI/FullIllustration/Scroll/Grid/Status2/Date"));
		Assert.True(s.Shown("UI/FullIllustration/Scroll/Grid/Status2/Locked"));
	}

	[Fact]
	public void GameSelectPicksTheQuestionAndTheLevelPanelShowsTheItems()
	{
		using Session s = new Session().NewPlayer();
		// Katakana row k sets the question to k, fades the hiragana tab to 0.2 and whitens the
		// row's label. Clicking 首 clears the question and restores that label's colour.
		s.Run("click UI/Bottom/Game", "click UI/SelectGame/Word/Kata", "click UI/SelectGame/Word/Rows/k");
		Assert.Equal("k", SelectGameManager.Share.mQuestion);
		Assert.Equal(0.2f, s.Find("UI/SelectGame/Word/Hira").GetComponent<UISprite>().alpha, 2);
		Assert.Equal("#ffffff", s.Find("UI/SelectGame/Word/Rows/k").GetComponent<UILabel>().color.ToString());
		s.Run("click UI/SelectGame/Word/Rows/首");
		Assert.Equal("", SelectGameManager.Share.mQuestion);
		Assert.Equal("#d6709d", s.Find("UI/SelectGame/Word/Rows/k").GetComponent<UILabel>().color.ToString());
		// The Weather tab sets 321, and Random picks one of the four vocab categories from 301 to
		// 331.
		s.Run("click UI/SelectGame/VocabTab", "click UI/SelectGame/Vocab/Tabs/Weather");
		Assert.Equal("321", SelectGameManager.Share.mQuestion);
		Assert.Equal("tap_blue", s.Find("UI/SelectGame/Vocab/Tabs/Weather").GetComponent<UISprite>().spriteName);
		s.Run("click UI/SelectGame/Random");
		Assert.Contains(SelectGameManager.Share.mQuestion, new[] { "301", "311", "321", "331" });

		// With none owned, the double-coin icon sits at 0.15 alpha and rises to full once one is
		// bought. The double-time icon stays at 0.15 in game two even after buying.
		s.Run("click UI/SelectGame/Game1");
		Assert.Equal(0.15f, s.Find("UI/SelectGame/Level/DoubleCoin").GetComponent<UISprite>().alpha, 2);
		VELNOLOR_DataSaving.Share.BuyOne_DoubleCoinItem();
		VELNOLOR_DataSaving.Share.BuyOne_DoubleTimeItem();
		s.Run("click UI/SelectGame/Level/Close", "click UI/SelectGame/Game2");
		Assert.Equal(1f, s.Find("UI/SelectGame/Level/DoubleCoin").GetComponent<UISprite>().alpha);
		Assert.Equal(0.15f, s.Find("UI/SelectGame/Level/DoubleTime").GetComponent<UISprite>().alpha, 2);
	}

	[Fact]
	public void EditorMenusAddItemsCoinsAndEnergyAndDeleteTheSave()
	{
		using Session s = new Session().NewPlayer();
		// AddItem gives 99 of an item. Two TestAddEXPMONEY calls reach 200 coins and 8600 exp, and
		// TestAdd brings energy to 4 of 12 after 0.6 seconds.
		s.Run("menu ScriptManager AddItem", "menu UI/Top TestAddEXPMONEY", "menu UI/Top TestAddEXPMONEY", "menu UI/Home/Pet/Energy TestAdd", "wait 0.6");
		Assert.Equal(99, Count("ン"));
		Assert.Equal(200, PlayerInfo.Share.plyInfo.PLY_Money);
		Assert.Equal(8600, PlayerInfo.Share.plyInfo.PLY_Exp);
		Assert.Equal(4f / 12, s.Find("UI/Home/Pet/Energy/Bar").GetComponent<UISlider>().value, 2);
		s.Run("wait 3");
		// After 3 more seconds, the exp gain label has settled at +0.
		Assert.Equal("+0", s.Text("UI/Top/Exp/Add"));
		// A gain and an equal loss leave the money text at 200.
		PlayerInfo.Share.UpdateMoney(50);
		PlayerInfo.Share.UpdateMoney(-50);
		s.Run("wait 0.1");
		Assert.Equal("200", s.Text("UI/Top/Money"));
		// VELNOLOR's DeleteAll removes the player file; ScriptManager's DeleteAll then sends Start
		// back to player creation.
		s.Run("menu VELNOLOR DeleteAll");
		Assert.False(File.Exists(Path.Combine(s.Dir, DataPathCenter.file_PlayerInfo)));
		s.Run("menu ScriptManager DeleteAll", "wait 0.5", "click UI/StartMenu/Start");
		Assert.True(s.Shown("UI/CreatePlayer/Name"));
	}
}

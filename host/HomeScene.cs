/*
 * Builds the Home scene in code. It makes a ScriptManager object and the audio and music objects,
 * then a UI root holding the start menu, player creation, the top info bar, home, game select,
 * shop, settings, the two illustration panels, and a bottom bar. Each panel's manager or object is
 * stored in a ScriptManager field, which makes ScriptManager the one object that reaches every
 * panel. Helper builders make each panel, and ShopItem is turned into a prefab. SoundPlayObject
 * builds the sound prefab that Player registers under Prefabs/SoundPlayObject.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using static Ui;

/// <summary>The Home scene as the editor would hold it, and the sound prefab that AudioManager loads.</summary>
public static class HomeScene
{
	public static void Build()
	{
		ScriptManager sm = new GameObject("ScriptManager").AddComponent<ScriptManager>();
		// NotDestroyOnLoad keeps the AudioManager object through later scene loads.
		Obj("AudioManager").AddComponent<AudioManager>().gameObject.AddComponent<NotDestroyOnLoad>();
		BGMManager bgm = new GameObject("BGMManager").AddComponent<BGMManager>();
		// Both music clips are one-second clips made by Clip, not loaded from files.
		bgm.GameBGM = Clip("GameBGM");
		bgm.OutsideBGM = Clip("OutsideBGM");
		sm._BGMManager = bgm;

		GameObject ui = Obj("UI");
		GameObject start = Obj("StartMenu", ui);
		Label("Title", start, "日文假名寵物", 0, 300);
		GameObject startButton = Button("Start", start, sm.ClickMenuStart, "開始");
		sm.startCldr = startButton.GetComponent<BoxCollider>();
		// The Start button's collider begins off, so Player's click refuses it until other code
		// turns the collider on.
		sm.startCldr.enabled = false;
		sm.StartMenuPanelObj = start;

		CreatePlayerManager create = Add<CreatePlayerManager>("CreatePlayer", ui);
		Label("Title", create.gameObject, "請輸入玩家名字", 0, 200);
		create.mNameInput = Add<UIInput>("Name", create.gameObject);
		Button("Confirm", create.gameObject, create.ClickConfirmCreate, "確定", 0, -200);
		sm._CreatePlayerManager = create;
		sm.CreatePlayerPanelObj = create.gameObject;

		PlayerInfo info = Add<PlayerInfo>("Top", ui, 0, 850);
		info.mNameLb = Label("Name", info.gameObject, "", -350);
		info.mLvLb = Label("Level", info.gameObject, "", -150);
		// The exp bar has a main bar and a predict bar under one CustomBar. Its two labels show
		// the value and the amount added.
		CustomBar exp = Add<CustomBar>("Exp", info.gameObject, 100);
		exp.mBar = Add<UIProgressBar>("Bar", exp.gameObject);
		exp.predictBar = Add<UIProgressBar>("Predict", exp.gameObject);
		exp.valueLb = Label("Value", exp.gameObject);
		exp.addValueLb = Label("Add", exp.gameObject, "", 0, -40);
		// When the exp bar reports a level-up, PlayerInfo.LevelUp runs.
		EventDelegate.Add(exp.actionWhenLevelUp, info.LevelUp);
		info.mExpBar = exp;
		info.mMoneyVC = Counter("Money", info.gameObject, 400);
		sm._PlayerInfo = info;
		sm.PlayerTopPanelObj = info.gameObject;

		// BuildHome gets sm because it stores the home, status and pet-status fields itself. The
		// other builders return their manager for this method to store.
		HomeManager home = BuildHome(ui, sm);
		SelectGameManager select = SelectGame.Build(ui);
		sm._SelectGameManager = select;
		ShopManager shop = BuildShop(ui);
		sm._ShopManager = shop;
		SettingManager setting = Add<SettingManager>("Settings", ui);
		// The Purchaser component sits on the settings panel itself, and the four donation buttons
		// below call into SettingManager.
		setting.IAPPurchaser = setting.gameObject.AddComponent<CompleteProject.Purchaser>();
		Button("Revision", setting.gameObject, setting.ClickRevision, "五十音複習", 0, 300);
		Button("Illustration", setting.gameObject, setting.ClickIllustration, "圖鑑", 0, 200);
		Button("MainMenu", setting.gameObject, setting.ClickBackToMainMenu, "回到主選單", 0, 100);
		Button("Donation1", setting.gameObject, setting.ClickDonation1, "捐款 HK$8", 0, 0);
		Button("Donation2", setting.gameObject, setting.ClickDonation2, "捐款 HK$28", 0, -100);
		Button("Donation3", setting.gameObject, setting.ClickDonation3, "捐款 HK$100", 0, -200);
		Button("Donation4", setting.gameObject, setting.ClickDonation4, "捐款 HK$888", 0, -300);
		Button("Close", setting.gameObject, setting.ClosePanel, "關閉", 400, 500);
		sm._SettingManager = setting;
		sm._IllustrationManager = BuildIllustration(ui);
		sm._FullIllustrationManager = BuildFullIllustration(ui);

		// This block has to come after the panels above, because its buttons bind the OpenPanel of
		// managers that must already exist. The four buttons are 200 apart, at x -300, -100, 100
		// and 300.
		GameObject bottom = Obj("Bottom", ui, 0, -850);
		Button("Home", bottom, home.OpenPanel, "家", -300);
		Button("Shop", bottom, shop.OpenPanel, "商店", -100);
		Button("Game", bottom, select.OpenPanel, "遊戲", 100);
		Button("Settings", bottom, setting.OpenPanel, "設定", 300);
		sm.BottomPanelObj = bottom;
	}

	static HomeManager BuildHome(GameObject ui, ScriptManager sm)
	{
		HomeManager home = Add<HomeManager>("Home", ui);
		home.OwnPetAmountLb = Label("Count", home.gameObject, "", 0, 600);
		home.leftBtnObj = Button("Left", home.gameObject, home.ClickLeftNextPet, "<", -450);
		home.rightBtnObj = Button("Right", home.gameObject, home.ClickRightNextPet, ">", 450);

		GameObject petObj = Obj("Pet", home.gameObject);
		EachPet pet = petObj.AddComponent<EachPet>();
		pet.mTempLifeStgLb = Label("Stage", petObj, "", -300, 450);
		pet.mPetTxt = Add<UITexture>("Picture", petObj);
		// The click goes on the Picture child, not on the Pet object.
		Clickable(pet.mPetTxt.gameObject, pet.ClickPet);
		pet.mPetNameLb = Label("Name", petObj, "", 0, 450);
		pet.mEnergyBar = Add<EnergyBar>("Energy", petObj, 0, 380);
		pet.mEnergyBar.mBar = Add<UISlider>("Bar", pet.mEnergyBar.gameObject);
		GameObject hungry = Obj("HungryRemain", petObj, 0, 320);
		pet.nextHungryTimeLb = Label("Time", hungry);
		pet.QuestionObj = Obj("Question", petObj);
		// Stages gives one position per life stage: the question sits at y 250, 300 or 350.
		Stages(pet.QuestionObj, 250, 300, 350);
		pet.mQuestionLb = Label("Text", pet.QuestionObj);
		pet.AnsObj = Obj("Answers", petObj);
		// The answers drop instead, to y -300, -330 or -360 as the stage changes.
		Stages(pet.AnsObj, -300, -330, -360);
		pet.AnsTrans = pet.AnsObj.transform;
		// The count comes from GameDataTable.TotalPetChoice. Buttons are 220 apart from x -330;
		// with four, they fall at -330, -110, 110 and 330.
		for (int i = 0; i < GameDataTable.TotalPetChoice; i++)
		{
			EachAnsBtn ans = Add<EachAnsBtn>("Answer" + (i + 1), pet.AnsObj, -330 + i * 220);
			Clickable(ans.gameObject, ans.ClickAns);
			ans.ansLb = Label("Kana", ans.gameObject);
			ans.itemAmountLb = Label("Count", ans.gameObject, "", 60, -60);
			ans.WrongAnsObj = Sprite("Wrong", ans.gameObject, "wrong").gameObject;
			ans.tipsLb = Label("Tip", ans.gameObject, "", 0, 60);
		}
		home.eachPet = pet;

		PetStatusManager status = Add<PetStatusManager>("Status", home.gameObject);
		Stages(status.gameObject, 200, 250, 300);
		status.eachPet = pet;
		// The status panel's own sprite is the dialog box, and statusBoxWid refers to that widget.
		UISprite box = status.gameObject.AddComponent<UISprite>();
		box.spriteName = "dialog_box";
		status.statusBoxWid = box;
		status.statusLb = Label("Text", status.gameObject);
		// The status manager shares the HungryRemain object built under the pet; it does not make
		// its own.
		status.hungryRemainObj = hungry;
		sm._PetStatusManager = status;
		sm._HomeManager = home;
		sm.HomePanelObj = home.gameObject;
		return home;
	}

	static ShopManager BuildShop(GameObject ui)
	{
		ShopManager shop = Add<ShopManager>("Shop", ui);
		GameObject go = shop.gameObject;
		EventDelegate.Callback[] itemTabs = { shop.TapItemType_Food, shop.TapItemType_Pet, shop.TapItemType_Item };
		EventDelegate.Callback[] wordTabs = { shop.TapWordType_Hira, shop.TapWordType_Kata, shop.TapWordType_Food };
		string[] itemNames = { "Food", "Pet", "Item" }, itemTexts = { "食物", "寵物", "道具" };
		string[] wordNames = { "Hira", "Kata", "Vocab" }, wordTexts = { "平假名", "片假名", "單字" };
		shop.disableItemTap = new GameObject[3];
		shop.disableWordTap = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Button returns the tab object, and the Dim sprite is made as its child;
			// disableItemTap keeps the dim object. Item tabs sit at y 600, word tabs at y 450, and
			// both at x -300, 0 and 300.
			shop.disableItemTap[i] = Sprite("Dim", Button(itemNames[i], go, itemTabs[i], itemTexts[i], -300 + i * 300, 600), "tap_dim").gameObject;
			shop.disableWordTap[i] = Sprite("Dim", Button(wordNames[i], go, wordTabs[i], wordTexts[i], -300 + i * 300, 450), "tap_dim").gameObject;
		}
		shop.mScroll = Add<UIScrollView>("Scroll", go, 0, 250);
		shop.scrollGrid = Add<UIGrid>("Grid", shop.mScroll.gameObject);
		// Shop items are laid out three per line in cells 300 wide and 250 high.
		shop.scrollGrid.maxPerLine = 3;
		shop.scrollGrid.cellWidth = 300;
		shop.scrollGrid.cellHeight = 250;
		// ShopItem builds one shop entry once, as the prefab the shop copies into its grid.
		shop.shopItemPref = Engine.BuildPrefab(ShopItem);
		Button("Donation", go, shop.TapDonation, "捐款", -300, -650);
		Button("Close", go, shop.ClosePanel, "關閉", 400, 750);
		return shop;
	}

	static GameObject ShopItem()
	{
		EachShopItem item = new GameObject("ShopItem").AddComponent<EachShopItem>();
		GameObject go = item.gameObject;
		Clickable(go, item.ClickSelf);
		item.mNameLb = Label("Name", go, "", 0, 80);
		item.mTypeNameLb = Label("Type", go, "", 0, 50);
		item.mPriceLb = Label("Price", go, "", 0, -80);
		item.mItemTxt = Add<UITexture>("Picture", go);
		item.mFoodObj = Obj("Food", go);
		item.mFoodWordTypeLb = Label("Word", item.mFoodObj);
		item.mPetObj = Obj("Pet", go);
		item.mPetWordTypeLb = Label("Word", item.mPetObj);
		item.mItemObj = Obj("Item", go);
		item.mItemSpt = Sprite("Icon", item.mItemObj, "");
		// The Owned cover is a separate clickable. A click on it goes to OwnedClickSelf instead of
		// ClickSelf.
		item.mDisableObj = Sprite("Owned", go, "owned_cover").gameObject;
		Clickable(item.mDisableObj, item.OwnedClickSelf);
		return go;
	}

	static IllustrationManager BuildIllustration(GameObject ui)
	{
		IllustrationManager book = Add<IllustrationManager>("Illustration", ui);
		book.mScroll = Add<UIScrollView>("Scroll", book.gameObject);
		// The manager's grid fields are set inside the array initializer, so the loop can reach
		// them by index. Hira sits at y 600, Kata at 0, Vocab at -600.
		UIGrid[] grids = { book.hiraGrid = Add<UIGrid>("Hira", book.mScroll.gameObject, 0, 600),
			book.KataGrid = Add<UIGrid>("Kata", book.mScroll.gameObject, 0, 0),
			book.vocabGrid = Add<UIGrid>("Vocab", book.mScroll.gameObject, 0, -600) };
		for (int g = 0; g < 3; g++)
		{
			grids[g].maxPerLine = 5;
			// The stage is the outer loop, so each grid is filled stage by stage: five cells for
			// stage 1, then five for stage 2, then five for stage 3.
			for (int stage = 1; stage <= 3; stage++)
				for (int i = 0; i < 5; i++)
				{
					// PetInfo is read at g*5+i: grid 0 uses entries 0–4, grid 1 uses 5–9, grid 2
					// uses 10–14. Each cell is named ID-stage.
					EachIllustrator cell = Add<EachIllustrator>(GameDataTable.Share.PetInfo[g * 5 + i].IPET_ID + "-" + stage, grids[g].gameObject);
					cell.petTxt = cell.gameObject.AddComponent<UITexture>();
					Clickable(cell.gameObject, cell.ClickSelf);
					cell.disableObj = Sprite("Locked", cell.gameObject, "lock").gameObject;
				}
			// Reposition runs only after all fifteen cells are added, so the grid lays out the
			// full set at once.
			grids[g].Reposition();
		}
		Button("Close", book.gameObject, book.ClosePanel, "關閉", 400, 850);
		return book;
	}

	static FullIllustrationManager BuildFullIllustration(GameObject ui)
	{
		FullIllustrationManager full = Add<FullIllustrationManager>("FullIllustration", ui);
		full.mNameLb = Label("Name", full.gameObject, "", 0, 700);
		full.mScroll = Add<UIScrollView>("Scroll", full.gameObject);
		full.scrollGrid = Add<UIGrid>("Grid", full.mScroll.gameObject);
		// Seven status cells are numbered Status1 to Status7, each with a picture, a status label
		// above and a date label below.
		for (int i = 1; i <= 7; i++)
		{
			EachFullIllustration each = Add<EachFullIllustration>("Status" + i, full.scrollGrid.gameObject);
			each.petTxt = each.gameObject.AddComponent<UITexture>();
			each.statusLb = Label("Status", each.gameObject, "", 0, 150);
			each.dateLb = Label("Date", each.gameObject, "", 0, -150);
			each.NotYetObj = Sprite("Locked", each.gameObject, "not_yet").gameObject;
		}
		full.scrollGrid.Reposition();
		Button("Close", full.gameObject, full.ClosePanel, "關閉", 400, 850);
		return full;
	}

	/// <summary>Prefabs/SoundPlayObject: a source with music (the outside music, looping, played on awake), effect and ducked effect sources under it.</summary>
	public static GameObject SoundPlayObject()
	{
		// One mixer holds both snapshots. Every child's output group points back at this mixer.
		AudioMixer mixer = new AudioMixer { name = "SoundMixer" };
		mixer.AddSnapshot("BGM_Normal");
		mixer.AddSnapshot("BGM_FadeOut");
		GameObject root = new GameObject("SoundPlayObject");
		// The root's own source is added before the children, so it has no mixer group.
		root.AddComponent<AudioSource>();
		foreach (string name in new[] { "BGM", "SE", "SE_Duck" })
			Obj(name, root).AddComponent<AudioSource>().outputAudioMixerGroup = new AudioMixerGroup { name = name, audioMixer = mixer };
		// Child 0 is the BGM object, the first one made in the loop above, so the music settings
		// go on BGM, not on the root's source.
		AudioSource music = root.transform.GetChild(0).GetComponent<AudioSource>();
		music.clip = Clip("OutsideBGM");
		music.loop = true;
		return root;
	}
}

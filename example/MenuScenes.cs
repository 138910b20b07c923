/*
 * Builds the four menu scenes in code, each starting from the persistent singleton and then adding
 * named objects with their components and wired fields. MenuAdd is the shared step: it creates an
 * object through Obj and attaches one component. In MainMenu, MenuManager.menuList fixes the menu
 * indexes that every ButtonManager refers to, so that array's order and the numbers passed to
 * MenuButton must change together. The six-entry arrays line up index by index with MenuElements
 * and MenuCharSprites, and purchase and level tools are placed by their enum index.
 */
using UnityEngine;
using UnityEngine.UI;
using MadLevelManager;
using Soomla.Store.Example;

/// <summary>The menu scenes: "Loader", "SplashScreen", "MainMenu", "LevelSelection".</summary>
public static partial class Scenes
{
	static readonly string[] MenuElements = { "Lightning", "Earth", "Wind", "Thunderstorm", "Quake", "Cyclone" };
	static readonly string[] MenuCharSprites = { "CharPetir", "CharTanah", "CharAngin", "CharHalilintar", "CharGempa", "CharTaufan" };

	/// <summary>
	/// Returns the new component, not the object. With active false the object starts inactive, so
	/// the component does not run until something enables it.
	/// </summary>
	static T MenuAdd<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, null, active).AddComponent<T>();
	}

	/// <summary>
	/// Each logo picture and its background is created inactive under the AutoLoader's object, so
	/// none shows until the loader turns it on. The loading text starts active.
	/// </summary>
	static void Loader()
	{
		// Every builder calls Persistent first. It also drops the old prefab root reference, so
		// Prefab makes a fresh root for this scene.
		Persistent();
		AutoLoader loader = MenuAdd<AutoLoader>("AutoLoader");
		Transform t = loader.transform;
		loader.quameMexLogoBG = MenuAdd<RawImage>("Logo1BG", t, false);
		loader.quameMexLogoPicture = MenuAdd<RawImage>("Logo1", t, false);
		loader.rentarenLogoBG = MenuAdd<RawImage>("Logo2BG", t, false);
		loader.rentarenLogoPicture = MenuAdd<RawImage>("Logo2", t, false);
		loader.torratiaLogoBG = MenuAdd<RawImage>("Logo3BG", t, false);
		loader.torratiaLogoPicture = MenuAdd<RawImage>("Logo3", t, false);
		loader.text = MenuAdd<Text>("LoadingText", t);
	}

	static void SplashScreen()
	{
		Persistent();
		// The single tap target sends the player on to the main menu.
		MenuAdd<SimpleButton>("TapToStart").typeOfButton = SimpleButton.buttonType.mainMenu;
	}

	static void MainMenu()
	{
		Persistent();
		GameObject mm = Obj("MenuManager");
		MenuManager menu = mm.AddComponent<MenuManager>();
		CharacterSelector sel = mm.AddComponent<CharacterSelector>();
		// menu 0 main, 1 the unowned-character panel (rent / buy), 2 settings, 3 model viewer, 4 cocoa shop
		Transform main = Obj("MainPanel").transform, charShop = Obj("CharacterShop", null, null, false).transform;
		Transform settings = Obj("Settings", null, null, false).transform, viewerMenu = Obj("ModelViewerMenu", null, null, false).transform;
		Transform cocoaShop = Obj("CocoaShop", null, null, false).transform;
		// The array index is the menu number. Only the main panel starts active, and the other
		// four start hidden.
		menu.menuList = new[] { main.gameObject, charShop.gameObject, settings.gameObject, viewerMenu.gameObject, cocoaShop.gameObject };

		// Top bar, always shown: the menu buttons toggle their menu.
		Transform bar = Obj("TopBar").transform;
		// The viewer button shows the selected character's face.
		sel.characterButton = MenuButton("ViewerButton", bar, menu, 3).gameObject.AddComponent<UISprite>();
		// Menu numbers 2 and 4 match the settings and cocoa shop positions in menuList.
		MenuButton("SettingsButton", bar, menu, 2);
		MenuButton("CocoaShopButton", bar, menu, 4);
		CocoaCounter cocoa = Label("CocoaLabel", bar).gameObject.AddComponent<CocoaCounter>();
		// The counter writes to the UILabel that Label put on this same object.
		cocoa.cocoaText = cocoa.GetComponent<UILabel>();
		cocoa.menuMan = menu;
		CharacterPicture picture = Sprite("CharPicture", bar).gameObject.AddComponent<CharacterPicture>();
		picture.charSpriteName = MenuCharSprites;
		// A one-element array: the top-bar sprite is the only picture this CharacterPicture
		// updates.
		picture.spriteObject = new[] { picture.GetComponent<UISprite>() };
		UILabel petir = Label("LabelPetir", main), tanah = Label("LabelTanah", main), angin = Label("LabelAngin", main);
		// Creates two objects, LangEn and LangMs. Both get the same three main-panel labels and
		// differ only in langString.
		foreach (string lang in new[] { "en", "ms" })
		{
			BBBLanguage language = MenuAdd<BBBLanguage>(lang == "en" ? "LangEn" : "LangMs", bar);
			language.langString = lang;
			language.BBBPetir = petir;
			language.BBBTanah = tanah;
			language.BBBAngin = angin;
		}
		// Social login in the bar too: its +5 cocoa opens menu 1 (CocoaCounter).
		GameObject login = Obj("LoginButton", bar);
		Profile profile = login.AddComponent<Profile>();
		profile.clickBlocker = Obj("ClickBlocker", null, null, false);
		profile.disableThis = login;
		login.AddComponent<DisableLogin>().enableThis = Obj("LoggedIn", bar, null, false);
		Obj("InviteButton", bar).AddComponent<Invite>();

		// Menu 0: character choice. The arrows' inspector-wired notify is
		// `send MenuManager switchRight` / `send MenuManager switchLeft`.
		sel.characterList = MenuCharSprites;
		sel.skillDesc = new string[6];
		sel.powerDesc = new string[6];
		// Index i describes the character at the same index in MenuCharSprites. For example, i = 0
		// gives "Lightning kick" and "Lightning special" for CharPetir.
		for (int i = 0; i < 6; i++)
		{
			sel.skillDesc[i] = MenuElements[i] + " kick";
			sel.powerDesc[i] = MenuElements[i] + " special";
		}
		sel.characterImage = Sprite("CharacterImage", main);
		sel.skillDescLabel = Label("SkillLabel", main);
		sel.powerDescLabel = Label("PowerLabel", main);
		Sprite("CharLeft", main);
		Sprite("CharRight", main);
		// Index 0 returns to the main panel, with checkPurchase set on this button.
		MenuButton("ConfirmButton", main, menu, 0).checkPurchase = true;
		SimpleButton play = MenuAdd<SimpleButton>("PlayButton", main);
		play.typeOfButton = SimpleButton.buttonType.levelSelection;
		play.gameObject.AddComponent<DisablePlayOnce>();
		Obj("FirstPlayHint", main).AddComponent<DisableAfterFirst>();
		string[] achievements = { "AchievementsButton", "GoogleLogin", "StarCounter" };
		// The enum values cast from here are 1 to 3, in the order of the names. For example,
		// StarCounter gets value 3, and value 0 is never assigned here.
		for (int i = 0; i < 3; i++)
			Sprite(achievements[i], main).gameObject.AddComponent<AchievementButton>().achieveType = (AchievementButton.achievementType)(i + 1);

		// Scene-wide helpers.
		MenuAdd<AutoAdsPlayer>("AutoAdsPlayer").rentCounterWarning = Obj("RentWarning", null, null, false);
		MenuAdd<DelayedDisable>("LoadingCover").delayedLoading = 0.5f;
		PurchaseManager store = MenuAdd<PurchaseManager>("PurchaseManager");

		// The 3D stage: one model per character (CharacterSelector and ModelViewer show the same
		// six). A tap on the shown model calls its ModelDetail: `send Model1 toggleStat`.
		ModelViewer viewer = MenuAdd<ModelViewer>("ModelViewer");
		Animator viewerAnim = viewer.gameObject.AddComponent<Animator>();
		GameObject stats = Obj("ModelStats", viewer.transform);
		viewer.modelList = new GameObject[6];
		viewer.buttonNumber = new GameObject[6];
		viewer.animList = new Animator[6];
		viewer.tweenPost = new TweenPosition[6];
		viewer.tweenRotate = new TweenRotation[6];
		// Model i + 1 gets a disabled move tween toward z -2 and a disabled half-turn rotation, a
		// ModelDetail sharing one stats object and the viewer's animator, and a matching BoxN
		// button in menu 3.
		for (int i = 0; i < 6; i++)
		{
			GameObject model = Obj("Model" + (i + 1), viewer.transform);
			model.AddComponent<Animator>();
			TweenPosition move = model.AddComponent<TweenPosition>();
			move.to = new Vector3(0, 0, -2);
			move.enabled = false;
			TweenRotation turn = model.AddComponent<TweenRotation>();
			turn.to = new Vector3(0, 180, 0);
			turn.enabled = false;
			ModelDetail detail = model.AddComponent<ModelDetail>();
			detail.menuMan = menu;
			detail.modelStats = stats;
			// Ids and names are 1-based, while the array slots are 0-based: Model3 sits at
			// modelList[2].
			detail.idNumber = i + 1;
			detail.viewerAnim = viewerAnim;
			viewer.modelList[i] = model;
			// Menu 3: one box per model picks that character.
			BoxClicker box = MenuAdd<BoxClicker>("Box" + (i + 1), viewerMenu);
			box.modelNumber = i + 1;
			box.modelViewer = viewer;
			viewer.buttonNumber[i] = box.gameObject;
		}
		// Assigns the same array object, so the selector and the viewer see the same six models.
		sel.Model3D = viewer.modelList;

		// Menu 1: rent or buy the character that is not owned; its close button stops billing.
		RentCharacter rent = MenuAdd<RentCharacter>("RentButton", charShop);
		// Renting costs 50 cocoa, with rentCount set to 3.
		rent.rentPrice = 50;
		rent.rentCount = 3;
		rent.cocoaLabel = Label("RentCocoaLabel", charShop);
		rent.rentPriceLabel = Label("RentPriceLabel", charShop);
		rent.menuMan = menu;
		string[] locks = { "LockThunderstorm", "LockQuake", "LockCyclone" };
		// Lock types are cast from 0 to 2 in the order of the names, so LockThunderstorm is type
		// 0.
		for (int i = 0; i < 3; i++)
			Sprite(locks[i], charShop).gameObject.AddComponent<LockButtonLogic>().typeOfLock = (LockButtonLogic.lockType)i;
		// Closes menu index 1, and its object also carries the IABHandler.
		MenuButton("CharShopClose", charShop, menu, 1).gameObject.AddComponent<IABHandler>();

		// Menu 2: settings.
		settings.gameObject.AddComponent<PlayWhenActive>().enableThis = Obj("SettingsGlow", null, null, false);
		Sprite("SoundButton", settings).gameObject.AddComponent<SoundSetting>().buttonNumber = 1;
		Sprite("MusicButton", settings).gameObject.AddComponent<SoundSetting>().buttonNumber = 2;
		Obj("ControlButton", settings).AddComponent<ChangeControl>();
		UISprite[] controls = { Sprite("Control1", settings), Sprite("Control2", settings) };
		// Each changer points at the other: for i = 0 it holds Control1 as its own sprite and
		// Control2 as the other, and for i = 1 the reverse.
		for (int i = 0; i < 2; i++)
		{
			ControlChanger changer = controls[i].gameObject.AddComponent<ControlChanger>();
			changer.controlNumber = i + 1;
			changer.thisSprite = controls[i];
			changer.otherSprite = controls[1 - i];
		}
		MenuAdd<OpenUrl>("RateButton", settings).urlLink = "https://www.example.com/rate";

		// The store's buttons, one per purchase type (index = type), in menus 1, 2 and 4.
		cocoaShop.gameObject.AddComponent<BBBStoreFront>();
		string[] buys = { null, "Pack100", "Pack325", "Pack550", "Pack700", "Pack1500", "RestoreButton", "ResetCurrency",
			"BuyThunderstorm", "BuyQuake", "BuyCyclone", "BuyGold", "RentBBB", "RemovePurchases" };
		// Starts at 1 because slot 0 is null. Each array index is cast to purchaseType, so the
		// names must stay in enum order.
		for (int i = 1; i < buys.Length; i++)
		{
			// The && tests bind before ||. Indexes 8–10 and 12 go to the character shop, 6, 7 and
			// 13 go to settings, and the rest go to the cocoa shop. For example, 11 (BuyGold)
			// lands in the cocoa shop and 12 (RentBBB) lands in the character shop.
			Transform panel = i >= 8 && i <= 10 || i == 12 ? charShop : i == 6 || i == 7 || i == 13 ? settings : cocoaShop;
			PurchaseButton buy = MenuAdd<PurchaseButton>(buys[i], panel);
			buy.typeOfPurchase = (PurchaseButton.purchaseType)i;
			buy.purchaseMan = store;
			buy.gameObject.AddComponent<BoxCollider>();
			// Only the three character purchases get a child label, named after the button and
			// starting as "Buy".
			if (i >= 8 && i <= 10) buy.changeLabel = Label(buys[i] + "Label", buy.transform, "Buy");
		}
	}

	/// <summary>
	/// Wires a ButtonManager to the menu manager with the menuList index it acts on.
	/// </summary>
	static ButtonManager MenuButton(string name, Transform parent, MenuManager menu, int number)
	{
		ButtonManager button = MenuAdd<ButtonManager>(name, parent);
		button.menuMan = menu;
		button.buttonNumber = number;
		return button;
	}

	/// <summary>
	/// Lays out three chapter pages side by side inside one spring panel, with one background
	/// texture and one play button per chapter, plus an endless button and progress tools.
	/// </summary>
	static void LevelSelection()
	{
		Persistent();
		// The chapter arrows' notify is `send SpringLogic springRight` / `send SpringLogic springLeft`.
		SpringLogic spring = MenuAdd<SpringLogic>("SpringLogic");
		BGTextureList bg = spring.gameObject.AddComponent<BGTextureList>();
		ChapterSelector selector = spring.gameObject.AddComponent<ChapterSelector>();
		bg.bgLayer = MenuAdd<UITexture>("Background");
		bg.tweenColor = bg.bgLayer.gameObject.AddComponent<TweenColor>();
		bg.tweenColor.from = Color.black;
		bg.tweenColor.enabled = false;
		bg.textureList = new Texture2D[3];
		spring.springPost = MenuAdd<SpringPanel>("ChapterPanel");
		// The panel starts disabled.
		spring.springPost.enabled = false;
		// The gap equals the 800-unit spacing of the chapter pages set below, and menuCount equals
		// their number.
		spring.springGap = 800;
		spring.menuCount = 3;
		spring.bgTexture = bg;
		spring.selector = selector;
		selector.chapterTween = new TweenPosition[3];
		selector.starLabels = new UILabel[3];
		for (int c = 0; c < 3; c++)
		{
			bg.textureList[c] = Texture("BGChapter" + (c + 1));
			GameObject chapter = Obj("Chapter" + (c + 1), spring.springPost.transform);
			// Page c sits at x = 800 × c: 0, 800 and 1600. Its tween rises from 100 units below
			// that spot.
			chapter.transform.localPosition = new Vector3(800 * c, 0, 0);
			TweenPosition tween = chapter.AddComponent<TweenPosition>();
			tween.from = new Vector3(800 * c, -100, 0);
			tween.to = new Vector3(800 * c, 0, 0);
			tween.enabled = false;
			selector.chapterTween[c] = tween;
			selector.starLabels[c] = Label("Stars" + (c + 1), chapter.transform);
			// The first level of chapter c is 30 × c + 1, giving "Level 1", "Level 31" and "Level
			// 61".
			ChapterButton("PlayChapter" + (c + 1), chapter.transform, "Level " + (30 * c + 1));
		}
		// Parented at the scene root, outside the sliding panel, so it stays put when chapters
		// change.
		ChapterButton("PlayEndless", null, "Endless 1");
		MenuAdd<SimpleButton>("MainMenuButton").typeOfButton = SimpleButton.buttonType.mainMenu;
		MenuAdd<MadSprite>("SelectionButton").gameObject.AddComponent<MadLevelSelection>();
		string[] tools = { null, "ResetProgress", "UnlockAll", "UnlockChapter1", "UnlockChapter2", "UnlockChapter3" };
		// Slot 0 is null and is skipped. The adjustment types 1 to 5 follow the order of the
		// names.
		for (int i = 1; i < tools.Length; i++)
			MenuAdd<MadSprite>(tools[i]).gameObject.AddComponent<LevelProgressManipulator>().Adjustment = (LevelProgressManipulator.adjustType)i;
	}

	/// <summary>
	/// Makes a button that loads the named level directly.
	/// </summary>
	static void ChapterButton(string name, Transform parent, string level)
	{
		SimpleButton button = MenuAdd<SimpleButton>(name, parent);
		button.typeOfButton = SimpleButton.buttonType.specificLevel;
		button.levelNameToLoad = level;
	}
}

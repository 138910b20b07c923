/*
 * MenuTest holds the steps the menu tests share: reading a widget's active state, label text or
 * store balance, clicking a bouncing button and waiting out its bounce, and choosing a character
 * by arrow presses. MenuTests uses these steps to check navigation, character choice, renting and
 * the store. Store balances are changed directly through StoreInventory. Billing purchases are
 * checked only through the log, where they stay unpaid.
 */
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

/// <summary>The menu tests' shared steps, as a player does them.</summary>
public abstract class MenuTest : GameTest
{
	protected static bool Active(string name) { return EngineHost.FindAny(name).activeInHierarchy; }

	protected static string Text(string name) { return Find<UILabel>(name).text; }

	protected static int Balance(string id) { return StoreInventory.GetItemBalance(id); }

	/// <summary>Clicks a bouncing button and waits for its action.</summary>
	protected static void Open(string button) { Run("click " + button, "wait 0.7"); }

	/// <summary>In the main menu: the left arrow `steps` times from character 1, then confirm.</summary>
	protected static void Choose(int steps)
	{
		for (int i = 0; i < steps; i++) Run("send MenuManager switchLeft");
		// For example, Choose(2) goes from character 1 to 6 to 5 before confirming, and Choose(3)
		// reaches 4.
		Open("ConfirmButton");
	}
}

/// <summary>Jobs 5-8: menu navigation, character choice, rental, store.</summary>
public class MenuTests : MenuTest
{
	// Job 5
	[Fact]
	public void MenuButtonBouncesThenOpensItsMenuAndTogglesBack()
	{
		Load("MainMenu");
		// At 0.3 seconds the button is mid-bounce with scale above 1.1 and the main panel still
		// shows. By 0.7 the settings menu has replaced it and its glow is on.
		Run("click SettingsButton", "wait 0.3");
		Assert.True(Find<Transform>("SettingsButton").localScale.x > 1.1f);
		Assert.True(Active("MainPanel"));
		Run("wait 0.4");
		Assert.True(Active("Settings"));
		Assert.False(Active("MainPanel"));
		Assert.True(Active("SettingsGlow"));
		Open("SettingsButton");
		Assert.True(Active("MainPanel"));
		Assert.False(Active("Settings"));
	}

	[Fact]
	public void ControlButtonsSetAndSaveTheControlType()
	{
		Load("MainMenu");
		Open("SettingsButton");
		// Control1 starts grey as the chosen type. ControlButton toggles between 2 and 1, while
		// Control2 sets 2 and moves the grey tint to itself.
		Assert.Equal(Color.gray, Find<UISprite>("Control1").color);
		Run("click ControlButton");
		Assert.Equal(2, PlayerPrefs.GetInt("controlType"));
		Run("click ControlButton");
		Assert.Equal(1, PlayerPrefs.GetInt("controlType"));
		Run("click Control2");
		Assert.Equal(2, PlayerPrefs.GetInt("controlType"));
		Assert.Equal(Color.gray, Find<UISprite>("Control2").color);
		Assert.Equal(Color.white, Find<UISprite>("Control1").color);
	}

	[Fact]
	public void RateButtonOpensItsAddressWithTheButtonSound()
	{
		Load("MainMenu");
		Open("SettingsButton");
		AudioSource sound = Find<AudioSource>("SoundSource");
		int clicks = sound.played.Count;
		Run("click RateButton");
		// The opened address is checked only through the log, and the click must add exactly one
		// sound.
		Assert.True(Logged("OpenURL: https://www.example.com/rate"));
		Assert.Equal(clicks + 1, sound.played.Count);
	}

	[Fact]
	public void LoadingCoverHidesAfterItsDelayAndTheFirstPlayHintOnlyShowsOnce()
	{
		Load("MainMenu");
		Assert.True(Active("LoadingCover"));
		Assert.True(Active("FirstPlayHint"));
		Run("wait 0.5");
		Assert.False(Active("LoadingCover"));
		// A second load of the menu must not show the first-play hint again.
		Load("MainMenu");
		Assert.False(Active("FirstPlayHint"));
	}

	// Job 6
	[Fact]
	public void ArrowsShowTheNextCharacterAndConfirmSavesIt()
	{
		Load("MainMenu");
		// One right press from character 1 shows character 2's sprite, labels and model, and
		// confirming saves 2.
		Run("send MenuManager switchRight");
		Assert.Equal("CharTanah", Find<UISprite>("CharacterImage").spriteName);
		Assert.Equal("Earth kick", Text("SkillLabel"));
		Assert.Equal("Earth special", Text("PowerLabel"));
		Assert.True(Active("Model2"));
		Assert.False(Active("Model1"));
		Open("ConfirmButton");
		Assert.Equal(2, PlayerPrefs.GetInt("chosenChar"));
		Assert.Equal("CharTanah", Find<UISprite>("ViewerButton").spriteName);
	}

	[Fact]
	public void ArrowsWrapBothWays()
	{
		Load("MainMenu");
		Run("send MenuManager switchLeft");
		Assert.Equal("CharTaufan", Find<UISprite>("CharacterImage").spriteName);
		Run("send MenuManager switchRight");
		Assert.Equal("CharPetir", Find<UISprite>("CharacterImage").spriteName);
	}

	/// <summary>
	/// Three, two and one left presses reach characters 4, 5 and 6, none of them owned at start.
	/// They fall back to 1, 2 and 3 and open the character shop.
	/// </summary>
	[Theory]
	[InlineData(3, 1)]
	[InlineData(2, 2)]
	[InlineData(1, 3)]
	public void UnownedCharacterFallsBackAndOpensTheRentPanel(int stepsLeft, int fallback)
	{
		Load("MainMenu");
		Choose(stepsLeft);
		Assert.Equal(fallback, BBBSingleton.chosenChar);
		Assert.True(Active("CharacterShop"));
		Assert.False(Active("MainPanel"));
	}

	[Fact]
	public void OwnedCharacterIsKept()
	{
		Load("MainMenu");
		StoreInventory.GiveItem("bbb_quake", 1);
		Choose(2);
		Assert.Equal(5, PlayerPrefs.GetInt("chosenChar"));
		Assert.True(Active("MainPanel"));
	}

	[Fact]
	public void SavedUnownedCharacterFallsBackQuietlyAtStart()
	{
		// Saved character 6 is not owned, so start falls back to 3 without opening the shop.
		PlayerPrefs.SetInt("chosenChar", 6);
		Load("MainMenu");
		Assert.Equal(3, BBBSingleton.chosenChar);
		Assert.Equal("CharAngin", Find<UISprite>("CharacterImage").spriteName);
		Assert.Equal("CharAngin", Find<UISprite>("CharPicture").spriteName);
		Assert.False(Active("CharacterShop"));
	}

	[Fact]
	public void ViewerBoxPicksTheCharacterAndItsModelShowsStatsOnlyInTheViewer()
	{
		Load("MainMenu");
		// toggleStat on a model outside the viewer leaves the stats hidden. In the viewer, box 3
		// saves character 3, swaps the models, and sets ModelNumber 3 with the ModelMove trigger.
		Run("send Model1 toggleStat");
		Assert.False(Active("ModelStats"));
		Open("ViewerButton");
		Run("click Box3");
		Assert.Equal(3, PlayerPrefs.GetInt("chosenChar"));
		Assert.True(Active("Model3"));
		Assert.False(Active("Model1"));
		Run("send Model3 toggleStat");
		Assert.True(Active("ModelStats"));
		Animator viewer = Find<Animator>("ModelViewer");
		Assert.Equal(3, viewer.parameters["ModelNumber"]);
		Assert.Contains("ModelMove", viewer.triggers);
	}

	// Job 7
	[Fact]
	public void RentingSpendsCocoaAndTheRentalRunsOutAfterItsUses()
	{
		Load("MainMenu");
		// Choosing character 4 opens the rent panel while the cocoa balance is 0.
		Choose(3);
		Assert.Equal("0", Text("RentCocoaLabel"));
		Open("CharShopClose");
		StoreInventory.GiveItem("currency_koko", 120); // the gain shows the panel again
		Assert.Equal("120", Text("RentCocoaLabel"));
		// Renting takes 50 of the 120 cocoa and picks character 4. The next three menu loads count
		// uses, and on the third the choice falls back to 1 with RentWarning shown.
		Run("click RentButton");
		Assert.Equal(70, Balance("currency_koko"));
		Assert.Equal("70", Text("RentCocoaLabel"));
		Assert.Equal(4, PlayerPrefs.GetInt("chosenChar"));
		Assert.True(Active("MainPanel"));
		for (int use = 1; use <= 3; use++)
		{
			Load("MainMenu");
			Assert.Equal(use < 3 ? 4 : 1, PlayerPrefs.GetInt("chosenChar"));
			Assert.Equal(use == 3, Active("RentWarning"));
		}
	}

	[Fact]
	public void RentNeedsMoreCocoaThanThePrice()
	{
		Load("MainMenu");
		StoreInventory.GiveItem("currency_koko", 50);
		// 50 cocoa equals the price, which is not enough: the balance and rentCounter stay
		// unchanged.
		Run("wait 0.1", "click RentButton");
		Assert.Equal(50, Balance("currency_koko"));
		Assert.Equal(0, BBBSingleton.rentCounter);
	}

	[Theory]
	[InlineData(4, 1, "bbb_thunderstorm")]
	[InlineData(5, 2, "bbb_quake")]
	[InlineData(6, 3, "bbb_cyclone")]
	public void ExpiredRentalFallsBackUnlessTheCharacterIsOwned(int rented, int fallback, string item)
	{
		Load("SplashScreen");
		// With one use left, the check drops an unowned rental to its fallback and returns false.
		// Once the matching item is owned, it returns true, keeps the character and clears
		// rentCounter.
		BBBSingleton.chosenChar = rented;
		BBBSingleton.rentCounter = 1;
		Assert.False(BBBSingleton.characterPurchaseChecker());
		Assert.Equal(fallback, PlayerPrefs.GetInt("chosenChar"));
		StoreInventory.GiveItem(item, 1);
		BBBSingleton.chosenChar = rented;
		BBBSingleton.rentCounter = 1;
		Assert.True(BBBSingleton.characterPurchaseChecker());
		Assert.Equal(rented, BBBSingleton.chosenChar);
		Assert.Equal(0, BBBSingleton.rentCounter);
	}

	// Job 8
	[Fact]
	public void CocoaPackPurchaseGoesToBillingAndStaysUnpaid()
	{
		Load("MainMenu");
		Open("CocoaShopButton");
		// The pack purchase goes to billing, which logs it as not paid, so the balance and label
		// stay 0.
		Run("click Pack100", "wait 0.4");
		Assert.True(Logged("Billing: purchase of 100_kokopack not paid"));
		Assert.Equal(0, Balance("currency_koko"));
		Assert.Equal("0", Text("CocoaLabel"));
	}

	[Fact]
	public void OwnedCharacterShowsBoughtWithoutLockAndAnUnpaidOneKeepsBuy()
	{
		Load("MainMenu");
		// With the quake character owned, its buy label reads Bought!, its collider is off and its
		// lock is hidden. The thunderstorm one stays locked, and a billing attempt leaves it
		// showing Buy.
		StoreInventory.GiveItem("bbb_quake", 1);
		Choose(3);
		Assert.Equal("Bought!", Text("BuyQuakeLabel"));
		Assert.False(Find<BoxCollider>("BuyQuake").enabled);
		Assert.False(Active("LockQuake"));
		Assert.True(Active("LockThunderstorm"));
		Run("click BuyThunderstorm", "wait 0.4");
		Assert.True(Logged("Billing: purchase of bbb_thunderstorm not paid"));
		Assert.Equal("Buy", Text("BuyThunderstormLabel"));
		Assert.Equal(0, Balance("bbb_thunderstorm"));
	}

	[Fact]
	public void SettingsStoreButtonsResetCurrencyRemovePurchasesAndRestore()
	{
		Load("MainMenu");
		StoreInventory.GiveItem("bbb_cyclone", 1);
		StoreInventory.GiveItem("currency_koko", 300);
		Open("SettingsButton");
		// Resetting clears the cocoa, removing purchases drops the owned character, and restoring
		// finds nothing to bring back.
		Run("click ResetCurrency", "click RemovePurchases", "click RestoreButton", "wait 0.4");
		Assert.Equal(0, Balance("currency_koko"));
		Assert.Equal(0, Balance("bbb_cyclone"));
		Assert.True(Logged("Billing: restore found no purchases"));
	}

	[Fact]
	public void CocoaCounterShowsTheBalanceAndOpensMenuOneOnlyOnAGain()
	{
		Load("MainMenu");
		// A gain updates the label and opens the character shop. A loss only updates the label and
		// leaves settings open.
		StoreInventory.GiveItem("currency_koko", 25);
		Assert.Equal("25", Text("CocoaLabel"));
		Assert.True(Active("CharacterShop"));
		Open("SettingsButton");
		StoreInventory.TakeItem("currency_koko", 5);
		Assert.Equal("20", Text("CocoaLabel"));
		Assert.True(Active("Settings"));
	}

	[Fact]
	public void BoostersAreBoughtWithCocoaAndUsedUp()
	{
		Load("MainMenu");
		PurchaseManager store = Find<PurchaseManager>("PurchaseManager");
		// With no cocoa the ExtraBall booster is refused and logged. With 20 it costs 15, and
		// using it again after the only one is spent logs that it is out.
		Assert.False(store.PurchaseBooster(PurchaseManager.Boosters.ExtraBall));
		Assert.True(Logged("INSUFFICIENT FUNDS"));
		StoreInventory.GiveItem("currency_koko", 20);
		Assert.True(store.PurchaseBooster(PurchaseManager.Boosters.ExtraBall));
		Assert.Equal(5, Balance("currency_koko"));
		Assert.Equal(1, Balance("ExtraBall"));
		store.UseBooster(PurchaseManager.Boosters.ExtraBall);
		Assert.Equal(0, Balance("ExtraBall"));
		store.UseBooster(PurchaseManager.Boosters.ExtraBall);
		Assert.True(Logged("OUT OF BOOSTER ExtraBall"));
	}

	[Fact]
	public void AddCurrencyRemoveAdsAndTheUpgradeList()
	{
		Load("MainMenu");
		PurchaseManager store = Find<PurchaseManager>("PurchaseManager");
		// AddMuffins must add 500 cocoa. RemoveAds goes to billing unpaid, and CheckUpgradeList
		// logs the cyclone item as item 10.
		store.AddMuffins();
		Assert.Equal(500, Balance("currency_koko"));
		store.RemoveAds();
		Assert.True(Logged("Billing: purchase of remove_ads not paid"));
		store.CheckUpgradeList();
		Assert.True(Logged("ITEM 10 bbb_cyclone"));
	}
}

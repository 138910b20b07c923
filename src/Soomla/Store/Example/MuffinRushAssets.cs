using Soomla.Store;

namespace Soomla.Store.Example
{
	/// <summary>
	/// The store's content: currencies, currency packs and goods. The item ids are the ones the
	/// game buys and reads balances of; PurchaseManager also reads some lists by position.
	/// </summary>
	public class MuffinRushAssets : IStoreAssets
	{
		public int GetVersion() {
			return 1;
		}

		// Currencies[0] is the cocoa shown and spent everywhere.
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{COCOA_CURRENCY, TEST_CURRENCY};
		}

		// Index 6 is the good bought by PurchaseManager.RemoveAds; CheckUpgradeList reads ten.
		public VirtualGood[] GetGoods() {
			return new VirtualGood[]{FULL_ENERGY, ADD_TIME, EXTRA_BALL, SLOW_TIME, STRENGTH, SPEED, REMOVE_ADS,
				THUNDERSTORM, QUAKE, CYCLONE, GOLD};
		}

		// Same order as PurchaseManager.CurrenciesSet.
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{KOKO_100, KOKO_325, KOKO_550, KOKO_700, KOKO_1500};
		}

		public const string COCOA_CURRENCY_ITEM_ID = "currency_koko";
		public const string TEST_CURRENCY_ITEM_ID = "currency_testMoney";

		/** Virtual Currencies **/

		public static VirtualCurrency COCOA_CURRENCY = new VirtualCurrency("Cocoa", "", COCOA_CURRENCY_ITEM_ID);
		public static VirtualCurrency TEST_CURRENCY = new VirtualCurrency("Test Money", "", TEST_CURRENCY_ITEM_ID);

		/** Virtual Currency Packs (bought through billing) **/

		public static VirtualCurrencyPack KOKO_100 = new VirtualCurrencyPack("100 Cocoa", "A pack of 100 cocoa",
			"100_kokopack", 100, COCOA_CURRENCY_ITEM_ID, new PurchaseWithMarket("100_kokopack", 0.99));
		public static VirtualCurrencyPack KOKO_325 = new VirtualCurrencyPack("325 Cocoa", "A pack of 325 cocoa",
			"325_kokopack", 325, COCOA_CURRENCY_ITEM_ID, new PurchaseWithMarket("325_kokopack", 2.99));
		public static VirtualCurrencyPack KOKO_550 = new VirtualCurrencyPack("550 Cocoa", "A pack of 550 cocoa",
			"550_kokopack", 550, COCOA_CURRENCY_ITEM_ID, new PurchaseWithMarket("550_kokopack", 4.99));
		public static VirtualCurrencyPack KOKO_700 = new VirtualCurrencyPack("700 Cocoa", "A pack of 700 cocoa",
			"700_kokopack", 700, COCOA_CURRENCY_ITEM_ID, new PurchaseWithMarket("700_kokopack", 5.99));
		public static VirtualCurrencyPack KOKO_1500 = new VirtualCurrencyPack("1500 Cocoa", "A pack of 1500 cocoa",
			"1500_kokopack", 1500, COCOA_CURRENCY_ITEM_ID, new PurchaseWithMarket("1500_kokopack", 9.99));

		/** Boosters: item ids are the PurchaseManager.Boosters names **/

		public static VirtualGood FULL_ENERGY = new SingleUseVG("Full Energy", "Starts with full power",
			"FullEnergy", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 10));
		public static VirtualGood ADD_TIME = new SingleUseVG("Add Time", "More time for the level",
			"AddTime", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 10));
		public static VirtualGood EXTRA_BALL = new SingleUseVG("Extra Ball", "One more life",
			"ExtraBall", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 15));
		public static VirtualGood SLOW_TIME = new SingleUseVG("Slow Time", "A slower ball",
			"SlowTime", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 20));

		/** Upgrades: item ids are the PurchaseManager.Upgrades names **/

		public static VirtualGood STRENGTH = new LifetimeVG("Strength", "A stronger kick",
			"Strength", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 50));
		public static VirtualGood SPEED = new LifetimeVG("Speed", "A faster kick",
			"Speed", new PurchaseWithVirtualItem(COCOA_CURRENCY_ITEM_ID, 50));

		/** Lifetime goods bought through billing **/

		public static VirtualGood REMOVE_ADS = new LifetimeVG("Remove Ads", "No more ads",
			"remove_ads", new PurchaseWithMarket("remove_ads", 1.99));
		// Characters 4-6 (CharacterSelector, LockButtonLogic, BBBSingleton); owned at balance 1.
		public static VirtualGood THUNDERSTORM = new LifetimeVG("Thunderstorm", "Unlocks the thunderstorm character",
			"bbb_thunderstorm", new PurchaseWithMarket("bbb_thunderstorm", 1.99));
		public static VirtualGood QUAKE = new LifetimeVG("Quake", "Unlocks the quake character",
			"bbb_quake", new PurchaseWithMarket("bbb_quake", 1.99));
		public static VirtualGood CYCLONE = new LifetimeVG("Cyclone", "Unlocks the cyclone character",
			"bbb_cyclone", new PurchaseWithMarket("bbb_cyclone", 1.99));
		public static VirtualGood GOLD = new LifetimeVG("Gold", "The gold upgrade",
			"bbb_gold", new PurchaseWithMarket("bbb_gold", 4.99));
	}
}

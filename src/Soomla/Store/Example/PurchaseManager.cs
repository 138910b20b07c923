/*
 * A thin layer over Soomla's StoreInventory. Button choices map to fixed store item IDs for
 * currency packs and permanent upgrades, and boosters use their enum names as IDs. Other helpers
 * give, take or log items. Awake publishes the instance as purchaseManagerRef, which
 * PurchaseButton reads in Start. Start subscribes to currency balance changes so the affordability
 * cache can be refreshed.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.Example
{
	
	/// <summary>
	/// This is a small example of how you can work with Soomla unity3d store.
	/// </summary>
	public class PurchaseManager : MonoBehaviour
	{

		public static PurchaseManager purchaseManagerRef;

		/// <summary>
		/// Maps store item IDs to their last CanAfford result. The balance handler updates only
		/// keys that are already present.
		/// </summary>
		Dictionary<string, bool> itemsAffordability;

		public enum CurrenciesSet
		{
			Koko100 = 0,
			Koko325 = 1,
			Koko550 = 2,
			Koko700 = 3,
			Koko1500 = 4,
		}

        public enum PermanentUpgradeSet
        {
            BBB_TS = 0,
            BBB_QK = 1,
            BBB_CY = 2,
            BBB_GOLD = 3,
        }

		/// <summary>
		/// Member names double as store item IDs through ToString, so renaming one changes which
		/// item is bought or used.
		/// </summary>
		public enum Boosters
		{
			FullEnergy = 0, 
			AddTime = 1, 
			ExtraBall = 2, 
			SlowTime = 3
		}
		
		public enum Upgrades
		{
			Strength, 
            Speed
		};
		/// <summary>
		/// Ordered like Upgrades, so an enum's int value indexes its name here, as GetUpgradeName
		/// does.
		/// </summary>
		static string[] upgradeNames = new string[]{"Strength", "Speed"};
		
		static string[] currencies = new string[]{"currency_koko", "currency_testMoney"};
		
		public void PurchaseVirtualCurrency(CurrenciesSet set)
		{
			switch(set)
			{
				case CurrenciesSet.Koko100:
					StoreInventory.BuyItem("100_kokopack");
					break;
				case CurrenciesSet.Koko325:
					StoreInventory.BuyItem("325_kokopack"); 
					break;
				case CurrenciesSet.Koko550:
					StoreInventory.BuyItem("550_kokopack");
					break;
				case CurrenciesSet.Koko700:
					StoreInventory.BuyItem("700_kokopack");
					break;
				case CurrenciesSet.Koko1500:
					StoreInventory.BuyItem("1500_kokopack");
					break;
			}
		}

        public void PurchasePermanentUpgrade(PermanentUpgradeSet set)
        {
            switch (set)
            {
                case PermanentUpgradeSet.BBB_TS:
                    StoreInventory.BuyItem("bbb_thunderstorm");
                    break;
                case PermanentUpgradeSet.BBB_QK:         
                    StoreInventory.BuyItem("bbb_quake");
                    break;
                case PermanentUpgradeSet.BBB_CY:
                    StoreInventory.BuyItem("bbb_cyclone");
                    break;
                case PermanentUpgradeSet.BBB_GOLD:
                    StoreInventory.BuyItem("bbb_gold");
                    break;
            }
        }

        /// <summary>
        /// Takes one of each permanent upgrade. A balance of 1 drops to 0, so PurchaseButton stops
        /// showing that upgrade as bought.
        /// </summary>
        public void RemoveAllPurchase()
        {
            StoreInventory.TakeItem("bbb_thunderstorm",1);
            StoreInventory.TakeItem("bbb_quake", 1);
            StoreInventory.TakeItem("bbb_cyclone", 1);
            StoreInventory.TakeItem("bbb_gold", 1);
        }

		/// <summary>
		/// Returns false without buying when CanAfford fails. Otherwise it makes the buy call and
		/// returns true.
		/// </summary>
		public bool PurchaseBooster(Boosters boost)
		{
			if(StoreInventory.CanAfford(boost.ToString()))
			{
				StoreInventory.BuyItem(boost.ToString());
				return true;
			}else {
				Debug.Log("INSUFFICIENT FUNDS");
				return false;
			}
		}

		public void UseBooster(Boosters boost)
		{
			// Takes one only when the balance is positive.
			if(StoreInventory.GetItemBalance( boost.ToString()) > 0)
			{
				StoreInventory.TakeItem(boost.ToString(), 1);
			} else {
				Debug.Log("OUT OF BOOSTER "+ boost );
			}
		}


		
		public void PurchaseUpgrade(Upgrades upgrade)
		{
        }

		#region UNITY_METHODS

		void Awake(){
			purchaseManagerRef = this;
		}

		// Use this for initialization
		void Start () {
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		}
		
		#endregion



		#region CURRENCY_BALANCE_CHANGED

		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
			if(itemsAffordability != null) {
				// iterate through and update all items
				List<string> keys = new List<string> (itemsAffordability.Keys);
				foreach(string key in keys) {
					itemsAffordability[key] = StoreInventory.CanAfford(key);
				}
			}
		}

		#endregion

		#region PURCHASE



		private void PurchaseVirtualCurrency1(){
			PurchaseVirtualCurrency(CurrenciesSet.Koko100);
			Debug.Log("SOOMLA/UNITY Wants to buy: " + StoreInfo.CurrencyPacks[0].Name);
		}

		private void PurchaseVirtualCurrency2(){
			StoreInventory.BuyItem(StoreInfo.CurrencyPacks[1].ItemId);
			Debug.Log("SOOMLA/UNITY Wants to buy: " + StoreInfo.CurrencyPacks[1].Name);
		}

		public void BuyUpgrade1(){
			PurchaseUpgrade(Upgrades.Strength);
		}

		public void RemoveUpgrade1(){
			StoreInventory.RemoveGoodUpgrades(Upgrades.Strength.ToString());
		}

		public void BuyUpgrade2(){
		}

        public void RemoveUpgrade2()
        {
            StoreInventory.RemoveGoodUpgrades(upgradeNames[1]);
        }


		public void RemoveAds()
		{
			// Goods are addressed by position, so this depends on the order of the store's goods
			// list.
			if(StoreInfo.Goods[6].CanAfford())
			{
				StoreInventory.BuyItem(StoreInfo.Goods[6].ItemId);
			}else {
				Debug.Log("INSUFFICIENT FUNDS");
			}
		}

		public void CheckUpgradeList(){
			int count = 0;
            count = 10;
            // Logs the item ID and balance of the first ten goods, so the list must hold at least
            // ten.
            for(int a = 0; a < count; a++)
            {
                Debug.Log("ITEM "+(a+1)+" "+ StoreInfo.Goods[a].ItemId);
                Debug.Log("ITEM " + (a + 1) + " " + StoreInventory.GetItemBalance(StoreInfo.Goods[a].ItemId));
            }
		}

		
		public void AddMuffins() {
			StoreInventory.GiveItem(StoreInfo.Currencies[0].ItemId, 500);
		}
		
		public void AddTestMoney() {
			StoreInventory.GiveItem(StoreInfo.Currencies[1].ItemId, 500);
		}
		
		void MinusMuffins1()
		{
            PurchaseBooster(Boosters.SlowTime);
		}

		void MinusMuffins2()
        {
            if (StoreInfo.Goods[1].CanAfford())
            {
                StoreInventory.BuyItem(StoreInfo.Goods[1].ItemId);
            }
            else
            {
                Debug.Log("INSUFFICIENT FUNDS");
            }
        }


        public void CheckMuffins(){
		}

		public void ResetMuffins(){
			// Takes the whole balance, so 1250 becomes 0. The ResetCurrency button leads here.
			int itemBalance = StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId);
			StoreInventory.TakeItem(StoreInfo.Currencies[0].ItemId, itemBalance);
		}

        void UseBooster1()
        {
            UseBooster(Boosters.FullEnergy);
        }



		#endregion

		public string GetUpgradeName(int index) {
			return upgradeNames[index];
		}

        public void RestorePurchases()
        {
            // Restore reloads the inventory from the store rather than granting items here.
            SoomlaStore.RefreshInventory();
        }

		
	}
}

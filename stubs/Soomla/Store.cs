// Stand-in for the Soomla Store add-on (not the real library): store set-up, inventory, store
// events and a billing stand-in that never gets paid. Items priced in a virtual currency are
// bought from PlayerPrefs balances; market items are never given by a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		/// <summary>True between StartIabServiceInBg and StopIabServiceInBg.</summary>
		public static bool IabServiceStarted { get; private set; }

		static SoomlaStore()
		{
			EngineHost.OnReset += () => IabServiceStarted = false;
		}

		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.SetAssets(assets);
			Debug.Log("Store initialized (assets version " + assets.GetVersion() + ")");
		}

		public static void StartIabServiceInBg()
		{
			IabServiceStarted = true;
			Debug.Log("Billing: service started");
		}

		public static void StopIabServiceInBg()
		{
			IabServiceStarted = false;
			Debug.Log("Billing: service stopped");
		}

		/// <summary>Restore: the billing stand-in has no purchases to report.</summary>
		public static void RefreshInventory()
		{
			Debug.Log("Billing: restore found no purchases");
		}

		/// <summary>The billing stand-in: every purchase ends unpaid.</summary>
		internal static bool BillingPurchase(string productId)
		{
			Debug.Log("Billing: purchase of " + productId + " not paid");
			return false;
		}
	}

	public static class StoreInfo
	{
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		public static List<VirtualGood> Goods = new List<VirtualGood>();

		static StoreInfo()
		{
			EngineHost.OnReset += () => SetAssets(null);
		}

		internal static void SetAssets(IStoreAssets assets)
		{
			Currencies = new List<VirtualCurrency>(assets != null ? assets.GetCurrencies() : new VirtualCurrency[0]);
			CurrencyPacks = new List<VirtualCurrencyPack>(assets != null ? assets.GetCurrencyPacks() : new VirtualCurrencyPack[0]);
			Goods = new List<VirtualGood>(assets != null ? assets.GetGoods() : new VirtualGood[0]);
		}

		internal static VirtualItem GetItem(string itemId)
		{
			foreach (VirtualItem item in Currencies)
				if (item.ItemId == itemId) return item;
			foreach (VirtualItem item in CurrencyPacks)
				if (item.ItemId == itemId) return item;
			foreach (VirtualItem item in Goods)
				if (item.ItemId == itemId) return item;
			throw new KeyNotFoundException("No store item with id " + itemId);
		}
	}

	public static class StoreInventory
	{
		public static int GetItemBalance(string itemId)
		{
			return StoreInfo.GetItem(itemId).GetBalance();
		}

		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItem(itemId).Give(amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItem(itemId).Take(amount);
		}

		/// <summary>Throws InsufficientFundsException when a virtual price can't be paid.</summary>
		public static void BuyItem(string itemId)
		{
			StoreInfo.GetItem(itemId).Buy();
		}

		public static bool CanAfford(string itemId)
		{
			return StoreInfo.GetItem(itemId).CanAfford();
		}

		/// <summary>The assets define no upgrade levels, so there is never one to remove.</summary>
		public static void RemoveGoodUpgrades(string goodItemId)
		{
			VirtualItem good = StoreInfo.GetItem(goodItemId);
			Debug.Log("Store: " + good.ItemId + " has no upgrades to remove");
		}
	}

	public static class StoreEvents
	{
		/// <summary>(currency, new balance, amount added; negative when taken).</summary>
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;

		static StoreEvents()
		{
			EngineHost.OnReset += () => OnCurrencyBalanceChanged = null;
		}

		internal static void RaiseCurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded)
		{
			Action<VirtualCurrency, int, int> handlers = OnCurrencyBalanceChanged;
			if (handlers != null)
				handlers(currency, balance, amountAdded);
		}
	}
}

// Stand-in for the Soomla Store add-on's item model (not the real library): virtual items,
// purchase types and the assets interface, as the game's store assets and callers use them.
// Balances live in PlayerPrefs under "soomla_balance_" + itemId.
using System;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>The store's content, handed to SoomlaStore.Initialize.</summary>
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("Not enough funds to buy " + itemId) { }
	}

	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;
		/// <summary>How the item is paid for; null for currencies, which are not bought.</summary>
		public PurchaseType PurchaseType;

		protected VirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}

		public virtual int GetBalance()
		{
			return PlayerPrefs.GetInt("soomla_balance_" + ItemId, 0);
		}

		public virtual int Give(int amount)
		{
			return SetBalance(GetBalance() + amount);
		}

		public virtual int Take(int amount)
		{
			return SetBalance(Math.Max(0, GetBalance() - amount));
		}

		/// <summary>Stores the new balance and returns it.</summary>
		protected virtual int SetBalance(int balance)
		{
			PlayerPrefs.SetInt("soomla_balance_" + ItemId, balance);
			return balance;
		}

		public bool CanAfford()
		{
			return PurchaseType != null && PurchaseType.CanAfford();
		}

		public void Buy()
		{
			if (PurchaseType == null)
				throw new InvalidOperationException(ItemId + " cannot be bought");
			PurchaseType.Buy(this);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId, null) { }

		protected override int SetBalance(int balance)
		{
			int old = GetBalance();
			base.SetBalance(balance);
			if (balance != old)
				StoreEvents.RaiseCurrencyBalanceChanged(this, balance, balance - old);
			return balance;
		}
	}

	/// <summary>A pack of currency: giving n packs gives n * CurrencyAmount of the currency.</summary>
	public class VirtualCurrencyPack : VirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
			string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		public override int GetBalance()
		{
			return 0;
		}

		public override int Give(int amount)
		{
			StoreInfo.GetItem(CurrencyItemId).Give(amount * CurrencyAmount);
			return 0;
		}

		public override int Take(int amount)
		{
			StoreInfo.GetItem(CurrencyItemId).Take(amount * CurrencyAmount);
			return 0;
		}
	}

	public abstract class VirtualGood : VirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>A good that is used up: any balance.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>A good owned for good: balance 0 or 1.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }

		protected override int SetBalance(int balance)
		{
			return base.SetBalance(Math.Min(balance, 1));
		}
	}

	public abstract class PurchaseType
	{
		public abstract bool CanAfford();
		public abstract void Buy(VirtualItem item);
	}

	/// <summary>Paid with an amount of another virtual item (a currency).</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override bool CanAfford()
		{
			return StoreInfo.GetItem(TargetItemId).GetBalance() >= Amount;
		}

		public override void Buy(VirtualItem item)
		{
			if (!CanAfford())
				throw new InsufficientFundsException(item.ItemId);
			StoreInfo.GetItem(TargetItemId).Take(Amount);
			item.Give(1);
		}
	}

	/// <summary>Paid through the platform's billing (the billing stand-in in SoomlaStore).</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}

		/// <summary>The money is asked for by the billing service, so the store never refuses.</summary>
		public override bool CanAfford()
		{
			return true;
		}

		public override void Buy(VirtualItem item)
		{
			if (SoomlaStore.BillingPurchase(ProductId))
				item.Give(1);
		}
	}
}

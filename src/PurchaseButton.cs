/*
 * Shop button. A click plays the button sound and a 0.3-second scale bounce, then hands its
 * purchaseType to the shared PurchaseManager: a currency pack, a permanent upgrade, restore, reset
 * or removal. Upgrade buttons check their store balance when enabled and again after buying, and
 * switch to a disabled "Bought!" state once owned.
 */
using System.Collections;
using Soomla.Store;
using UnityEngine;
using Soomla.Store.Example;
using BBBManager;
using BBB.Audio;

public class PurchaseButton : MonoBehaviour
{
	
	public PurchaseManager purchaseMan;

	public enum purchaseType
	{
		CurrencyPack1 = 1,
		CurrencyPack2 = 2,
		CurrencyPack3 = 3,
		CurrencyPack4 = 4,
		CurrencyPack5 = 5,
		RestorePurchase = 6,
		ResetCurrency = 7,
		BBBThunderstorm = 8,
		BBBQuake = 9,
		BBBCyclone = 10,
		GoldUser = 11,
		RentBBB = 12,
        RemovePurhcase = 13,
	}

	public purchaseType typeOfPurchase;
	public UILabel changeLabel;
	Vector3 tempScale;
	bool isAnimate;
	int animateStep;

	// Use this for initialization
	void Start ()
	{
		// This is read in Start because PurchaseManager assigns the static reference in its Awake.
		purchaseMan = PurchaseManager.purchaseManagerRef;
	}

	void OnEnable()
	{
		// Only the three upgrade buttons can show an owned state, so only they query the store
		// here, and each re-enable refreshes the label.
		if(typeOfPurchase==purchaseType.BBBCyclone || 
           typeOfPurchase==purchaseType.BBBQuake || 
           typeOfPurchase==purchaseType.BBBThunderstorm)
		{
			checkPurchaseStatus();
		}
	}

	void OnClick()
	{
		// isAnimate blocks further clicks until the bounce ends, so one press leads to one
		// purchase. tempScale keeps the resting size to return to.
		if(!isAnimate)
		{
			tempScale = transform.localScale;
			isAnimate = true;
			// The coroutine is started by name, so this string must match the method name.
			StartCoroutine("delayedLoading");
		}
	}

	void checkPurchaseStatus()
	{

		switch(typeOfPurchase)
		{
			case purchaseType.BBBThunderstorm:
				// A balance of exactly 1 counts as owned. Disabling the collider stops the button
				// from receiving clicks.
				if(StoreInventory.GetItemBalance("bbb_thunderstorm") == 1)
				{
					changeLabel.text = "Bought!";
					GetComponent<Collider>().enabled = false;
				}
				break;
			case purchaseType.BBBQuake:
				if(StoreInventory.GetItemBalance("bbb_quake") == 1)
				{
					changeLabel.text = "Bought!";
					GetComponent<Collider>().enabled = false;
				}
				break;
			case purchaseType.BBBCyclone:
				if(StoreInventory.GetItemBalance("bbb_cyclone") == 1)
				{
					changeLabel.text = "Bought!";
					GetComponent<Collider>().enabled = false;
				}
				break;
			case purchaseType.GoldUser:
				purchaseMan.PurchasePermanentUpgrade(PurchaseManager.PermanentUpgradeSet.BBB_GOLD);
				break;
		}
	}

	IEnumerator delayedLoading()
	{
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
		// Grows to 1.2 times the resting scale and back, 0.15 s each way, so a scale of 1 goes to
		// 1.2 and back to 1. ignoretimescale and WaitForRealTime keep this running when
		// Time.timeScale is 0.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", tempScale*1.2f, "time",0.15f, "ignoretimescale",true));
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.15f));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", tempScale, "time",0.15f,  "ignoretimescale",true));
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.15f));
		isAnimate = false;
		Time.timeScale = 1F;

		switch (typeOfPurchase)
		{
			case purchaseType.CurrencyPack1:
				purchaseMan.PurchaseVirtualCurrency(PurchaseManager.CurrenciesSet.Koko100);
				break;
			case purchaseType.CurrencyPack2:
				purchaseMan.PurchaseVirtualCurrency(PurchaseManager.CurrenciesSet.Koko325);
				break;
			case purchaseType.CurrencyPack3:
				purchaseMan.PurchaseVirtualCurrency(PurchaseManager.CurrenciesSet.Koko550);
				break;
			case purchaseType.CurrencyPack4:
				purchaseMan.PurchaseVirtualCurrency(PurchaseManager.CurrenciesSet.Koko700);
				break;
			case purchaseType.CurrencyPack5:
				purchaseMan.PurchaseVirtualCurrency(PurchaseManager.CurrenciesSet.Koko1500);
				break;
            case purchaseType.RestorePurchase:
                purchaseMan.RestorePurchases();
                break;
            case purchaseType.ResetCurrency:
				purchaseMan.ResetMuffins();
				break;
			case purchaseType.BBBThunderstorm:
				purchaseMan.PurchasePermanentUpgrade(PurchaseManager.PermanentUpgradeSet.BBB_TS);
				// Re-reads the balance right after the buy call so the button can switch to
				// "Bought!".
				checkPurchaseStatus();
				break;
			case purchaseType.BBBQuake:
				purchaseMan.PurchasePermanentUpgrade(PurchaseManager.PermanentUpgradeSet.BBB_QK);
				checkPurchaseStatus();
				break;
			case purchaseType.BBBCyclone:
				purchaseMan.PurchasePermanentUpgrade(PurchaseManager.PermanentUpgradeSet.BBB_CY);
				checkPurchaseStatus();
				break;
			case purchaseType.GoldUser:
				purchaseMan.PurchasePermanentUpgrade(PurchaseManager.PermanentUpgradeSet.BBB_GOLD);
				break;
            case purchaseType.RemovePurhcase:
                purchaseMan.RemoveAllPurchase();
                break;
            default:
				break;

		}
	}
}

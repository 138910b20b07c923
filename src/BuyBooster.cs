/*
 * Lets the player select or deselect a booster priced in the store's first currency. Clicks only
 * change the balance shown in cocoaLabel. The currency is taken from the store inventory only when
 * enableBooster runs while the booster is selected, and that call also sets the matching flag on
 * GameManager.ZobjectMan.
 */
using UnityEngine;
using Soomla.Profile;
using Soomla.Store;
using NorroTix;

public class BuyBooster : MonoBehaviour {

	public int cocoaPrice;
	public UILabel priceLabel;
	public boosterType typeOfBooster;
	public AudioClip errorSound;
	public UILabel cocoaLabel;
	public int cocoaCount;
	public GameObject enablePurchaseTick;

	public bool isUsed;
	public enum boosterType
	{
		extraLife, 
		fullPower, 
		extraTime, 
		doubleBounce

	}

	// Use this for initialization
	void Start () {
		// Seeds the displayed balance from the store's first currency.
		cocoaCount = StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId);
		cocoaLabel.text = cocoaCount.ToString();
		priceLabel.text = cocoaPrice.ToString();
	}
	void OnClick () {
		// The balance is re-read from the label text, so the shown value, not the store, decides
		// whether the player can afford it.
		cocoaCount = int.Parse(cocoaLabel.text);
		if(isUsed == true){
			updateLabel(cocoaPrice); // +
			enablePurchaseTick.SetActive(false);
			isUsed = false;
		}else{
			// For example, with label 10 and price 3, selecting shows 7 and clicking again
			// restores 10.
			if(cocoaCount < cocoaPrice){
				GameManager.AudioPlay(errorSound);
			}else{
				updateLabel(-cocoaPrice); // -
				enablePurchaseTick.SetActive(true);
				isUsed =true;
			}
			if(cocoaLabel != null){
				tweenCounter();
			}
		}

	}
	public void tweenCounter(){
		cocoaLabel.parent.GetComponent<TweenPosition>().ResetToBeginning();
		cocoaLabel.parent.GetComponent<TweenPosition>().PlayForward();
		cocoaLabel.parent.GetComponent<TweenScale>().ResetToBeginning();
		cocoaLabel.parent.GetComponent<TweenScale>().PlayForward();
		cocoaLabel.GetComponent<TweenColor>().ResetToBeginning();
		cocoaLabel.GetComponent<TweenColor>().PlayForward();
	}

	public void updateLabel(int difference){
		cocoaCount += difference;
		cocoaLabel.text = cocoaCount.ToString();
	}

	public void enableBooster(){
		if(isUsed == true){
			switch(typeOfBooster){
			case boosterType.extraLife:
				GameManager.ZobjectMan.extraLife = true;
				break;
			case boosterType.extraTime:
				break;
			case boosterType.fullPower:
				GameManager.ZobjectMan.maxPower = true;
				break;
			case boosterType.doubleBounce:
				GameManager.ZobjectMan.doubleBounce = true;
				break;
			}
			// The real debit happens here, once per call while isUsed is true.
			StoreInventory.TakeItem(StoreInfo.Currencies[0].ItemId, cocoaPrice);
		}
	}
}

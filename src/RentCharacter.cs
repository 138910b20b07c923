/*
 * Rents a character for in-game currency when the panel is clicked. When the panel is shown, it
 * displays the price and the current balance of the first store currency.
 */
using UnityEngine;

public class RentCharacter : MonoBehaviour {
	public int rentPrice;
	public int rentCount;
	private int cocoaCount;
	public UILabel cocoaLabel;
	public UILabel rentPriceLabel;
	public MenuManager menuMan;

	void OnEnable () {
		rentPriceLabel.text = rentPrice.ToString();
	// The balance is read each time the panel is shown; clicks check this copy.
	cocoaCount = Soomla.Store.StoreInventory.GetItemBalance(Soomla.Store.StoreInfo.Currencies [0].ItemId);
		cocoaLabel.text = cocoaCount.ToString();
	}

	void OnClick(){
		// The balance must be strictly greater than the price. With a price of 100, a balance of
		// 100 does nothing, while a balance of 101 leaves 1.
		if(cocoaCount>rentPrice){
			cocoaCount-= rentPrice;
			cocoaLabel.text = cocoaCount.ToString();
			// This adds the rent amount to the shared counter, takes the currency from the store,
			// refreshes the character selector and then switches to menu 0.
			BBBSingleton.rentCounter+=rentCount;
			Soomla.Store.StoreInventory.TakeItem(Soomla.Store.StoreInfo.Currencies [0].ItemId,rentPrice);
			menuMan.GetComponent<CharacterSelector>().characterPurchaseChecker();
			menuMan.changeMenu(0);
		}
	}
}

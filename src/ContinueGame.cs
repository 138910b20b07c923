/*
 * Continue button, either free (continueType 0) or paid in cocoa (any other type). The free one is
 * hidden once retryCount passes 1. The paid one charges a cost that doubles per retry and opens
 * the shop when the balance is short. While enabled, the paid one resumes the game on any currency
 * gain.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour {
	public int continueType;
	
	public UILabel adsText;
	
	public GameObject enableThis;

    public CocoaCounter counter;

    int purchaseCost;
	
	void OnEnable(){
		if (continueType == 0){
			if (BBBSingleton.retryCount > 1){
				adsText.text = "No more free continue";
				gameObject.SetActive(false);
			}
		}
        else
        {
            // Cost is 2^(retryCount - 1) × 100: retry 1 costs 100, 2 costs 200, 3 costs 400.
            purchaseCost = (int)Mathf.Pow(2, BBBSingleton.retryCount - 1) * 100;
            adsText.text = "Use " + purchaseCost + " Cocoa." ;
            // Subscribed only while the paid button is enabled, so currency bought in the shop
            // resumes the game.
            Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        }
	}

    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
    }

    public void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        if (amountAdded > 0)
        {
            GameManager.ZsceneMan.continueGame();
        }
    }
	
	void OnClick(){
        if (continueType == 0)
        {
            adsText.text = "No more free continue";
            gameObject.SetActive(false);
            GameManager.ZsceneMan.continueGame();
        }
        else
        {
            // Strictly greater: a balance equal to the cost, such as 100 against 100, opens the
            // shop.
            if (Soomla.Store.StoreInventory.GetItemBalance(Soomla.Store.StoreInfo.Currencies[0].ItemId) > purchaseCost)
            {
                Soomla.Store.StoreInventory.TakeItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, purchaseCost);
                adsText.text = "Use " + purchaseCost + " Cocoa."; 
                GameManager.ZsceneMan.continueGame();
            }
            else
            {
                GameManager.ZguiMan.toggleGameShopScreen(true);
            }
        }
	}
}

/*
 * Shows the balance of the first Soomla currency in a label. It refreshes on Start, on level load
 * and on every balance change while enabled. When menuMan is set, a positive change also switches
 * to menu 1.
 */
using UnityEngine;

public class CocoaCounter : MonoBehaviour
{
    public UILabel cocoaText;
    public MenuManager menuMan;

    void OnEnable()
    {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    }
    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
    }

    void OnLevelWasLoaded()
    {
        updateCocoaLabel();
    }

    void Start()
    {
        // Falls back to a UILabel on the same object when none was assigned.
        if (GetComponent<UILabel>() != null && cocoaText == null)
        {
            cocoaText = GetComponent<UILabel>();
        }
        updateCocoaLabel();
    }

    public void updateCocoaLabel()
    {
        cocoaText.text = "" + Soomla.Store.StoreInventory.GetItemBalance(Soomla.Store.StoreInfo.Currencies[0].ItemId);
    }

    public void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        updateCocoaLabel();
        if (menuMan != null && amountAdded > 0)
        {
            menuMan.changeMenu(1);
        }
    }
}

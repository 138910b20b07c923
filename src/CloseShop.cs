/*
 * A click hides the in-game shop screen through GameManager.ZguiMan.
 */
using UnityEngine;

public class CloseShop : MonoBehaviour {

    void OnClick()
    {
        GameManager.ZguiMan.toggleGameShopScreen(false);
    }
}

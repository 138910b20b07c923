/*
 * Keeps exactly one GameObject from menuList active, with the selected index held in menuState.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public int menuState; // active state menu
	public GameObject[] menuList; // menuList

	void Start()
    {
        changeMenu(0);
	}

	void Update ()
    {

	}
	
	/// <summary>
	/// Acts as a toggle. With menuState 2, changeMenu(2) returns to menu 0, and changeMenu(3) opens
	/// menu 3. Start's call therefore always shows menu 0, so menuList must have an entry at index
	/// 0.
	/// </summary>
	public void changeMenu(int menuNumber)
    {
        closeAllMenu();
        if (menuNumber != menuState)
        {
            menuState = menuNumber; // 1, 2, 3, 4

        }
        else
        {

            menuState = 0; // 0

        }


        if (menuList[menuState] != null)
        { // 1, 2, 3, 4

            menuList[menuState].SetActive(true);

        }
	}

	void closeAllMenu()
    {
        for (int a = 0; a < menuList.Length; a++)
        {
            if (menuList[a] != null)
            {
                menuList[a].SetActive(false);
            }
        }
	}
	
	
	
	

}

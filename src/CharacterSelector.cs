/*
 * Character selection screen. characterNumber counts from 1 and is browsed with switchLeft and
 * switchRight, which wrap around characterList. changeImageDescription shows the matching sprite,
 * descriptions and 3D model. characterPurchaseChecker commits the browsed number to BBBSingleton
 * when it is a base character, owned in Soomla, or rentCounter is above 0. Otherwise it falls back
 * from 4 to 1, 5 to 2 and 6 to 3. Start runs the check once with isInit false to sync the screen
 * to the saved choice.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour {
	
	public UISprite characterButton;
	public UISprite characterImage;
	
	public string[] characterList;
	
	[TextAreaAttribute (3, 10)]
	public string[] skillDesc;
	
	[TextAreaAttribute (3, 10)]
	public string[] powerDesc;
	
	public UILabel skillDescLabel;
	public UILabel powerDescLabel;
	
	int characterNumber;
	
	public GameObject[] Model3D;
	
	private bool isInit;
	
	// Use this for initialization
	void Start () {
		characterNumber = BBBSingleton.chosenChar;
		
		characterPurchaseChecker();
		
		// Set after the first check, so only the check in Start skips menu 1 and resyncs the
		// display.
		isInit = true;
		
	}
	
	public void changeImageDescription(){
		
		if(characterImage != null){
			// characterList, skillDesc and powerDesc are all indexed with characterNumber - 1 and
			// need matching lengths.
			characterImage.spriteName = characterList[characterNumber - 1];
			characterButton.spriteName = characterList[characterNumber - 1];
		}
		
		skillDescLabel.text = skillDesc[characterNumber - 1];
		powerDescLabel.text = powerDesc[characterNumber - 1];
		
		// Model3D is optional and uses the same index counting from 0.
		if (Model3D.Length > 0){
			enableSpecificModel(characterNumber - 1);
		}
	}
	
	public void switchRight(){
		characterNumber++;
		
		// With six entries, 6 goes to 7 and wraps to 1.
		if (characterNumber > characterList.Length)
			characterNumber = 1;
		
		changeImageDescription();
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
	}
	
	public void switchLeft(){
		characterNumber--;
		
		// 1 goes to 0 and wraps to the last entry.
		if (characterNumber < 1)
			characterNumber = characterList.Length;
		
		changeImageDescription();
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
	} 
	
	public void enableSpecificModel(int modelNumber){
		for (int i = 0; i < Model3D.Length; i++){
			if (i == modelNumber){
				Model3D[i].SetActive(true);
			}
			else{
				Model3D[i].SetActive(false);
			}
		}
	}
	
	public void characterPurchaseChecker(){
		switch (characterNumber){
			case 4:
				if (Soomla.Store.StoreInventory.GetItemBalance("bbb_thunderstorm") == 1 || BBBSingleton.rentCounter > 0){
					Debug.Log ("Bought or renting 4");
					BBBSingleton.changeChosenChar(characterNumber);
					GetComponent<MenuManager>().changeMenu(0);
				}
				else{
					Debug.Log ("Havent bought this character 1");
					BBBSingleton.changeChosenChar(1);
					// During Start a failed check only falls back, without opening menu 1; the
					// success paths open menu 0 even during Start.
					if (isInit) GetComponent<MenuManager>().changeMenu(1);
				}
				break;
			case 5:
				if (Soomla.Store.StoreInventory.GetItemBalance("bbb_quake") == 1 || BBBSingleton.rentCounter > 0){
					Debug.Log ("Bought or renting 5");
					BBBSingleton.changeChosenChar(characterNumber);
					GetComponent<MenuManager>().changeMenu(0);
				}
				else{
					Debug.Log ("Havent bought this character 2");
					BBBSingleton.changeChosenChar(2);
					if (isInit) GetComponent<MenuManager>().changeMenu(1);
				}
				break;
			case 6:
				if (Soomla.Store.StoreInventory.GetItemBalance("bbb_cyclone") == 1 || BBBSingleton.rentCounter > 0){
					Debug.Log ("Bought or renting 6");
					BBBSingleton.changeChosenChar(characterNumber);
					GetComponent<MenuManager>().changeMenu(0);
				}
				else{
					Debug.Log ("Havent bought this character 3");
					BBBSingleton.changeChosenChar(3);
					if (isInit) GetComponent<MenuManager>().changeMenu(1);
				}
				break;
			default:
				BBBSingleton.changeChosenChar(characterNumber);
				GetComponent<MenuManager>().changeMenu(0);
				break;
		}
		
		// The button shows the committed character, which differs from the browsed one after a
		// fallback.
		characterButton.spriteName = characterList[BBBSingleton.chosenChar - 1];
		
		// Only on the first run does the browsed number follow the committed one. Afterwards the
		// screen stays on the browsed character.
		if (!isInit){
			characterNumber = BBBSingleton.chosenChar;
			changeImageDescription();
		}
	}
}

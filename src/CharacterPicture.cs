/*
 * At Start, sets every sprite in spriteObject to the name for chosenChar. charSpriteName is
 * indexed with chosenChar - 1, so it needs one entry per character number.
 */
using UnityEngine;

public class CharacterPicture : MonoBehaviour {
	
	public string[] charSpriteName;
	public UISprite[] spriteObject;
	
	private int pictureNumber;
	// Use this for initialization
	void Start () {
		changePicture();
	}
	
	private void changePicture(){
		pictureNumber = BBBSingleton.chosenChar;
		
		for (int i = 0; i < spriteObject.Length; i++){
			spriteObject[i].spriteName = charSpriteName[pictureNumber - 1];
		}
	}
}

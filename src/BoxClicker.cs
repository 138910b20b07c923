/*
 * A click selects character modelNumber (counting from 1) and shows its model, which switchModel
 * takes counting from 0.
 */
using UnityEngine;

public class BoxClicker : MonoBehaviour {
	public int modelNumber;
	public ModelViewer modelViewer;
	
	void OnClick(){
		BBBSingleton.changeChosenChar(modelNumber);
		modelViewer.switchModel(modelNumber - 1);
	}
}

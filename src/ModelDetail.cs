using UnityEngine;

public class ModelDetail : MonoBehaviour {
	public Camera mainCam;
	public MenuManager menuMan; // to detect menu visibility

	public GameObject modelStats;
	public int idNumber; // to recognize the model ID

	private bool clickAble = true; //one time click option;

	public Animator viewerAnim;

	// Use this for initialization
	void Start () {
		// The stats panel starts hidden, and only toggleStat shows it.
		modelStats.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) & clickAble)
        {
        }
	}

	public void toggleStat()
    {
		//check if model selection is active 
		//   (to ensure that the detail button only works when the menu is visible)
        if (menuMan.menuState == 3 && clickAble)
        {
			modelStats.SetActive(true);//show the model details

			// clickAble stays false for 1 second.
			clickAble = false; // to prevent double click

			viewerAnim.SetInteger("ModelNumber", idNumber); // send model number to animation
			viewerAnim.SetTrigger("ModelMove"); 
            // Invoke finds the method by its name string, so renaming revertClick stops it running
            // without any compile error.
            Invoke("revertClick", 1); //set the clickAble to true
		}
	}

	void revertClick()
    {
		clickAble = true; // revert to original state

	}
}

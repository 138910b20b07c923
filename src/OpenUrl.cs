/*
 * On click, opens urlLink with the button sound, unless the link is empty.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour {

	public string urlLink;
	void OnClick()
	{
		
		if(urlLink!= string.Empty){
			Application.OpenURL(urlLink);
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
		}
	}
}

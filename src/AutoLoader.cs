/*
 * Plays three logo splash sequences in order, then tries to load the SplashScreen scene. Start
 * turns every logo graphic black before the coroutine runs, so each one fades in from black. Each
 * logo pair fades up to full color, holds for one second, fades back to black and is deactivated
 * before the next pair is shown. If the scene never becomes loadable, the text shows an error
 * message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AutoLoader : MonoBehaviour {
	public RawImage quameMexLogoBG;
	public RawImage quameMexLogoPicture;
	public RawImage rentarenLogoBG;
	public RawImage rentarenLogoPicture;
	public RawImage torratiaLogoBG;
	public RawImage torratiaLogoPicture;
	private Color difference;
	public Text text;

	void Start () {
		// White minus black leaves 1 in red, green and blue and 0 in alpha, so the fades change
		// only the color and never the transparency.
		difference = Color.white - Color.black;
		quameMexLogoBG.color = Color.black;
		quameMexLogoPicture.color = Color.black;
		rentarenLogoBG.color = Color.black;
		rentarenLogoPicture.color = Color.black;
		torratiaLogoBG.color = Color.black;
		torratiaLogoPicture.color = Color.black;
			StartCoroutine("LoadSplashScreen");

	}

	IEnumerator LoadSplashScreen(){
		yield return new WaitForSeconds(1f);

		quameMexLogoBG.gameObject.SetActive(true);
		quameMexLogoPicture.gameObject.SetActive(true);
		// Each pass adds three times the frame time, so a fade lasts about a third of a second. At
		// 60 fps a step is about 0.05, which takes roughly 20 steps. The loop stops once red
		// reaches 1 and may slightly overshoot it.
		while(quameMexLogoBG.color.r<1){
			quameMexLogoBG.color += difference * Time.deltaTime * 3f;
			quameMexLogoPicture.color += difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		yield return new WaitForSeconds(1f);

		// The fade-out mirrors the fade-in and ends at red 0 or below. Only the background's red
		// value is tested, and the picture is changed in step with it.
		while(quameMexLogoBG.color.r>0){
			quameMexLogoBG.color -= difference * Time.deltaTime * 3f;
			quameMexLogoPicture.color -= difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		quameMexLogoBG.gameObject.SetActive(false);
		quameMexLogoPicture.gameObject.SetActive(false);

		rentarenLogoBG.gameObject.SetActive(true);
		rentarenLogoPicture.gameObject.SetActive(true);
		while(rentarenLogoBG.color.r<1){
			rentarenLogoBG.color += difference * Time.deltaTime * 3f;
			rentarenLogoPicture.color += difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		yield return new WaitForSeconds(1f);
		
		while(rentarenLogoBG.color.r>0){
			rentarenLogoBG.color -= difference * Time.deltaTime * 3f;
			rentarenLogoPicture.color -= difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		rentarenLogoBG.gameObject.SetActive(false);
		rentarenLogoPicture.gameObject.SetActive(false);


		torratiaLogoBG.gameObject.SetActive(true);
		torratiaLogoPicture.gameObject.SetActive(true);
		while(torratiaLogoBG.color.r<1){
			torratiaLogoBG.color += difference * Time.deltaTime * 3f;
			torratiaLogoPicture.color += difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		yield return new WaitForSeconds(1f);
		
		while(torratiaLogoBG.color.r>0){
			torratiaLogoBG.color -= difference * Time.deltaTime * 3f;
			torratiaLogoPicture.color -= difference * Time.deltaTime * 3f;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		torratiaLogoBG.gameObject.SetActive(false);
		torratiaLogoPicture.gameObject.SetActive(false);

		text.text = "Initializing the game";

		// Up to 39 checks, three seconds apart, which is about 117 seconds in all, before the
		// failure text below is set.
		for(int i=1;i<40;i++){
			if(Application.CanStreamedLevelBeLoaded("SplashScreen")){
				Debug.Log("Level can be load");
				Application.LoadLevel("SplashScreen");
			}
			yield return new WaitForSeconds(3);
		}

		text.text = "Unable to initialize the game.\n\nPlease download the game again or contact our customer service.";
	}
}

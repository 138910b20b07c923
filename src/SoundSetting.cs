/*
 * Toggles sound effects when buttonNumber is 1 and music for any other number. It tints the button
 * grey when muted and white otherwise, and sets the matching audio source volume to 0 or 1.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour {

	/// <summary>
	/// A value of 1 means muted, as copied from muteSound and muteMusic.
	/// </summary>
	public int soundMuted;
	public int musicMuted;

	public int buttonNumber;

	void Start () {
		adjustButtonColour();
	}
	
	void OnClick(){
		if(buttonNumber == 1){
			BBBSingleton.changeSound();
		}
		else{
			BBBSingleton.changeMusic();
		}
		adjustButtonColour();
	}

	/// <summary>
	/// Reads both mute flags from BBBSingleton on each call, so the button follows the shared
	/// state. Only buttonNumber 1 or 2 changes anything here. Unmuting music also calls delayedBGM,
	/// and the sound branch plays the button sound on every call, Start included.
	/// </summary>
	void adjustButtonColour(){
		soundMuted = BBBSingleton.muteSound;
		musicMuted = BBBSingleton.muteMusic;

		if(buttonNumber == 1){
			if(soundMuted == 1){
				GetComponent<UISprite>().color = Color.grey;
				BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.volume = 0.0f;
			}
			else{
				GetComponent<UISprite>().color = Color.white;
				BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.volume = 1.0f;
			}

			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
		}

		if(buttonNumber == 2){
			if(musicMuted == 1){
				GetComponent<UISprite>().color = Color.grey;
				BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.volume = 0.0f;
			}
			else{
				GetComponent<UISprite>().color = Color.white;
				BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.volume = 1.0f;
				BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().delayedBGM();
			}
		}
	}
}

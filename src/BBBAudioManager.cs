/*
 * Chooses a background track for each loaded level from its group and name and plays it from
 * BGMList through BGMSource. It also plays one-shot button clicks through Asource and applies the
 * mute flags kept in BBBSingleton. OnLevelWasLoaded sets songNumber. In the "(default)" group it
 * plays at once, but only when the track differs from currentSongNumber. In other groups it waits
 * for SceneManager.onInitialized to call delayedBGM. checkAudioSetting sets both volumes and
 * restarts the track when music is on. delayedBGM is the only place that swaps the clip and
 * records currentSongNumber.
 */
using UnityEngine;

public class BBBAudioManager : MonoBehaviour {
	/// <summary>
	/// Starts at -1 so the first comparison with any songNumber differs and the first track plays.
	/// </summary>
	int currentSongNumber = -1;

	public AudioListener Alistener;
	public AudioSource Asource;
	public AudioSource BGMSource;
	public AudioClip[] BGMList;
	public AudioClip buttonSound;
	
    void OnLevelWasLoaded(int levelNumber)
    {
		string levelName = MadLevelManager.MadLevel.currentLevelName;
		string groupName = MadLevelManager.MadLevel.currentGroupName;
		
        // For example, "Chapter 2" with "Level 45" gives 4, other Chapter 2 levels give 3, and any
        // other group, including "(default)", gives 0.
        switch (groupName)
        {
            case "Chapter 1":
                if (levelName == "Level 15" || levelName == "Level 30")
                    songNumber = 2;
                else
                    songNumber = 1;
                break;
            case "Chapter 2":
                if (levelName == "Level 45" || levelName == "Level 60")
                    songNumber = 4;
                else
                    songNumber = 3;
                break;
            case "Chapter 3":
                if (levelName == "Level 75" || levelName == "Level 90" || levelName == "Level 90" || levelName == "Level 90")
                    songNumber = 6;
                else
                    songNumber = 5;
                break;
            default:
                songNumber = 0;
                break;
        }

        if (groupName == "(default)")
        {
            // Drops any pending subscription from an earlier level so delayedBGM doesn't fire
            // again later.
            SceneManager.onInitialized -= delayedBGM;
			BGMSource.UnPause();
            if (songNumber != currentSongNumber && BGMSource != null && BGMSource.enabled)
            {
                delayedBGM();
            }
        }
        else
        {
            SceneManager.onInitialized -= delayedBGM;
            // Removing before adding keeps a single subscription however many levels load in a
            // row.
            SceneManager.onInitialized += delayedBGM;
        }
		
    }
	
	public void playButtonSound(){
		Asource.PlayOneShot(buttonSound);
	}

    int counter;

    int songNumber;

    public void checkAudioSetting()
    {
        if (BBBSingleton.muteSound == 1)
        {
            Asource.volume = 0;
        }
        else
        {
            Asource.volume = 1;
        }

        if (BBBSingleton.muteMusic == 1)
        {
            BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.volume = 0;
        }
        else
        {
            BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.volume = 1;
            delayedBGM();
        }
    }
	
	public void delayedBGM(){
		if (BGMSource != null && BGMSource.enabled){
			if (BGMSource.isPlaying){
                BGMSource.Stop();
			}

		    // songNumber indexes BGMList directly, so the list needs at least seven clips to cover
		    // index 6.
		    BGMSource.clip = BGMList[songNumber];
		    BGMSource.Play();
            currentSongNumber = songNumber;
		}
	}
}

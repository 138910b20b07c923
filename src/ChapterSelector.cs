/*
 * Fills each star label with acquired and available star counts for its chapter. It also replays
 * the tween of a chosen chapter with a click sound. Both counts come from the level names in the
 * chapter's MadLevel group.
 */
using UnityEngine;

public class ChapterSelector : MonoBehaviour
{
    public TweenPosition[] chapterTween;
    public UILabel[] starLabels;
    // Use this for initialization
    void Start()
    {
        // Label index 0 maps to "Chapter 1", index 1 to "Chapter 2", and so on.
        for (int i = 0; i < starLabels.Length; i++)
            starLabels[i].text = CountAcquiredStars("Chapter " + (i + 1)) + "/" + CountAvailableStars("Chapter " + (i + 1));
    }

    public void startTween(int tweenNumber)
    {
        // Only the selected tween is reset and replayed; the others keep their current state.
        for (int i = 0; i < chapterTween.Length; i++)
        {
            if (i == tweenNumber)
            {
                chapterTween[i].ResetToBeginning();
                chapterTween[i].PlayForward();
                BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
            }
            else
            {
            }
        }
    }

    public static int CountAvailableStars(string groupName)
    {
        string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);
        // Three stars per level, so a group with 15 levels offers 45.
        return levelNames.Length * 3;
    }

    public static int CountAcquiredStars(string groupName)
    {
        string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);

        int cnt = 0;
        for (int i = 0; i < levelNames.Length; i++)
        {
            // Each star flag counts on its own, so a level with star_1 and star_3 adds 2.
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levelNames[i], "star_1")) cnt++;
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levelNames[i], "star_2")) cnt++;
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levelNames[i], "star_3")) cnt++;
        }

        return cnt;
    }
}

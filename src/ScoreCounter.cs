/*
 * Turns stars on cumulatively, so a count of 2 shows star1 and star2. It never turns any off.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

	public UILabel timeLabel;
	public UILabel scoreLabel;
	public UILabel scoringCounter;

	public void displayStar(int starCount)
	{
		if(starCount>=1)
		{
            star1.SetActive(true);
        }
        if(starCount>=2)
        {
            star2.SetActive(true);
        }
        if(starCount==3)
        {
            star3.SetActive(true);
        }
	}

}

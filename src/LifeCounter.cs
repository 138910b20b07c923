/*
 * Shows one icon per remaining life and animates icons in or out as the count changes. Icons at
 * index at or above the count shrink and are hidden one second later. Icons below the count are
 * shown and grown.
 */
using UnityEngine;
using System.Collections;

public class LifeCounter : MonoBehaviour {
	public GameObject[] lifeImage;

	public void setLifeCount(int lifeCount)
    {
        // A life given back within the second keeps its icon.
        StopCoroutine("delayedDisable");
        // Example with three icons all visible and lifeCount 1: icons 1 and 2 play their scale in
        // reverse and are queued for disabling, and icon 0 stays shown.
        for (int a = 0; a < lifeImage.Length; a++)
        {
            if (lifeImage[a].activeInHierarchy)
            {
                if (a >= lifeCount)
                {
                    lifeImage[a].GetComponent<TweenScale>().PlayReverse();
                    // The string overload is used so that StopCoroutine with the same name at the
                    // top can cancel it.
                    StartCoroutine("delayedDisable", lifeImage[a]);
                }
                else
                {
                    lifeImage[a].SetActive(true);
                    lifeImage[a].GetComponent<TweenScale>().PlayForward();
                }
            }
            else
            {
                if (a >= lifeCount)
                {
                    lifeImage[a].SetActive(false);
                }
                else
                {
                    lifeImage[a].SetActive(true);
                    // Hidden icons restart the grow tween from its start pose instead of resuming.
                    lifeImage[a].GetComponent<TweenScale>().ResetToBeginning();
                    lifeImage[a].GetComponent<TweenScale>().PlayForward();
                }
            }
        }
	}
	
	IEnumerator delayedDisable(GameObject obj)
    {
        yield return new WaitForSeconds(1);
        obj.SetActive(false);
	}
}

/*
 * Shows the chosen character model and drives its walk animation and position and rotation tweens.
 * Start fills the component arrays from modelList, and the other methods index those arrays by
 * model number.
 */
using UnityEngine;

public class ModelViewer : MonoBehaviour 
{
	public GameObject[] buttonNumber;
	public GameObject[] modelList;
	public Animator[] animList;
	public TweenPosition[] tweenPost;
	public TweenRotation[] tweenRotate;

	void Start()
    {
		// Resets the time scale so tweens and animators run even if an earlier scene left time
		// paused.
		Time.timeScale = 1;

		// The arrays are filled here, not created, so animList, tweenPost and tweenRotate must be
		// at least as long as modelList.
		for (int a = 0; a < modelList.Length; a++) {
			//set the animator component getter variable
			animList[a] = modelList[a].transform.GetComponent<Animator>();
			tweenPost[a] = modelList[a].transform.GetComponent<TweenPosition>();
			tweenRotate[a]  = modelList[a].transform.GetComponent<TweenRotation>();
		}

		// chosenChar is treated as 1-based: a value of 1 shows model 0. An index outside the list
		// hides every model.
		switchModel(BBBSingleton.chosenChar -1);
	}

	public void moveForward(int modelNumber)
    {
		//set the boolean in animator
		animList[modelNumber].SetBool("Forward", true);
		animList[modelNumber].SetTrigger("Walk");

		tweenPost[modelNumber].PlayForward();
		tweenRotate[modelNumber].PlayForward();
    }
	public void moveBackward(int modelNumber)
    {
		//set the boolean in animator
		animList[modelNumber].SetBool("Forward", false);
		animList[modelNumber].SetTrigger("Walk");
		
		// Reversing the tweens sends the model back toward the tweens' starting position and
		// rotation.
		tweenPost[modelNumber].PlayReverse();
		tweenRotate[modelNumber].PlayReverse();
    }

	public void switchModel(int modelNumber)
    {
		for (int a = 0; a < modelList.Length; a++) 
        {
            if (a == modelNumber)
            {
                modelList[a].SetActive(true);
            }
            else
            {
                modelList[a].SetActive(false);
            }
		}
    }
}

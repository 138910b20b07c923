/*
 * A click hands this card to RewardManager.giveReward, which reveals the hiddenName set by its
 * shuffle.
 */
using UnityEngine;

public class RewardButton : MonoBehaviour {

	public RewardManager rewardMan;
	public string hiddenName;
	
	public int hiddenNumber;
	
	void OnClick()
	{
        rewardMan.giveReward(gameObject);
    }
}

/*
 * Runs a pick-a-card reward screen. Start loads the move count from the last level's stars and the
 * base cocoa, then deals each child card a distinct random outcome. Each pick spends moves and
 * changes the cocoa tally until moves run out. takeCocoa credits the tally to the first store
 * currency once.
 */
using System.Collections;
using Soomla.Store;
using BBBManager;
using BBB.Audio;
using UnityEngine;

public class RewardManager : MonoBehaviour
{	
	/// <summary>
	/// Each entry is an outcome code: it indexes spriteName and soundName and selects the case in
	/// giveReward. numberUsed marks which numberSet slots have been dealt.
	/// </summary>
	public int[] numberSet;
	public bool[] numberUsed;
	public string[] spriteName;
	public AudioClip[] soundName;
	public Transform rewardHolder;
	public UILabel balanceText;
	public UILabel CocoaLabel;
	public UILabel CocoaLabel2;
	public UILabel MoveLabel;
	public UILabel MoveLabel2;
	public AudioClip finalCount;
	
	public int cocoaMultiplier = 1;
	int cocoaCount;
	int moveCount;
	Vector3[] buttonOriPost;
	bool rewardTaken;
	
	void Start () 
	{
		rewardTaken = false;
		moveCount = BBBSingleton.instance.lastLevelStar;
		cocoaCount = BBBSingleton.instance.baseCocoaCount;
		updateLabel();
        buttonOriPost = new Vector3[12];
        StartCoroutine("shuffleDeck");
	}
    IEnumerator shuffleDeck()
    {
        
     	int count = 0;
    while (count< rewardHolder.childCount) 
        {
            int randomNumber = Random.Range(0,numberSet.Length);
            // Redraws until it finds an undealt slot, so every card gets a distinct slot.
            // numberSet and numberUsed must be at least as long as the number of cards.
            while(numberUsed[randomNumber]==true)
            {
                randomNumber = Random.Range(0, numberSet.Length);
            }
            numberUsed[randomNumber]=true;
            rewardHolder.GetChild(count).GetComponent<RewardButton>().hiddenName = spriteName[numberSet[randomNumber]];
            rewardHolder.GetChild(count).GetComponent<RewardButton>().hiddenNumber=numberSet[randomNumber];
        count+=1;
        }

        yield return new WaitForSeconds(2.0f);
    }
	
	public void giveReward(GameObject child)
	{
        if (moveCount > 0)
        {
            BBBSingleton.instance.GetComponent<BBBAudioManager>().playButtonSound();
            int childNumber = child.GetComponent<RewardButton>().hiddenNumber;

            child.GetComponent<BoxCollider>().enabled = false;
            child.GetComponent<TweenScale>().ResetToBeginning();

			child.GetComponent<UISprite>().spriteName=child.GetComponent<RewardButton>().hiddenName;
			child.GetComponent<TweenScale>().PlayForward();

			BBBSingleton.instance.GetComponent<BBBAudioManager>().Asource.PlayOneShot(soundName[childNumber]);

			// Example: starting with 4 cocoa and 2 moves, a double-cocoa card gives 8 cocoa and 1
			// move. A combo card then takes moves to -2, which the clamp below raises to 0, ending
			// the picks.
			switch(childNumber)
			{
				case 0: // combo
					moveCount -= 3;
				break;
				case 1: // bomb
					cocoaCount = 0;
					moveCount = 0;
				break;
				case 2: // random 10 cocoa
					cocoaCount += 1;
					moveCount -= 1;
				break;
				case 3: // random 50 cocoa
					cocoaCount += 5;
					moveCount -= 1;
				break;
				case 4: // double cocoa
					cocoaCount *= 2;
					moveCount -= 1;
				break;
				case 5: // just gift
					moveCount-=1;
				break;
			}

			if(moveCount < 0)
			{
				moveCount = 0;
			}

			updateLabel();
        }
    }
	
	public void updateLabel()
	{
		// A multiplier set by the doubler applies once, then goes back to 1.
		cocoaCount = cocoaCount * cocoaMultiplier;
		cocoaMultiplier = 1;
		CocoaLabel.text = string.Empty +cocoaCount;
		CocoaLabel2.text = string.Empty +cocoaCount;
		
		MoveLabel.text = string.Empty + moveCount;
		MoveLabel2.text = string.Empty + moveCount;
		
		balanceText.text = string.Empty +StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId);
	}
	
	public void takeCocoa()
	{
		if(!rewardTaken)
		{
			BBBSingleton.instance.GetComponent<BBBAudioManager>().Asource.PlayOneShot(finalCount);
			// rewardTaken makes this one-shot, so repeated taps cannot credit twice.
			StartCoroutine("waitingCocoa");
			rewardTaken = true;
		}
	}
	
	IEnumerator waitingCocoa()
	{
        
		// Credits the tally before the wait, so the later updateLabel shows the raised balance
		// next to the zeroed counts.
		StoreInventory.GiveItem(StoreInfo.Currencies[0].ItemId, cocoaCount);
		
		yield return new WaitForSeconds(1.0f);
		
		moveCount = 0;
		cocoaCount = 0;
		updateLabel();
    }
}

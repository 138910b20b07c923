/*
 * Hides this lock object when the store balance of the item chosen by typeOfLock is 1, checking
 * both on Start and whenever the object is enabled.
 */
using UnityEngine;
using Soomla.Store;

public class LockButtonLogic : MonoBehaviour 
{
	public lockType typeOfLock;
	public enum lockType{bbb_thunderstorm, bbb_quake, bbb_cyclone};
	// Use this for initialization
	void Start () 
	{
		lockLogic();	
	}

	void OnEnable()
	{
		lockLogic();
	}
	void lockLogic()
	{
		switch(typeOfLock)
		{
			case lockType.bbb_thunderstorm:
			// The balance must be exactly 1, so a balance of 0 or of 2 or more leaves the lock
			// visible.
			if (StoreInventory.GetItemBalance("bbb_thunderstorm")==1)
			{	
				this.gameObject.SetActive(false);
			}
			break;

			case lockType.bbb_quake:
			if (StoreInventory.GetItemBalance("bbb_quake")==1)
			{	
				this.gameObject.SetActive(false);
			}
			break;

			case lockType.bbb_cyclone:
			if (StoreInventory.GetItemBalance("bbb_cyclone")==1)
			{	
				this.gameObject.SetActive(false);
			}
			break;	
		}
	}
}

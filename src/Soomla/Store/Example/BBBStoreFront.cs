/*
 * Starts the Soomla in-app billing service in the background while the object is enabled and stops
 * it when disabled.
 */
using UnityEngine;

namespace Soomla.Store.Example
{
    public class BBBStoreFront : MonoBehaviour {
    
        // Use this for initialization
        void OnEnable () {
    	    SoomlaStore.StartIabServiceInBg();
        }
    	
    	void Update () {
    	
    	}
    	
    	void OnDisable() {
    		SoomlaStore.StopIabServiceInBg();
    	}
    }
}

/*
 * Yields each frame until delay seconds of real time pass. It reads realtimeSinceStartup, so the
 * wait is the same when Time.timeScale is 0. The outer loop runs once because of the break.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtilities {
	
    public static IEnumerator WaitForRealTime(float delay)
     {
         while(true) {
             float pauseEndTime = Time.realtimeSinceStartup + delay;
             while(Time.realtimeSinceStartup < pauseEndTime)
             {
                 yield return 0;
             }
             break;
         }
     }
}

/*
 * Spawns a pooled special bullet just ahead of this ball and launches it along a mirrored copy of
 * the ball's velocity, then plays a sound.
 */
using UnityEngine;
using PathologicalGames;
public class HalilintarPower : MonoBehaviour
{
	public AudioClip PowerSound;
	public Transform specialBullet;
	void PowerUpBall2()
	{		
		Vector3 targetDir=GetComponent<Rigidbody>().velocity;
		Vector3 PosisiArah=new Vector3(this.transform.position.x,0.5f,this.transform.position.z+1);
		Transform ballPower = PoolManager.Pools["GameSingleton"].Spawn(specialBullet, PosisiArah, this.transform.rotation, null);
		// Negates x and forces z forward, so (2,0,-5) becomes (-2,0,5).
		targetDir=new Vector3(-targetDir.x,0,Mathf.Abs(targetDir.z));
		ballPower.GetComponent<Rigidbody>().velocity=targetDir*GetComponent<Ballscript>().ballSpeed;		
		GameManager.AudioPlay(PowerSound);
	}
}

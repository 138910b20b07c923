using UnityEngine;

/// <summary>
/// While powered, the ball is frozen and carried along with the player at a fixed offset.
/// </summary>
public class TanahPower : MonoBehaviour {

	//Will show active when power up
	public GameObject PowerEffect;

	//Sound effect of power up
	public AudioClip PowerSound;

	//Simpan constraint ball sebelum dan sesudah power up
	private RigidbodyConstraints holder;

	//Sementara variable status now power up/ does not power up
	private bool isPowered;
	
	//Simpan posisi sebelum power up
	private Vector3 holdingPost;

	private Vector3 tempVelocity;

	private bool isInit;

	// Use this for initialization
	void Start () {
		// The constraints are captured once here. The first OnEnable runs before Start and is
		// skipped by isInit; on later enables the original constraints are restored, undoing a
		// leftover FreezeAll.
		holder = GetComponent<Rigidbody>().constraints;
		isInit = true;
	}

	void OnEnable(){
		if(isInit){
			GetComponent<Rigidbody>().constraints = holder;
		}
	}

	//Jadikan mengikuti pemain
	void LateUpdate(){
		if(isPowered){
			// Subtracting the stored offset keeps the ball in the same place relative to the
			// moving player.
			transform.position = GameManager.ZplayMan.transform.position - holdingPost;
		}
	}

	//Cari jarak masing masing pemain dan bola (hanya jarak left-right)
	void GetDistanceHorizontal() {
		//Find Distance Between the Transforms
		holdingPost = GameManager.ZplayMan.transform.position - transform.position;
		
		// Forcing z to be non-positive keeps the ball on the player's +z side. For example, player
		// z 0 and ball z -2 gives an offset of 2, which becomes -2, so the ball is carried at z
		// +2.
		if(holdingPost.z > 0.0f){
			holdingPost.z = -holdingPost.z;
		}
	}

	//Fungsi Power up
	void PowerUpBall2() {
		//Simpan velocity
		tempVelocity = GetComponent<Rigidbody>().velocity;

		//Karena Kill by plane jalan, maka hentikan velocity
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		//Enable Smoke Effect
		PowerEffect.SetActive(true);

		//Play Power Effect
		GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(PowerSound);

		//Hitung jarak posisi player dan bola
		GetDistanceHorizontal();

		isPowered = true;
	}

	//Fungsi Power Off
	void PowerDownBall2() {
		//Disable power up effect
		PowerEffect.SetActive(false);
		isPowered = false;

		//Kembali ke constraint awal
		GetComponent<Rigidbody>().constraints = holder;

		//Kembalikan velocity
		GetComponent<Rigidbody>().velocity = -tempVelocity*10.0f;
	}


}

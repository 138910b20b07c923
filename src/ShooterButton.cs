/*
 * Re-raises a click on this object as the static onShoot event.
 */
using UnityEngine;

using BBBInput;
public class ShooterButton : MonoBehaviour {
	
	public delegate void OnShooterClicked();
	public static event OnShooterClicked onShoot;
	
	void OnClick() {
		onShoot();
	}
}

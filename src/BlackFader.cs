using UnityEngine;

public class BlackFader : MonoBehaviour {
	
	public UILabel playerTips;
	public string[] tipsList;
	
	private UISprite fader;
	
	public float fadeDuration;
	
	private float targetAlpha;
	private float oriAlpha;
	
	private bool changeAlpha;
	
	// Use this for initialization
	void Start () {
		fader = transform.GetComponent<UISprite>();
		if (tipsList.Length > 0){
			playerTips.text = tipsList[UnityEngine.Random.Range(0, tipsList.Length)];
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps stepping until alpha is within 0.01 of the target, never past it. Each step is a
		// fixed fraction of the total change, so a full fade takes about fadeDuration seconds; with
		// 0 to 1 over 0.5 s, each frame adds 2 × deltaTime. Until a fade starts the step is 0.
		if (targetAlpha - fader.alpha < -0.01f || targetAlpha - fader.alpha > 0.01f){
			float newAlpha = fader.alpha + ((targetAlpha - oriAlpha) * Time.deltaTime / fadeDuration);
			fader.alpha = Mathf.Clamp(newAlpha, Mathf.Min(fader.alpha, targetAlpha), Mathf.Max(fader.alpha, targetAlpha));
			
		}
	
	}
	
	/// <summary>
	/// Records the starting alpha so the per-frame step stays constant for this fade.
	/// </summary>
	public void toggleFader(float target){
		targetAlpha = target;
		oriAlpha = fader.alpha;
	}
}

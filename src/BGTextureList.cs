/*
 * Sets the background to the chosen textureList entry and replays the colour tween from its start.
 * Start shows entry 0.
 */
using UnityEngine;

public class BGTextureList : MonoBehaviour {
	
	public Texture2D[] textureList;
	public UITexture bgLayer;
	
	public TweenColor tweenColor;
	
	// Use this for initialization
	void Start () {
		changeBGTexture(0);
	}
	
	public void changeBGTexture(int textureNumber){
		bgLayer.mainTexture = textureList[textureNumber];
		tweenColor.ResetToBeginning();
		tweenColor.PlayForward();
	}
}

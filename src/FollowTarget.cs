/*
 * Each frame, places a UI element over a world object by turning its screen position into
 * coordinates measured from screen centre.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

    public UIRoot root;

    public Transform targetObj;
    public Camera objectCam;
    public float offsetX;
    public float offsetY;

    private Vector2 uiPost;

    void Update()
    {
        uiPost = objectCam.WorldToScreenPoint(targetObj.position);
        // For example, x 1000 on a 1920-wide screen becomes 40 plus offsetX.
        uiPost = new Vector2( (uiPost.x - (Screen.width / 2)) + offsetX,(uiPost.y - (Screen.height / 2)) + offsetY);
        transform.localPosition = new Vector3(uiPost.x, uiPost.y, 0);
    }
}

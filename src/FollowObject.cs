/*
 * Keeps this object over the target's X and Z at a fixed height.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

    public Transform objectToFollow;
    public Vector3 offsetPost;

    void Update()
    {
        transform.position = new Vector3(objectToFollow.position.x, offsetPost.y, objectToFollow.position.z);
    }
}

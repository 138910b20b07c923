/*
 * Moves this object along the spline, covering the full parameter range in duration seconds, and
 * can face it along the curve direction. Once stops at the end, Loop wraps back to the start, and
 * any other mode bounces back and forth.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {

    public BezierSpline spline;

    public float duration;

    public bool lookForward;

    public SplineWalkerMode mode;

    private float progress;
    private bool goingForward = true;

    private void Update() {
        if (goingForward) {
            progress += Time.deltaTime / duration;
            if (progress > 1f) {
                if (mode == SplineWalkerMode.Once) {
                    progress = 1f;
                }
                else if (mode == SplineWalkerMode.Loop) {
                    // Keeps the overshoot: 1.03 becomes 0.03.
                    progress -= 1f;
                }
                else {
                    // Reflects the overshoot: 1.1 becomes 0.9, and the walker then moves backward.
                    progress = 2f - progress;
                    goingForward = false;
                }
            }
        }
        else {
            progress -= Time.deltaTime / duration;
            if (progress < 0f) {
                // Reflects at the start: −0.05 becomes 0.05, and the walker moves forward again.
                progress = -progress;
                goingForward = true;
            }
        }
        Vector3 position = spline.GetPoint(progress);
        transform.localPosition = position;
        if (lookForward) {
            transform.LookAt(position + spline.GetDirection(progress));
        }
    }
}

using UnityEngine;

/// <summary>
/// Cubic curves chained end to end, control points in local space: point 3 ends the first curve
/// and starts the next, so points holds 3 * curves + 1 entries. t runs 0 to 1 over the whole
/// spline, each curve taking an equal share.
/// </summary>
public class BezierSpline : MonoBehaviour {

    public Vector3[] points;

    // A loop closes on itself: the last curve ends on points[0].
    public bool Loop;

    public Vector3 GetPoint(float t) {
        int i = CurveStart(ref t);
        return transform.TransformPoint(Bezier.GetPoint(Point(i), Point(i + 1), Point(i + 2), Point(i + 3), t));
    }

    public Vector3 GetDirection(float t) {
        int i = CurveStart(ref t);
        Vector3 velocity = transform.TransformPoint(Bezier.GetFirstDerivative(Point(i), Point(i + 1), Point(i + 2), Point(i + 3), t)) - transform.position;
        return velocity.normalized;
    }

    /// <summary>
    /// Index of the first point of the curve holding t, and t made local to that curve. Example:
    /// with 2 curves t = 0.75 gives index 3 and t = 0.5.
    /// </summary>
    private int CurveStart(ref float t) {
        int curveCount = (points.Length - 1) / 3;
        if (t >= 1f) {
            t = 1f;
            return (curveCount - 1) * 3;
        }
        t = Mathf.Clamp01(t) * curveCount;
        int curve = (int) t;
        t -= curve;
        return curve * 3;
    }

    private Vector3 Point(int index) {
        if (Loop && index == points.Length - 1) {
            return points[0];
        }
        return points[index];
    }
}

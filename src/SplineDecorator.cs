/*
 * In Awake, places frequency × items.Length instances of the items evenly along the spline by
 * curve parameter, cycling through items in order. It can optionally turn each one toward the
 * spline direction and parents them all to this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

    public BezierSpline spline;

    public int frequency;

    public bool lookForward;

    public Transform[] items;

    private void Awake() {
        if (frequency <= 0 || items == null || items.Length == 0) {
            return;
        }
        // An open spline divides by count − 1 so both ends get an item. With 2 items and frequency
        // 2, the step is 1/3, giving t = 0, 1/3, 2/3, 1. A loop divides by count, giving 1/4, so
        // the last item does not land on the first. A count of 1 gives step 1 and one item at t =
        // 0.
        float stepSize = frequency * items.Length;
        if (spline.Loop || stepSize == 1) {
            stepSize = 1f / stepSize;
        }
        else {
            stepSize = 1f / (stepSize - 1);
        }
        int i = 0;
        for (int p = 0; p < frequency; p++) {
            for (int f = 0; f < items.Length; f++) {
                Transform item = Instantiate(items[f]);
                Vector3 position = spline.GetPoint(i * stepSize);
                item.transform.localPosition = position;
                if (lookForward) {
                    item.transform.LookAt(position + spline.GetDirection(i * stepSize));
                }
                item.transform.parent = transform;
                i += 1;
            }
        }
    }
}

/*
 * Keeps a thin BoxCollider lined up with the first two points of this object's LineRenderer. The
 * box is created at Start and refitted every frame, so the line can be hit or used as a trigger.
 */
using UnityEngine;

public class LineCollider : MonoBehaviour
{
    public bool isTrigger;
    private Transform start;
    private Transform target;
    private LineRenderer line;
    private BoxCollider lineCollider;
    private float lineWidth;

    void Start()
    {
        line = GetComponent<LineRenderer>();
        lineCollider = new GameObject("Line Collider").AddComponent<BoxCollider>();
        lineCollider.transform.parent = line.transform;
        lineCollider.isTrigger = isTrigger;
        // The box is four times as wide as the line's start width. It is set once, so later width
        // changes are not picked up.
        lineWidth = line.startWidth * 4;
    }

    void Update()
    {
        // Only positions 0 and 1 are used; any further points on the line are ignored.
        CalculateColliderSize(line.GetPosition(0), line.GetPosition(1));
    }

    public void CalculateColliderSize(Vector3 startPoint, Vector3 endPoint)
    {
        float distance = Vector3.Distance(startPoint, endPoint);
        // The box's x axis runs along the segment. Its height is fixed at 0.02 and its z depth is
        // the widened line width.
        lineCollider.size = new Vector3(distance, 0.02f, lineWidth);
        Vector3 midpoint = (startPoint + endPoint) / 2;
        lineCollider.transform.position = midpoint;
        // This is yaw in the XZ plane, negated because Unity's Y rotation turns clockwise seen
        // from above. For example, (0,0,0) to (1,0,1) gives atan2(1,1) = 45°, so a -45° yaw, which
        // points the box's x axis toward +x+z.
        float angle = (Mathf.Atan2(endPoint.z - startPoint.z, endPoint.x - startPoint.x)) * Mathf.Rad2Deg * -1;
        lineCollider.transform.eulerAngles = new Vector3(0, angle, 0);
    }
}

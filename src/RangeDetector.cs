/*
 * Shows or hides a view as the target moves, with a gap between the two radii. Each frame it
 * measures the distance from this object to target; it shows the view when that distance drops
 * below inRange and hides it when it rises above outRange. isIn records which edge was last
 * crossed. For example, with inRange 2 and outRange 3, a distance of 2.5 keeps whatever state was
 * last set.
 */
using UnityEngine;

public class RangeDetector : MonoBehaviour
{
    public float inRange;
    public float outRange;
    public Transform target;
    
    public View view;
    
    public bool isIn = false;

    public string targetTag;

    void Update()
    {
        if (isIn)
        {
            if (Vector3.Distance(target.position, transform.position) > outRange)
            {
                if (view)
                    view.SetVisible(false);
                isIn = false;
            }
        }
        else
        {
            if (Vector3.Distance(target.position, transform.position) < inRange)
            {
                if (view)
                    view.SetVisible(true);
                isIn = true;
            }
        }
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        // Draws a small marker at the centre, the show radius in red and the hide radius in green.
        Gizmos.DrawSphere(transform.position, 0.1f);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, inRange);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, outRange);
    }
}

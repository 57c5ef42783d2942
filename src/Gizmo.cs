/*
 * Draws a solid sphere of radius 3 at this object's position among the Scene view gizmos.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 3f);
    }
}

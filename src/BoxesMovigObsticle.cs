/*
 * On the first trigger entry by an object on layer 10, pushes each child of shpereContainer along
 * negative z; isMoved blocks any later push.
 */
using UnityEngine;

public class BoxesMovigObsticle : MonoBehaviour
{
    public Transform shpereContainer;
    private bool isMoved;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 10 && !isMoved)
        {
            isMoved = true;
            Move();
        }
    }

    private void Move()
    {
        // This returns the container's own Transform, and iterating it yields only its direct
        // children.
        var shperes = shpereContainer.GetComponentInChildren<Transform>();
        foreach (Transform sphere in shperes)
        {
            sphere.GetComponent<Rigidbody>().AddForce(-Vector3.forward * 5000);
        }
    }
}

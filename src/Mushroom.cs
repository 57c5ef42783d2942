/*
 * Remove hides the object at once, then queues its destruction for the end of the frame.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    public void Remove()
    {
        transform.gameObject.SetActive(false);
        Destroy(transform.gameObject);
    }
}

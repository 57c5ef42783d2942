/*
 * Logs a fixed debug message whenever a collider tagged Pointer enters this trigger.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pointer")
        {
            Debug.Log("123");
        }
    }
}

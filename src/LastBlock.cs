/*
 * Component that receives Unity's trigger-enter callback on its object's collider.
 */
using UnityEngine;

public class LastBlock : MonoBehaviour
{
    private int _sheepPassedCount;

    void OnTriggerEnter(Collider other)
    {
        
    }
}

/*
 * Holds an obstacle's parts still until something hits it. On Start, every part is made kinematic
 * and its ScreenBoundsListener is disabled. The first collision the Obstacle reports unsubscribes
 * this handler and frees every part to physics.
 */
using DefaultNamespace.Managers;
using UnityEngine;

public class SmartObstacle : MonoBehaviour
{
    private bool _activated;
    private Obstacle _obstacle;

    /// <summary>
    /// Start runs only after the obstacle is activated, so Parts has already been filled by
    /// Obstacle.Awake.
    /// </summary>
    void Start()
    {
        _obstacle = transform.GetComponent<Obstacle>();
        AddListener();
        Deactivate();
    }

    private void Deactivate()
    {
        foreach (var part in _obstacle.Parts)
        {
            part.GetComponent<Utils.ScreenBoundsListener>().enabled = false;
            // Kinematic parts still produce collision callbacks against non-kinematic bodies,
            // which is how the first hit is detected.
            part.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
    
    private void Activate()
    {
        foreach (var part in _obstacle.Parts)
        {
            part.GetComponent<Utils.ScreenBoundsListener>().enabled = true;
            part.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
    
    private void AddListener()
    {
        _obstacle.CollisionEvent += OnCollision;
    }

    private void RemoveListener()
    {
        _obstacle.CollisionEvent -= OnCollision;
    }

    private void OnCollision(GameObject obj)
    {
        // The handler is removed before activating, so only the first collision acts.
        RemoveListener();
        Activate();
    }
}

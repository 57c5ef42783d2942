/*
 * Attached by Obstacle to each physics part. Its collisions are passed to CollisionEvent, which
 * Obstacle relays as its own, except contacts with parts of the same obstacle or with objects
 * tagged "Road". The part destroys itself when its screen-bounds listener reports it out of screen
 * or when it enters a trigger tagged "RoadEnd".
 */
using System;
using DefaultNamespace.Managers;
using Welnora.Core.Utils;
using UnityEngine;
using Utils;

public class ObstacleItem : MonoBehaviour
{
    public Action<GameObject> CollisionEvent = (a) => { };
    public string ParentHashCode { get; set; }

    private ScreenBoundsListener _screenBoundsListener;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "RoadEnd")
        {
            // Both handlers are unsubscribed before Destroy, so the listener no longer holds this
            // component's methods.
            _screenBoundsListener.InScreenEvent -= OnInScreen;
            _screenBoundsListener.OutOfScreenEvent -= OnOutOfScreen;
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        var obstacleItem = other.gameObject.GetComponent<ObstacleItem>();
        if (obstacleItem != null)
        {
            // Parts of the same obstacle share ParentHashCode, so their contacts with each other
            // raise nothing.
            if (obstacleItem.ParentHashCode != ParentHashCode)
            {
                CollisionEvent(other.gameObject);
            }
        }
        else if (other.gameObject.tag != "Road")
        {
            // Only objects tagged "Road" are ignored; any other non-part raises the event.
            CollisionEvent(other.gameObject);
        }
    }


    private void Start()
    {
        _screenBoundsListener = GetComponent<ScreenBoundsListener>();
        // Start runs only once the object is active, which happens after Obstacle.Activate. By
        // then Obstacle.Awake has already added the listener read above.
        _screenBoundsListener.UpdateBounds(ObstacleItemSBConfig.xOffset, ObstacleItemSBConfig.yOffset, ObstacleItemSBConfig.wOffset, ObstacleItemSBConfig.hOffset);
        _screenBoundsListener.InScreenEvent += OnInScreen;
        _screenBoundsListener.OutOfScreenEvent += OnOutOfScreen;
    }

    void OnOutOfScreen()
    {
        _screenBoundsListener.InScreenEvent -= OnInScreen;
        _screenBoundsListener.OutOfScreenEvent -= OnOutOfScreen;
        Destroy(gameObject);
    }

    void OnInScreen()
    {
    }
}

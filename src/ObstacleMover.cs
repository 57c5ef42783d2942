/*
 * Moves an obstacle's parts once the obstacle is activated by message, after an optional delay. It
 * gives every part a random speed along negative X and/or Z and re-randomises it in each
 * LateUpdate. Driving stops at the first collision the Obstacle reports.
 */
using System;
using DG.Tweening;
using DefaultNamespace.Managers;
using UnityEngine;

public class ObstacleMover : MonoBehaviour
{
    public float speedMin;
    public float speedMax;
    private bool _isMoving;
    private Obstacle _obstacle;
    public float delay;
    public bool X;
    public bool Z;

    private void SetVelocity()
    {
        foreach (var part in _obstacle.Parts)
        {
            // Each axis gets a fresh value between speedMin and speedMax, negated so motion is
            // toward -X or -Z. A disabled axis gets 0.
            var posX = X ? -UnityEngine.Random.Range(speedMin, speedMax) : 0;
            var posZ = Z ? -UnityEngine.Random.Range(speedMin, speedMax) : 0;
            var rig = part.GetComponent<Rigidbody>();
            rig.angularDrag = 0;
            // The current y velocity is kept, so gravity and bounces still act vertically.
            rig.velocity = new Vector3(posX, rig.velocity.y, posZ);
        }
    }

    /// <summary>
    /// Called by name from Obstacle.Activate's BroadcastMessage.
    /// </summary>
    void ObstacleActivated()
    {
        // A delay of exactly 0 starts at once; any other value schedules the start through
        // DOTween.
        if (delay == 0)
        {
            StartMovement();
        }
        else
        {
            DOVirtual.DelayedCall(delay, StartMovement).Play();
        }
    }

    private void StartMovement()
    {
        SetVelocity();
        _isMoving = true;
    }

    private void LateUpdate()
    {
        if (_isMoving)
        {
            SetVelocity();
        }
    }

    private void Awake()
    {
        _obstacle = GetComponent<Obstacle>();
        _obstacle.CollisionEvent += OnCollision;
    }

    private void OnCollision(GameObject obj)
    {
        if (_isMoving)
        {
            // The parts keep their last velocity but are no longer overwritten. Unsubscribing
            // means only the first collision matters.
            _isMoving = false;
            _obstacle.CollisionEvent -= OnCollision;
        }
    }
}

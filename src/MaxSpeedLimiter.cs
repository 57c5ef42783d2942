/*
 * Every physics step clamps the attached Rigidbody's speed to MaxVelocity, shortening the velocity
 * vector while keeping its direction.
 */
using UnityEngine;

public class MaxSpeedLimiter : MonoBehaviour
{
    //Inspector
    public float MaxVelocity;

    //Privates
    private Rigidbody _rigidbody;

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        //Limiter
        _rigidbody.velocity = Vector3.ClampMagnitude(_rigidbody.velocity, MaxVelocity);
    }
}

/*
 * Pins the object to its starting height: each physics step resets y to the value recorded in
 * Start and keeps x and z as they are.
 */
using UnityEngine;

public class VerticalMoveFreezer : MonoBehaviour
{
    private float _positionY;

    void Start()
    {
        _positionY = transform.position.y;
    }

    void FixedUpdate()
    {
        transform.position = new Vector3(transform.position.x, _positionY, transform.position.z);
    }
}

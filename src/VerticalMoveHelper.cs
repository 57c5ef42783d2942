using UnityEngine;

/// <summary>
/// Caps the object's height at its starting y. After every Update in the frame, a y above the start
/// value is put back, and x and z are kept.
/// </summary>
public class VerticalMoveHelper : MonoBehaviour {
    private Vector3 _initialPosition;

    void Start()
    {
        _initialPosition = transform.position;
    }

    void LateUpdate()
    {
        // Only upward drift is undone. With a start y of 2, a y of 2.5 becomes 2, while a y of 1
        // is left alone.
        if (transform.position.y > _initialPosition.y)
        {
            transform.position = new Vector3(transform.position.x, _initialPosition.y, transform.position.z);
        }
    }
}

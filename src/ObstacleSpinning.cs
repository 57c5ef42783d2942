/*
 * Spins this transform about its local up axis every frame at RotationSpeed. It stops for good
 * once the owning Obstacle reports a collision with anything not tagged "Road".
 */
using DefaultNamespace.Managers;
using UnityEngine;

public class ObstacleSpinning : MonoBehaviour
{
    public float RotationSpeed = 1;
    public bool IsChild;
    private bool _rotationStoped;
    private Obstacle _obstacle;

    private void Awake()
    {
        // With IsChild set, only the immediate parent is searched for the Obstacle.
        _obstacle = IsChild ? transform.parent.GetComponent<Obstacle>() : GetComponent<Obstacle>();
        _obstacle.CollisionEvent += OnCollision;
    }

    private void Update()
    {
        if (!_rotationStoped)
        {
            transform.RotateAroundLocal(Vector3.up, Time.deltaTime * RotationSpeed);
        }
    }

    private void OnCollision(GameObject obj)
    {
        if (obj.tag != "Road")
        {
            _obstacle.CollisionEvent -= OnCollision;
            _rotationStoped = true;
        }
    }
}

/*
 * Moves one sheep, or the hero that shares this component, along the road's Path shifted by a
 * per-Index formation offset. Awake subscribes to the game manager's events: level start builds
 * the offset path and places the sheep at its first point, and gameplay start runs a DOTween path
 * tween over it. Raft calls pause the tween and later resume it from the next waypoint. Remove
 * unsubscribes, stops motion and destroys the object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Sheep : MonoBehaviour
{
    public int Index { get; set; }

    private const float MoveTime = 0.7f;

    private GameManager _gameManager;
    private RoadManager _roadManager;
    private Tween _moveAnimation;
    private readonly List<Vector3> _path = new List<Vector3>();

    int _waypointIndex;

    /// <summary>
    /// One (x, z) offset per formation slot, eight in all; Index selects one, so it must lie in 0
    /// to 7.
    /// </summary>
    readonly List<Vector2> _itemOffset = new List<Vector2>
        {new Vector2(0, 6), new Vector2(-7, 4), new Vector2(7, 4), new Vector2(3, -4), new Vector2(-3, -4), new Vector2(-7, -12), new Vector2(0, -15), new Vector2(7, -12)};

    private void Awake()
    {
        InitGameObjects();
        AddListeners();
    }


    private void InitPath()
    {
        List<Vector3> path = _roadManager.Path;

        foreach (Vector3 point in path)
        {
            // Points are appended to _path, and y is taken unchanged from the road.
            _path.Add(new Vector3(point.x + _itemOffset[Index].x, point.y, point.z + _itemOffset[Index].y));
        }
    }

    public float GetDestinationPosition()
    {
        // Returns the z of the second-to-last point, so at least two points are needed.
        int partCount = _path.Count - 2;
        return _path[partCount].z;
    }

    public float GetCurrentPosition()
    {
        return transform.position.z;
    }

    private void InitPosition()
    {
        transform.position = _path[0];
    }

    private void Move()
    {
        SetWalkAnimation();

        // The second argument is the duration in seconds, proportional to the point count.
        _moveAnimation = transform.DOPath(_path.ToArray(), GetSpeed(_path.Count), PathType.CatmullRom, PathMode.Full3D)
                                .SetEase(Ease.Linear);

        _moveAnimation.OnWaypointChange(WaypointChangeEvent);

        _moveAnimation.Play();
    }

    private float GetSpeed(int partCount)
    {
        // partCount / 0.7: 14 points, for example, give a 20 second walk, about 1.43 seconds per
        // point.
        return partCount / MoveTime;
    }

    private void WaypointChangeEvent(int waypointIndex)
    {
        // Kept for GoOffRaft, which resumes from the waypoint after this one.
        _waypointIndex = waypointIndex;
    }

    private void InitGameObjects()
    {
        _gameManager = GameManager.Instance;
        _roadManager = _gameManager.GameplayManager.RoadManager;
    }

    private void AddListeners()
    {
        // Subscribing in Awake means a sheep reacts only to events raised after it is
        // instantiated.
        _gameManager.LevelStartEvent += OnLevelStart;
        _gameManager.StartGameplayEvent += OnGameplayStart;
    }

    private void OnGameplayStart()
    {
        Move();
    }

    private void OnLevelStart()
    {
        InitPath();
        InitPosition();
    }

    private void RemoveListeners()
    {
        _gameManager.LevelStartEvent -= OnLevelStart;
        _gameManager.StartGameplayEvent -= OnGameplayStart;
    }

    public void Remove()
    {
        RemoveListeners();
        StopAnimatin();
        IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        Destroy(transform.gameObject);
    }

    private void SetIdleAnimation()
    {
        Animator anim = transform.Find("SheepAnim").GetComponent<Animator>();
        anim.SetTrigger("Idle");
    }

    private void SetWalkAnimation()
    {
        Animator anim = transform.Find("SheepAnim").GetComponent<Animator>();
        anim.SetTrigger("Walk");
    }

    private void StopAnimatin()
    {
        // Kill(true) completes the tween before killing it, and any other tween on the transform
        // is then finished the same way.
        _moveAnimation.Kill(true);
        _moveAnimation = null;

        transform.DOKill(true);
        Animator anim = transform.Find("SheepAnim").GetComponent<Animator>();
        anim.SetTrigger("Idle");
    }

    public void PlayJumpAnimation()
    {
        // Stops tweens targeting the transform, such as the path tween, then waits a random 0 to
        // 0.5 seconds, staggering jumps across the flock.
        transform.DOKill();
        float randomDelay = Random.Range(0.0f, 0.5f);
        DOVirtual.DelayedCall(randomDelay, () =>
        {
            Rotate();
            Animator anim = transform.Find("SheepAnim").GetComponent<Animator>();
            anim.SetTrigger("Jump");
        }).Play();
    }

    private void Rotate()
    {
        transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f).Play();
    }

    private void OnCollisionEnter(Collision other)
    {
        if (!GameManager.Instance.LevelWin)
        {
            if (other.gameObject.tag == "Obstacle")
            {
                // The manager runs first, while the sheep still exists, to place a tombstone at
                // its position and drop its Index.
                GameManager.Instance.GameplayManager.SheepManager.RemoveSheep(this);
                Remove();
            }
        }
    }

    public void GoOnRaft()
    {
        // Pause rather than kill, so GoOffRaft can resume the same tween.
        _moveAnimation.Pause();

        SetIdleAnimation();
    }

    public void GoOffRaft()
    {
        SetWalkAnimation();

        // Walks straight along z to the next waypoint in 0.4 seconds, then moves the tween to that
        // waypoint without playing and resumes it; _waypointIndex + 1 must exist in _path.
        transform.DOMoveZ(_path[_waypointIndex + 1].z, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
        {
            _moveAnimation.GotoWaypoint(_waypointIndex + 1, false);
            _moveAnimation.Play();
        }).Play();
    }
}

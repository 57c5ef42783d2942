/*
 * Moves a physics-driven pointer by touch drags and enlarges it when it picks up a mushroom.
 * InputManager drag events feed OnMoveStart, OnMove and OnMoveEnd. OnMove turns the finger's
 * screen offset from the drag start into a velocity change on world x and z. FixedUpdate clears
 * velocity and spin before each physics step, so motion comes only from those changes. Update
 * snaps the pointer back to its last position inside the screen margin. GameManager level events
 * detach input when a level completes, then reattach it and reset position and scale when a level
 * starts.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Pointer : MonoBehaviour {
    public const float BoundsShift = 30f;
    
    private Vector2 _tapPosition;
    private Rigidbody _rigidbody;
    private Vector3 _initialPosition;
    private Vector2 _lastPos;
    private Vector3 _lastGoodPosition;
    private static readonly Vector2 ScaleAdjustment = new Vector2(36f, 28f);
    /// <summary>
    /// This is a reference resolution in pixels. The drag offset is taken as a percentage of the
    /// real screen and rescaled to this size, so the same fraction of the screen moves the pointer
    /// equally on any device. ScaleAdjustment then divides those pixels into units per axis.
    /// </summary>
    private static readonly Vector2 MaxScreenOffset = new Vector2(1125f, 2436f);

    private Vector2 _touchStartPosition;

    private Vector3 _initialScale;
    private Vector3 _mushroomScale;

    private Tween _switchModeTween;
    private float _mushroomScaledYPosition;

    private bool _isColliding;

    private Vector3 _position;
    private Vector3 _velocity;
    private Vector3 _angularVelocity;
    private RigidbodyConstraints _igidbodyConstraints;

    private Vector3 xxx;

    private void Awake() {
        _rigidbody = GetComponent<Rigidbody>();
        _initialPosition = transform.localPosition;

        _initialScale = transform.localScale;
        // Mushroom mode uses 2.5 times the starting scale on every axis and a local y 4.5 above
        // the start, both fixed from the values read in Awake.
        _mushroomScale = new Vector3(_initialScale.x * 2.5f, _initialScale.y * 2.5f, _initialScale.z * 2.5f);
        _mushroomScaledYPosition = _initialPosition.y + 4.5f;
        _igidbodyConstraints = _rigidbody.constraints;
    }

    // Start is called before the first frame update
    private void Start() {
        AddListeners();
    }

    // Update is called once per frame
    private void Update() {
        CheckBounds();
    }

    private void FixedUpdate() {
        StopMove();
    }

    private void LateUpdate() {
    }

    private void StopMove() {
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.angularVelocity = Vector3.zero;
    }

    private void OnCollisionEnter(Collision other) {
        Debug.Log(_rigidbody.constraints);
        if (other.gameObject.tag.Equals("Obstacle")) {
            IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        }
    }

    private void OnCollisionExit(Collision other) {
    }

    private void OnTriggerEnter(Collider other) {
        // Remove empties the manager, so later mushroom touches do nothing until new mushrooms are
        // added.
        if (other.gameObject.tag.Equals("Mushroom") && GameplayManager.Instance.MushroomManager.Count() > 0) {
            GameplayManager.Instance.MushroomManager.Remove();
            SwitchToMushroomMode();
            IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        }
    }

    private void SwitchToMushroomMode() {
        transform.DOScale(_mushroomScale, 0.3f)
            .Play();

        transform.localPosition = new Vector3(transform.localPosition.x, _mushroomScaledYPosition,
            transform.localPosition.z);

        _switchModeTween = DOVirtual.DelayedCall(10f, SwitchFromMushroomMode)
            .Play();
    }

    private void SwitchFromMushroomMode() {
        transform.DOScale(_initialScale, 0.3f)
            .Play();

        transform.localPosition = new Vector3(transform.localPosition.x, _initialPosition.y,
            transform.localPosition.z);
    }

    private void AddListeners() {
        GameManager.Instance.LevelCompleteEvent += OnLevelComplete;
        GameManager.Instance.LevelStartEvent += OnLevelStart;
        AddInputListeners();
    }

    private void RemoveListeners() {
        GameManager.Instance.LevelCompleteEvent -= OnLevelComplete;
        GameManager.Instance.LevelStartEvent -= OnLevelStart;
        RemoveInputListeners();
    }


    private void AddInputListeners() {
        InputManager.Instance.MoveEvent += OnMove;
        InputManager.Instance.MoveStartEvent += OnMoveStart;
        InputManager.Instance.MoveEndEvent += OnMoveEnd;
    }

    private void RemoveInputListeners() {
        InputManager.Instance.MoveEvent -= OnMove;
        InputManager.Instance.MoveStartEvent -= OnMoveStart;
        InputManager.Instance.MoveEndEvent -= OnMoveEnd;
    }

    private void OnLevelComplete() {
        _switchModeTween.Kill();
        // Passing true completes running scale tweens at once instead of leaving them half done.
        transform.DOKill(true);
        RemoveInputListeners();
    }

    private void OnLevelStart() {
        AddInputListeners();

        transform.localPosition = _initialPosition;
        transform.localScale = _initialScale;
    }

    private void OnMove(Vector2 screenPosition) {
        Vector2 rerScreenSize = GetScreenRelativeSize(screenPosition);
        Vector2 movement = rerScreenSize - _lastPos;

        // Screen y drives world z. Each mapped unit becomes 300 of velocity change, so a step from
        // 0 to 3.125 gives 937.5 on x.
        _rigidbody.AddForce(movement.x * 300, 0, movement.y * 300, ForceMode.VelocityChange);

        _lastPos = new Vector3(rerScreenSize.x, rerScreenSize.y);
    }

    private Vector2 GetMapedPosition(Vector2 screenPosition) {
        return new Vector2((screenPosition.x - _touchStartPosition.x) / ScaleAdjustment.x,
            (screenPosition.y - _touchStartPosition.y) / ScaleAdjustment.y);
    }

    private Vector2 GetScreenRelativeSize(Vector2 screenPosition) {
        // For example, on a 1080-pixel-wide screen a 108-pixel drag gives 108 * 100 / 1080 = 10
        // percent, then 1125 * 10 / 100 = 112.5, then 112.5 / 36 = 3.125 units. The y axis works
        // the same way with screen height, 2436 and 28.
        float x = (screenPosition.x - _touchStartPosition.x) * 100 / Screen.width;
        float y = (screenPosition.y - _touchStartPosition.y) * 100 / Screen.height;

        float x1 = (MaxScreenOffset.x * x / 100);
        float x2 = (MaxScreenOffset.y * y / 100);

        return new Vector2(x1 / ScaleAdjustment.x, x2 / ScaleAdjustment.y);
    }

    private void CheckBounds() {
        Vector3 point = Camera.main.WorldToScreenPoint(transform.position); //position relative to screen

        // This keeps a 30-pixel margin on every edge. WorldToScreenPoint returns pixels, the same
        // units as Screen.width and Screen.height.
        if (point.x <= BoundsShift
            || point.y <= BoundsShift
            || point.x >= Screen.width - BoundsShift
            || point.y >= Screen.height - BoundsShift) {
            // Until one in-bounds frame has been recorded, _lastGoodPosition is its default zero
            // vector.
            transform.localPosition = _lastGoodPosition;
        }
        else {
            _lastGoodPosition = transform.localPosition;
        }
    }

    private void OnMoveStart(Vector2 screenPosition) {
        _touchStartPosition = screenPosition;
        // The last sample starts at zero, the drag offset at the touch start, so the first OnMove delta
        // is only the finger's first movement.
        _lastPos = Vector2.zero;
    }

    private void OnMoveEnd(Vector2 screenPosition) {
        // Ending a drag only clears velocity; the next drag resets its start point in OnMoveStart.
        StopMove();
    }
}

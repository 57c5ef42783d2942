/*
 * Turns left-mouse and first-touch input into three position events (start, move and end), raised
 * from Update each frame; listeners subscribe through the lazily created Instance. Mouse and touch
 * are checked independently in the same frame, so both can raise events. Stationary touches only
 * record the position and raise nothing.
 */
using Welnora.Core.Utils;
using System;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static InputManager _instance;
    /// <summary>
    /// Each event starts with an empty delegate, so the private raisers can invoke it without a
    /// null check even when nobody listens.
    /// </summary>
    public event Action<Vector2> MoveEvent = delegate { };
    public event Action<Vector2> MoveEndEvent = delegate { };
    public event Action<Vector2> MoveStartEvent = delegate { };

    public static InputManager Instance
    {
        get
        {
            // On first access with none stored, a new GameObject named InputManager is created to
            // host the component.
            if (_instance == null)
            {
                _instance = new GameObject("InputManager").AddComponent<InputManager>();
            }
            return _instance;
        }
    }

    private Vector2 _currentPos;
    private Vector2 _startPos;
    private float _delta;
    private bool _touchEventActive;

    private void Update()
    {
        // The else-if order gives the press priority: a press frame raises only the start event,
        // and move is raised only on held frames with no press or release.
        if (Input.GetMouseButtonDown(0))
        {
            BeginTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            EndTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            MoveTouch(Input.mousePosition);
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // Only the first touch is read; a Canceled phase falls through the switch and raises
            // no end event.
            switch (touch.phase)
            {
                case TouchPhase.Ended:
                    EndTouch(touch.position);
                    break;
                case TouchPhase.Moved:
                    MoveTouch(touch.position);
                    break;
                case TouchPhase.Stationary:
                    StationaryTouch(touch.position);
                    break;
                case TouchPhase.Began:
                    BeginTouch(touch.position);
                    break;
            }
        }
    }

    private void StationaryTouch(Vector2 position)
    {
        _currentPos = position;
    }

    private void EndTouch(Vector2 position)
    {
        MoveEndEvent(position);
    }

    private void MoveTouch(Vector2 position)
    {
        MoveEvent(position);
    }

    private void BeginTouch(Vector2 position)
    {
        MoveStartEvent(position);
    }
}

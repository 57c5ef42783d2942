/*
 * Fires OnClick as soon as a pointer goes down on this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System;

public class TouchButton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// The empty default handler keeps the event non-null, so it can be raised without a check.
    /// </summary>
    public event Action OnClick = () => { };

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClick();
    }
}

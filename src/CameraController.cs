/*
 * Slides the camera to a local z of 0 over one second, then follows the target along z while
 * keeping x and y where the slide ended. A zero offset turns following off, and
 * ResetCameraPosition sets it back to zero and restores the local position captured in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour
{
    public GameObject target;
    private Vector3 startPosition;

    private Vector3 _initialPosition;

    private Vector3 offset = Vector3.zero;

    void Awake()
    {
        _initialPosition = transform.localPosition;
    }
    void LateUpdate()
    {
        if (offset != Vector3.zero)
        {
            UpdateBasedOnOffset();
        }
    }

    void UpdateBasedOnOffset()
    {
        if (target != null)
        {
            transform.position = new Vector3(startPosition.x, startPosition.y, target.transform.position.z + offset.z);
        }
    }

    public void StartGameplayAnimation()
    {
        transform.DOLocalMoveZ(0, 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Captured after the slide, so following starts from where the camera already is; only
            // the z part is used later.
            offset = transform.position - target.transform.position;
            startPosition = transform.position;
            GameManager.Instance.StartGameplay();
        }).Play();
    }

    public void ResetCameraPosition()
    {
        offset = Vector3.zero;
        transform.localPosition = _initialPosition;
    }
}

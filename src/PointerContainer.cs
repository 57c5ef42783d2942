/*
 * Hidden in Awake and shown on level start, the container follows its target along z only, keeping
 * the z gap measured in its first LateUpdate. Its own x and y stay fixed.
 */
using DG.Tweening;
using UnityEngine;

public class PointerContainer : MonoBehaviour {
    public GameObject target;
    private Vector3 offset = Vector3.zero;

    private void Awake() {
        Hide();
    }

    // Start is called before the first frame update
    private void Start() {
        AddListeners();
    }

    // Update is called once per frame
    private void LateUpdate() {
        // The offset is measured lazily, once both objects are placed; an offset of exactly zero
        // is simply measured again each frame.
        if (offset == Vector3.zero) {
            offset = transform.position - target.transform.position;
        }

        UpdateBasedOnOffset();
    }

    private void AddListeners() {
        GameManager.Instance.LevelStartEvent += OnLevelStartEvent;
    }

    private void OnLevelStartEvent() {
        Show();
    }

    public void Hide() {
        transform.gameObject.SetActive(false);
    }
    
    public void Show() {
        transform.gameObject.SetActive(true);
    }

    private void UpdateBasedOnOffset() {
        if (target != null) {
            transform.position = new Vector3(transform.position.x,
                transform.position.y, target.transform.position.z + offset.z);
        }
    }
}

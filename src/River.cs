/*
 * Counts Hero-tagged colliders entering its trigger. When the count reaches the sheep manager's
 * TotalCount, it advances the level, plays the perfect animation and hands the sheep to the raft's
 * SheepContainer. It then slides the raft linearly to local z 3.6 over 2 seconds, ends the river
 * move and hides the level text half a second later.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class River : MonoBehaviour {
    public Transform RaftContainer;

    private List<Vector3> _path;
    private int _sheepPassedCount;
    private ParticleSystem _tail;

    public GameObject levelTextGO;

    // Start is called before the first frame update
    void Start() {
        _tail = RaftContainer.Find("Raft/RaftTail").GetComponent<ParticleSystem>();
    }

    void MoveRaft() {
        _tail.Play();
        RaftContainer
            .DOLocalMoveZ(3.6f, 2f)
            .SetEase(Ease.Linear)
            .OnComplete(MoveCompleted)
            .Play();
    }

    private void MoveCompleted() {
        GameplayManager.Instance.SheepManager.EndMoveOnRiver();
        
        DOVirtual.DelayedCall(0.5f, delegate { levelTextGO.SetActive(false); })
            .Play();

    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Hero") {
            _sheepPassedCount++;
            // Equality rather than >= lets the finish run once; later entries push the count past
            // TotalCount.
            if (_sheepPassedCount == GameplayManager.Instance.SheepManager.TotalCount) {
                GameManager.Instance.UpdateLevel();
                GameManager.Instance.ShowPerfectAnimation();
                GameplayManager.Instance.SheepManager.StartMoveOnRiver(RaftContainer.Find("SheepContainer"));

                MoveRaft();
            }
        }
    }
}

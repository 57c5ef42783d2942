/*
 * Start popup: Show resets the camera, fills in the best score and the level number, then
 * displays. A press on the full-area TouchButton waits 0.1 s, then starts the camera's gameplay
 * animation and hides the popup. Awake caches the main camera's CameraController, which both steps
 * use.
 */
using DG.Tweening;
using Welnora.Core.UI;
using Welnora.Core.Utils;
using UnityEngine;
using Profile;
using UnityEngine.UI;

public class StartPopup : Popup
{
    public TouchButton btnEmptySpace;
    public Text LevelText;
    public Text BestScore;

    private CameraController _cameraController;

    public static StartPopup Instance { get; set; }

    public override void Awake()
    {
        // Subscribes before base.Awake runs, so a press is handled once the popup is shown.
        btnEmptySpace.OnClick += OnBtnOkClick;

        Instance = this;
        _cameraController = Camera.main.GetComponent<CameraController>();
        base.Awake();
    }

    private void SetValues(int score)
    {
        BestScore.text = "BEST " + GameState.Instance.CommonStates.GetBestScore();
        // Adds 1, so a CurrentLevel of 0 displays as LEVEL 1.
        var currentLevel = GameManager.Instance.CurrentLevel + 1;
        LevelText.text = "LEVEL  " + currentLevel;
    }

    public void Show(int score)
    {
        _cameraController.ResetCameraPosition();
        SetValues(score);
        base.Show();
    }

    private void OnBtnOkClick()
    {
        // The camera animation and the hide both run together after the 0.1 s delay.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            _cameraController.StartGameplayAnimation();
            Hide("close");
        });
    }
}

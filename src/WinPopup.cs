/*
 * Win popup: Show fills in the score, best score, percent passed, a sheep counter at zero and the
 * completed level number, displays, then counts up a bonus for each sheep. Each counted sheep adds
 * a bonus through ScoreManager and refreshes the counter and score text. The continue button
 * restarts the level through GameManager and hides the popup. Awake registers the static Instance
 * and starts the popup hidden.
 */
using DG.Tweening;
using Welnora.Core.UI;
using UnityEngine;
using Profile;
using UnityEngine.UI;

public class WinPopup : Popup
{
    public Button btnOK;
    public Button btnContinue;
    public Text txtPassedPercent;
    public Text txtScore;
    public Text bestScore;
    public Text txtSheepCount;
    public Text txtLevelComplete;

    private int _sheepIndex;

    public static WinPopup Instance { get; set; }

    private void SetValues(int score)
    {
        // Resetting the counter makes every Show start at x 0, even after an earlier win.
        _sheepIndex = 0;
        txtScore.text = score.ToString();
        bestScore.text = "BEST " + GameState.Instance.CommonStates.GetBestScore();
        // Scales the ratio of current to destination position to a percent, rounds it and clamps
        // it to 0..100.
        var passedPercent =
            Mathf.RoundToInt(
                GameplayManager.Instance.ScoreManager.CurrentPosition /
                GameplayManager.Instance.ScoreManager.DestinationPosition * 100);
        passedPercent = Mathf.Clamp(passedPercent, 0, 100);
        txtPassedPercent.text = passedPercent + "% PASSED";
        txtSheepCount.text = "x " + _sheepIndex;
        txtLevelComplete.text = "LEVEL " + (GameManager.Instance.CurrentLevel + 1) + "\n COMPLETE";
    }

    public void Show(int score)
    {
        SetValues(score);
        base.Show();
        // The count-up starts after base.Show, so the bonuses tick visibly on the open popup.
        CountUp();
    }

    private void CountUp()
    {
        // After a 0.5 s delay, the sequence runs one 0.1 s delayed call per sheep, one after
        // another; for example, 4 sheep finish about 0.9 s after Show.
        var sequence = DOTween.Sequence();
        sequence.SetDelay(.5f);
        // TotalCount is read while the sequence is built, so later changes to it do not add or
        // remove steps.
        for (var i = 0; i < GameplayManager.Instance.SheepManager.TotalCount; i++)
        {
            sequence.Append(DOVirtual.DelayedCall(.1f, () => AddSheepBonus()));
        }

        sequence.Play();
    }

    private void AddSheepBonus()
    {
        _sheepIndex++;
        GameplayManager.Instance.ScoreManager.AddOneSheepBonus();
        txtSheepCount.text = "x " + _sheepIndex;
        // Reads the score back from ScoreManager, so the text includes every bonus added so far.
        txtScore.text = GameplayManager.Instance.ScoreManager.GetScore().ToString();
    }

    public override void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
        btnContinue.onClick.AddListener(OnBtnOkClick);
        base.Awake();
    }

    public override void Hide(string exitCode = "close")
    {
        base.Hide(exitCode);
    }

    private void OnBtnOkClick()
    {
        GameManager.Instance.RestartLevel();
        Hide("close");
    }
}

/*
 * Loss popup: Show fills in the score, best score, percent of the level passed and the level
 * number, then displays. Its OK button asks UIManager for GameplayNextLevel and hides the popup.
 * Awake registers the static Instance and starts the popup hidden.
 */
using Welnora.Core.UI;
using Profile;
using UnityEngine;
using UnityEngine.UI;

public class LosePopup : Popup
{
    public Button btnOK;
    public Text txtPassedPercent;
    public Text txtScore;
    public Text txtLevel;
    public Text bestScore;

    public static LosePopup Instance { get; set; }

    private void SetValues(int score)
    {
        txtScore.text = score.ToString();
        bestScore.text = "BEST: " + GameState.Instance.CommonStates.GetBestScore();
        // Scales the ratio of current to destination position to a percent and rounds it; the
        // clamp keeps the text between 0 and 100, for example when the position passes the
        // destination.
        var passedPercent = Mathf.RoundToInt(
            GameplayManager.Instance.ScoreManager.CurrentPosition /
            GameplayManager.Instance.ScoreManager.DestinationPosition * 100);
        passedPercent = Mathf.Clamp(passedPercent, 0, 100);
        txtPassedPercent.text = passedPercent + "% PASSED";
        // Adds 1, so a CurrentLevel of 0 displays as LEVEL 1.
        txtLevel.text = "LEVEL " + (GameManager.Instance.CurrentLevel + 1);
    }

    public void Show(int score)
    {
        SetValues(score);
        // Labels are filled before base.Show, so the popup never appears with old values.
        base.Show();
    }

    public override void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
        btnOK.onClick.AddListener(OnBtnOkClick);
        base.Awake();
    }

    private void OnBtnOkClick()
    {
        UIManager.Instance.GameplayNextLevel();
        Hide("close");
    }
}

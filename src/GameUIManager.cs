/*
 * Acts as the scene's in-game HUD. Awake registers it as the static Instance and finds the
 * progress bar and the three top-bar texts by child name. Every LateUpdate rewrites the score,
 * best score and level from GameplayManager, GameState and GameManager. The Show and Hide methods
 * only toggle the top bar's visibility.
 */
using DefaultNamespace.Managers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Profile;

public class GameUIManager : MonoBehaviour
{
    public static GameUIManager Instance { get; private set; }

    public ProgressBar ProgressBar { get; set; }

    public Transform topBar;

    public PerfectAnimation PerfectAnimation;

    private Text txtScore;
    private Text txtBestScore;
    private Text txtLevel;

    private void Awake()
    {
        // A later Awake of another instance overwrites this, and other code reaches the HUD
        // through it.
        Instance = this;
        
        // The child names must match the hierarchy. Otherwise Find returns null and the
        // GetComponent call throws a NullReferenceException.
        ProgressBar = transform.Find("ProgressBar").GetComponent<ProgressBar>();
        txtScore = topBar.Find("Score").GetComponent<Text>();
        txtBestScore = topBar.Find("BestScore").GetComponent<Text>();
        txtLevel = topBar.Find("Level").GetComponent<Text>();
    }

    public void ShowTopBar()
    {
        topBar.gameObject.SetActive(true);
    }

    public void HideTopBar()
    {
        topBar.gameObject.SetActive(false);
    }

    void UpdateTopBar()
    {
        UpdateScore();
        UpdateBestScore();
        UpdateLevelText();
    }

    void UpdateLevelText()
    {
        // The level index is zero-based, so level 0 is shown as "LEVEL 1".
        txtLevel.text = "LEVEL " + (GameManager.Instance.CurrentLevel + 1);
    }

    void UpdateBestScore()
    {
        txtBestScore.text = "BEST " + GameState.Instance.CommonStates.GetBestScore();
    }

    void UpdateScore()
    {
        // The shown score is the banked score plus the running score of the current level.
        txtScore.text = (GameplayManager.Instance.ScoreManager.GetScore() +
                         GameplayManager.Instance.ScoreManager.CalculateCurrentLevelScore()).ToString();
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so the texts show this frame's values.
    /// </summary>
    void LateUpdate()
    {
        UpdateTopBar();
    }

    public void ShowPerfectAnimation()
    {
        PerfectAnimation.ShowPerfectAnimation();
    }
}

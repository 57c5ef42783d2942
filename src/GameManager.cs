/*
 * Runs the level lifecycle. StartLevel loads the saved level number and builds it through
 * GameplayManager, and StartGameplay marks play as running. LevelComplete or LevelFail then ends
 * the level by scoring, updating the UI and saving progress. RestartLevel clears the road,
 * obstacles, mushrooms and sheep before StartLevel rebuilds the saved level. Each start,
 * completion and failure is reported as a GameAnalytics progression event.
 */
using System;
using UnityEngine;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private Gameplay.Level.Config _config;
    private bool _isFirstTimePlay;

    /// <summary>
    /// Each event starts with an empty handler, so Invoke never runs on null.
    /// </summary>
    public event Action LevelCompleteEvent = () => { };
    public event Action LevelStartEvent = () => { };
    public event Action StartGameplayEvent = () => { };

    public bool LevelLose { get; private set; }
    public bool LevelWin { get; private set; }
    public int CurrentLevel { get; set; }
    public bool IsPlaying { get; set; }
    public GameplayManager GameplayManager { get; set; }

    public void Awake()
    {
        // Only the first instance sets Instance, the frame rate and analytics, but the lookup and
        // state reset below run for every instance.
        if (Instance == null)
        {
            Instance = this;
            Application.targetFrameRate = 60;
            GameAnalytics.Initialize();
        }

        GameplayManager = GameObject.Find("GameplayManager").GetComponent<GameplayManager>();
        _config = new Gameplay.Level.Config();
        _isFirstTimePlay = true;
    }

    private void Start()
    {
        StartLevel();
    }

    private void Update()
    {
        // Runs once, on the first frame after the road has rendered.
        if (_isFirstTimePlay && GameplayManager.RoadManager.IsRendered())
        {
            _isFirstTimePlay = false;
            UIManager.Instance.GameInit();
            GameplayManager.PointerContainer.Show();
        }
    }

    public void LevelComplete()
    {
        SendTrackEvent(GAProgressionStatus.Complete);
        GameUIManager.Instance.HideTopBar();
        LevelCompleteEvent.Invoke();
        LevelWin = true;
        // Saves CurrentLevel + 1 but leaves CurrentLevel unchanged, so winning level 3 stores 4,
        // which the next StartLevel loads.
        SetCurrentLevel();
        GameplayManager.ScoreManager.AddCurrentLevelScore();
        // Inside this class the bare name GameplayManager means the property, so global:: is
        // needed to reach the type's static Instance.
        UIManager.Instance.GameComplete(global::GameplayManager.Instance.ScoreManager.GetScore());
        IsPlaying = false;
    }

    public void RestartLevel()
    {
        GameplayManager.RemoveRoad();
        GameplayManager.RemoveObstacles();
        GameplayManager.RemoveMushrooms();
        GameplayManager.RemoveSheeps();
        StartLevel();
    }

    public void LevelFail()
    {
        global::GameplayManager.Instance.PointerContainer.Hide();
        GameUIManager.Instance.HideTopBar();
        LevelLose = true;
        LevelCompleteEvent.Invoke();
        GameplayManager.ScoreManager.AddCurrentLevelScore();
        int score = GameplayManager.ScoreManager.GetScore();
        // Only a strictly higher score replaces the best score.
        if (score > Profile.GameState.Instance.CommonStates.GetBestScore())
        {
            Profile.GameState.Instance.CommonStates.SetBestScore(score);
        }
        UIManager.Instance.GameFail(score);
        GameplayManager.RemoveSheeps();
        // Sent before ResetTotalScore, so the Fail event carries the score just shown.
        SendTrackEvent(GAProgressionStatus.Fail);
        GameplayManager.ScoreManager.ResetTotalScore();
        IsPlaying = false;
    }

    public void StartGameplay()
    {
        IsPlaying = true;
        StartGameplayEvent.Invoke();
        GameUIManager.Instance.ShowTopBar();
    }

    public void StartLevel()
    {
        CurrentLevel = GetCurrentLevel();
        SendTrackEvent(GAProgressionStatus.Start);
        UIManager.Instance.StartGame(global::GameplayManager.Instance.ScoreManager.GetScore());
        GameplayManager.Init(_config.GetLevel(CurrentLevel));
        LevelStartEvent.Invoke();
        // The flags are cleared after LevelStartEvent fires, so its handlers still see the
        // previous outcome.
        LevelWin = false;
        LevelLose = false;
    }

    private int GetCurrentLevel()
    {
        return Profile.GameState.Instance.CommonStates.GetCurrentLevel();
    }

    private void SetCurrentLevel()
    {
        Profile.GameState.Instance.CommonStates.SetCurrentLevel(CurrentLevel + 1);
    }

    public void ShowPerfectAnimation()
    {
        GameUIManager.Instance.ShowPerfectAnimation();
    }

    private void SendTrackEvent(GAProgressionStatus type)
    {
        // Level 4 is reported as "lvl_4" under "game", along with the current total score.
        GameAnalytics.NewProgressionEvent(type, "game", "lvl_" + CurrentLevel, global::GameplayManager.Instance.ScoreManager.GetScore());
    }

    public void UpdateLevel()
    {
        SetCurrentLevel();
    }
}

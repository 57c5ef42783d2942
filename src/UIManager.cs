/*
 * Singleton that routes game events to popups. Start, win and lose each show their popup with the
 * score. GameInit hides the start blocker, and GameplayNextLevel calls GameManager.RestartLevel.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject StartBlocker;

    public static UIManager Instance { get; private set; }

    /// <summary>
    /// Instance is set in Awake, so other components reach it only after this object has woken.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        InitPopups();
    }

    private void InitPopups()
    {
    }

    public void GameInit()
    {
        StartBlocker.SetActive(false);
    }

    public void StartGame(int score)
    {
        StartPopup.Instance.Show(score);
    }

    public void GameComplete(int score)
    {
        WinPopup.Instance.Show(score);
    }

    public void GameFail(int score)
    {
        LosePopup.Instance.Show(score);
    }

    public void GameplayNextLevel()
    {
        GameManager.Instance.RestartLevel();
    }
}

/*
 * Keeps a running total across levels; each level's score comes from how far the first remaining
 * sheep has advanced along z, optionally plus 20 per surviving sheep.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private int _totalScore;
    private const int OneSheepBonus = 20;

    public float DestinationPosition { get; private set; }
    public float CurrentPosition { get; private set; }

    public void AddCurrentLevelScore()
    {
        _totalScore += CalculateCurrentLevelScore();
    }
    public void AddCurrentLevelScoreWithBonus()
    {
        // Five survivors, for example, add 100 on top of the distance score.
        _totalScore += CalculateCurrentLevelScore() + OneSheepBonus * GameplayManager.Instance.SheepManager.TotalCount;
    }

    public void ResetTotalScore()
    {
        _totalScore = 0;
    }

    public int CalculateCurrentLevelScore()
    {
        InitScoreData();
        // One point per 10 units beyond z 80, rounded and never negative: z 235 gives 15.5,
        // rounded to 16; z 60 gives 0.
        return Mathf.RoundToInt(Mathf.Clamp((CurrentPosition - 80) / 10, 0, float.PositiveInfinity));
    }

    public int GetScore()
    {
        return _totalScore;
    }

    public void AddOneSheepBonus()
    {
        _totalScore += OneSheepBonus;
    }

    private void InitScoreData()
    {
        Transform sheep = GameplayManager.Instance.SheepManager.GetFirstSheep();
        // With no sheep left, the positions keep their last read values.
        if (sheep != null)
        {
            var sheepComponent = sheep.GetComponent<Sheep>();
            DestinationPosition = sheepComponent.GetDestinationPosition();
            CurrentPosition = sheepComponent.GetCurrentPosition();
        }
    }
}

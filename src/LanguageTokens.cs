/// <summary>
/// Localized text keys with explicit ids whose leading digit groups them by screen: common 1xxxx,
/// level start 2xxxx, level end 3xxxx, language popup 4xxxx, rate dialog 5xxxx.
/// </summary>
public enum LanguageTokens : int
{
    Common_RestoreIAP = 10001,
    Common_RestoreClose = 10002,
    Common_RateText = 10003,
    LevelStartPopup_TextHint = 20001,
    LevelEndPopup_TextGameOver = 30001,
    LevelEndPopup_BestScoreText = 30002,
    LevelEndPopup_ScoreText = 30003,
    LevelEndPopup_BtnShareText = 30004,
    LanguagePopup_Title = 40001,
    RateUs_ButtonNotNow = 50001,
    RateUs_ButtonRateNow = 50002,
    RateUs_Title = 50003,
    RateUs_Message = 50004
}

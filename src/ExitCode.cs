/// <summary>
/// Named exit outcomes for UI actions, with Close as zero, the default value.
/// </summary>
public enum ExitCode
{
    Close,
    Play,
    Next,
    Home,
    Resume,
    Settings,
    Buy,
    Restart,
    Retry,
    Update,
    Continue,
    Save,
    ShowAd,
}

/*
 * Tests how the screen's aspect chooses the camera's field of view and the canvas matching, and
 * how LocalizationManager picks, saves and announces a language. FitTo builds a fresh scene on
 * each call through TestGame.Scene, so each screen size is judged on its own. The language tests
 * start from empty PlayerPrefs through TestGame.ClearProgress and put the process culture back
 * afterwards.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Xunit;

public class ScreenAndLanguageTests
{
    /// <summary>Loads a camera with CameraSizeSetter and a canvas with CanvasScaleSetter on a screen of that size.</summary>
    private static (Camera camera, CanvasScaler canvas) FitTo(int width, int height)
    {
        Camera camera = null;
        CanvasScaler canvas = null;
        TestGame.Scene(() =>
        {
            camera = TestGame.MainCamera(Vector3.zero, Vector3.zero);
            var sizeSetter = camera.gameObject.AddComponent<CameraSizeSetter>();
            // Distinct sizes let the assertions tell which branch ran: 50 means wide and 70 means
            // tall.
            sizeSetter.sizeForWideDevices = 50;
            sizeSetter.sizeForTallDevices = 70;
            canvas = new GameObject("Canvas", typeof(CanvasScaler), typeof(CanvasScaleSetter)).GetComponent<CanvasScaler>();
            Screen.SetResolution(width, height, true);
        });
        return (camera, canvas);
    }

    [Fact]
    public void ScreenFittingTellsWideFromTallWithTheThresholdCountingAsWide()
    {
        var tall = FitTo(1125, 2436);
        Assert.Equal(70, tall.camera.fieldOfView);
        Assert.Equal(0, tall.canvas.matchWidthOrHeight);

        var wide = FitTo(1080, 1920);
        Assert.Equal(50, wide.camera.fieldOfView);
        Assert.Equal(1, wide.canvas.matchWidthOrHeight);

        // 500 by 900 is exactly 5:9, about 0.556, and the test treats it as the boundary. It must
        // come out wide like 1080 by 1920 at 0.5625, while 1125 by 2436 at about 0.462 is tall.
        var threshold = FitTo(500, 900);
        Assert.Equal(50, threshold.camera.fieldOfView);
        Assert.Equal(1, threshold.canvas.matchWidthOrHeight);
        // Puts back the tall default that TestGame.Scene uses, so later code does not inherit the
        // boundary size.
        Screen.SetResolution(1125, 2436, true);
    }

    [Fact]
    public void LanguageIsReadFromTheSavedChoiceAndDefaultFollowsTheSystem()
    {
        TestGame.ClearProgress();
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // The choice is saved as the enum's integer, and Init prefers a saved specific
            // language over the system culture.
            PlayerPrefs.SetInt("SelectedLanguageCode", (int)Language.Japanese);
            LocalizationManager.Init();
            Assert.Equal(Language.Japanese, LocalizationManager.CurrentLanguage);
            // Japanese sets IsNotLatino, and French clears it below.
            Assert.True(LocalizationManager.IsNotLatino);

            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            // Choosing Default picks the language from CurrentCulture, here fr-FR to French, but
            // saves Default itself, so later starts keep following the system.
            LocalizationManager.ChangeLanguage(Language.Default);
            Assert.Equal(Language.French, LocalizationManager.CurrentLanguage);
            Assert.False(LocalizationManager.IsNotLatino);
            Assert.Equal((int)Language.Default, PlayerPrefs.GetInt("SelectedLanguageCode", 0));

            // A culture with no matching language falls back to Default.
            CultureInfo.CurrentCulture = new CultureInfo("hy-AM");
            LocalizationManager.Init();
            Assert.Equal(Language.Default, LocalizationManager.CurrentLanguage);
        }
        finally
        {
            // Restoring the culture in finally keeps a failed assertion from leaking fr-FR or
            // hy-AM into later tests.
            CultureInfo.CurrentCulture = culture;
        }

        Assert.Equal("en", LocalizationManager.GetLanguageCode(Language.Default));
        Assert.Equal("auto", LocalizationManager.GetLanguageCode(Language.Auto));
        Assert.Equal("pt-BR", LocalizationManager.GetLanguageCode(Language.PortugueseBr));
        Assert.Equal("zh-CN", LocalizationManager.GetLanguageCode(Language.Chinese));
    }

    [Fact]
    public void ChangingTheLanguageRaisesTheEventOnceATenthOfASecondLater()
    {
        TestGame.ClearProgress();
        // Frames run before the handler is attached, so anything queued earlier has time to fire
        // and is not counted.
        TestGame.Scene(() => { });
        Engine.RunSeconds(0.2f);
        int events = 0;
        System.Action count = () => events++;
        LocalizationManager.LanguageChangedEvent += count;

        LocalizationManager.ChangeLanguage(Language.English);
        // 0.08 s is under the 0.1 s delay, so nothing has fired yet; by 0.58 s it must have fired
        // exactly once.
        Engine.RunSeconds(0.08f);
        Assert.Equal(0, events);
        Engine.RunSeconds(0.5f);
        Assert.Equal(1, events);
        LocalizationManager.LanguageChangedEvent -= count;
    }

    [Fact]
    public void LocalizerListensToLanguageChangesUntilDestroyed()
    {
        // The event is a non-public static field, so reflection reads its delegate and the
        // invocation list gives the number of subscribers.
        var field = typeof(LocalizationManager).GetField("LanguageChangedEvent", BindingFlags.Static | BindingFlags.NonPublic);
        int Listeners() => ((System.Delegate)field.GetValue(null)).GetInvocationList().Length;
        int before = Listeners();
        GameObject text = null;
        TestGame.Scene(() => text = new GameObject("Title", typeof(Text), typeof(Localizer)));
        Assert.Equal(before + 1, Listeners());

        // Object.Destroy takes effect at the end of a frame, so a frame must run before the
        // Localizer's unsubscribe shows.
        Object.Destroy(text);
        Engine.Frame();
        Assert.Equal(before, Listeners());
    }
}

/*
 * Drives the studio library through the test engine. Each test builds objects inside
 * TestGame.Scene, advances time with Engine.Frame or Engine.RunSeconds, feeds Input or Commands,
 * and asserts on raised events and object state. Profile tests call TestGame.ClearProgress first
 * and then load a fresh UserProfile, so they assert on what reached storage rather than what
 * stayed in memory. Listeners on static events are removed in finally blocks so they do not carry
 * into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Welnora.Core.InputControl;
using Welnora.Core.Persistance;
using Welnora.Core.Platformer2D;
using Welnora.Core.Profile;
using Welnora.Core.Utils;
using Welnora.Core.Utils.OldUI;
using Welnora.Utils;
using Xunit;

/// <summary>The studio's library as a game would use it.</summary>
public class LibraryTests
{
    /// <summary>A game's inventory: Inventory's constructor is protected.</summary>
    private class CoinInventory : Inventory
    {
        public CoinInventory(UserProfile userProfile) : base(userProfile) { }

        /// <summary>
        /// Seeds 10 coins, so giving 5 below gives a balance of 15.
        /// </summary>
        protected override void SetupCurrencies() => _userProfile.GetPersitable<InventoryData>().AddCurrency("coins", 10);
    }

    /// <summary>
    /// With these flags GetField finds only non-public instance fields declared on the runtime
    /// type. If no field matches, it returns null and SetValue throws.
    /// </summary>
    private static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Each call builds and loads a new profile, so the caller sees only state that was persisted.
    /// </summary>
    private static UserProfile LoadedProfile()
    {
        var profile = new UserProfile();
        profile.LoadProfile();
        return profile;
    }

    [Fact]
    public void InventoryGivesAndTakesCurrencyClampedAtZeroAndSavesIt()
    {
        TestGame.ClearProgress();
        var profile = LoadedProfile();
        var coins = new CoinInventory(profile);
        var changed = new List<string>();
        // The delegate is kept in a variable so that exactly the same one can be removed from the
        // static event in the finally block.
        Action<string> listener = changed.Add;
        Inventory.CurrencyBalanceChanged += listener;
        try
        {
            coins.GiveCurrency("coins", 5);
            Assert.Equal(15, coins.GetCurrencyBalance("coins"));
            // Taking 20 from a balance of 15 clamps the balance to 0 instead of taking it to -5.
            coins.TakeCurrency("coins", 20);
            Assert.Equal(0, coins.GetCurrencyBalance("coins"));
            // Each change raises one event carrying the currency name.
            Assert.Equal(new[] { "coins", "coins" }, changed);
            // A currency that was never set up throws both when giving it and when reading it.
            Assert.Throws<Exception>(() => coins.GiveCurrency("gems", 1));
            Assert.Throws<Exception>(() => coins.GetCurrencyBalance("gems"));
        }
        finally
        {
            Inventory.CurrencyBalanceChanged -= listener;
        }

        // The clamped 0 survives the reload. AddCurrency on an existing key leaves its amount
        // alone, so the read still gives 0 and not 99.
        var reloaded = LoadedProfile().GetPersitable<InventoryData>();
        reloaded.AddCurrency("coins", 99);
        Assert.Equal(0, reloaded.GetCurrencyAmmount("coins"));
    }

    [Fact]
    public void ProfileDataKeepsTypedValuesAndLevelsAcrossALoad()
    {
        TestGame.ClearProgress();
        var profile = LoadedProfile();
        var states = profile.GetPersitable<CommonStatesData>();
        // An int and a bool share the key "key", yet the float read gets its default back, so each
        // type keeps its own values.
        states.SetInt("key", 3);
        states.SetBool("key", true);
        states.SetString("name", "flock");
        Assert.Equal(1.5f, states.GetFloat("key", 1.5f));
        // Levels stays null until the first entry is added.
        Assert.Null(profile.GetPersitable<ProgressData>().Levels);
        profile.GetPersitable<ProgressData>().AddLevelData(new LevelData("1", 50, 3));
        // Both entries with id "1" are kept in order rather than merged, as the scores 50 and 70
        // below show.
        profile.GetPersitable<ProgressData>().AddLevelData(new LevelData("1", 70, 2));
        // Each data type is saved with its own call before the reload reads it back.
        profile.SavePersistable<CommonStatesData>();
        profile.SavePersistable<ProgressData>();

        var reloaded = LoadedProfile();
        Assert.Equal(3, reloaded.GetPersitable<CommonStatesData>().GetInt("key", 0));
        Assert.True(reloaded.GetPersitable<CommonStatesData>().GetBool("key", false));
        Assert.Equal("flock", reloaded.GetPersitable<CommonStatesData>().GetString("name", null));
        var levels = reloaded.GetPersitable<ProgressData>().Levels;
        Assert.Equal(new[] { 50, 70 }, levels.Select(l => l.Score));
        Assert.Equal("1", levels[1].Id);
        Assert.Equal(2, levels[1].Stars);

        // The reset reaches storage too, since a fresh load sees null Levels again.
        reloaded.ResetPersistable<ProgressData>();
        Assert.Null(LoadedProfile().GetPersitable<ProgressData>().Levels);
    }

    /// <summary>
    /// Places an orthographic camera at z -10 looking at the origin, adds one SwipeControl, and
    /// runs a frame so the control has started before any drag.
    /// </summary>
    private static SwipeControl SwipeScene()
    {
        SwipeControl swipe = null;
        TestGame.Scene(() =>
        {
            var camera = TestGame.MainCamera(new Vector3(0, 0, -10), Vector3.zero);
            camera.orthographic = true;
            swipe = new GameObject("Swipe", typeof(SwipeControl)).GetComponent<SwipeControl>();
        });
        Engine.Frame();
        return swipe;
    }

    [Fact]
    public void SwipeControlRaisesTheDirectionsOfAQuickSwipeAndDragWhileHeld()
    {
        var swipe = SwipeScene();
        var raised = new List<string>();
        swipe.UP += s => raised.Add("UP");
        swipe.DOWN += s => raised.Add("DOWN");
        swipe.LEFT += s => raised.Add("LEFT");
        swipe.RIGHT += s => raised.Add("RIGHT");
        swipe.ANY += s => raised.Add("ANY");
        swipe.DRAG += s => raised.Add("DRAG");

        // A 0.2 s drag of +300 x and -300 y screen pixels counts as a swipe and raises ANY, then
        // RIGHT, then DOWN, with DRAG raised while the pointer is held.
        Commands.Drag(new Vector2(500, 1000), new Vector2(800, 700), 0.2f);
        Assert.Contains("DRAG", raised);
        Assert.Equal(new[] { "ANY", "RIGHT", "DOWN" }, raised.Where(r => r != "DRAG"));

        raised.Clear();
        // The reverse drag gives LEFT and UP, so the sign on each axis picks the direction.
        Commands.Drag(new Vector2(800, 700), new Vector2(500, 1000), 0.2f);
        Assert.Equal(new[] { "ANY", "LEFT", "UP" }, raised.Where(r => r != "DRAG"));

        raised.Clear();
        // A 300-pixel drag over 0.8 s raises DRAG but no ANY, so a slow drag is not taken as a
        // swipe.
        Commands.Drag(new Vector2(500, 1000), new Vector2(800, 1000), 0.8f);
        Assert.DoesNotContain("ANY", raised);
        Assert.Contains("DRAG", raised);
    }

    [Fact]
    public void TouchManagerTellsSingleFromDoubleTouchesWhileEnabled()
    {
        TouchManager touches = null;
        TestGame.Scene(() => touches = new GameObject("Touch", typeof(TouchManager)).GetComponent<TouchManager>());
        var raised = new List<string>();
        touches.SingleTouch += () => raised.Add("single");
        touches.DoubleTouch += () => raised.Add("double");
        // Holds the button for one frame, releases it, then lets secondsAfter pass before
        // returning.
        void Press(float secondsAfter)
        {
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.SetMouseButton(0, false);
            Engine.RunSeconds(secondsAfter);
        }

        // isEnabled starts false, so this press raises nothing.
        Press(0.1f);
        Assert.Empty(raised);
        touches.isEnabled = true;
        // The first press is single and the second, 0.1 s after it, is double. The third comes 0.5
        // s after the second and is single again.
        Press(0.1f);
        Press(0.5f);
        Press(0.5f);
        Assert.Equal(new[] { "single", "double", "single" }, raised);
    }

    [Fact]
    public void TiledPlatformsGetOneColliderPerRunOfTilesSplitAtGaps()
    {
        TiledPlatformManager manager = null;
        TestGame.Scene(() =>
        {
            // The manager loads the collider template from this resource path, and the path shows
            // up as the name of each platform's first child.
            var template = new GameObject("PlatformCollider", typeof(BoxCollider2D), typeof(PlatformCollider));
            Resources.Register("Platforms/PlatformCollider", template);
            manager = new GameObject("Level", typeof(TiledPlatformManager)).GetComponent<TiledPlatformManager>();
            // Tiles are listed out of order. They form the runs x 0 to 2 and x 5 to 6 on row 0,
            // plus x 10 to 11 on row 2, split by the gap at x 3 to 4 and by the change of row.
            foreach (var (x, y) in new[] { (6, 0), (0, 0), (1, 0), (2, 0), (5, 0), (10, 2), (11, 2) })
            {
                var tile = new GameObject("Tile" + x + "_" + y);
                tile.transform.SetParent(manager.transform, false);
                tile.transform.localPosition = new Vector3(x, y, 0);
            }
        });

        manager.Init();
        // ScaleX equals each run's tile count (3, 2, 2). The second run's collider sits at its
        // first tile, x 5.
        Assert.Equal(new[] { 3f, 2f, 2f }, manager.PlatformColliders.Select(c => c.ScaleX));
        Assert.Equal(new Vector3(5, 0, 0), manager.PlatformColliders[1].Parts[0].transform.position);
        Assert.Equal(3, manager.Platforms.Count);
        var platform = manager.Platforms[0];
        Assert.Equal("Platform", platform.name);
        // Each platform lists its collider first, then its tiles in x order.
        Assert.Equal(new[] { "Platforms/PlatformCollider", "Tile0_0", "Tile1_0", "Tile2_0" }, platform.transform.GetChildList().Select(t => t.name));
        // Calling Init a second time on the same manager throws.
        Assert.Throws<UnityException>(() => manager.Init());
    }

    [Fact]
    public void PopupManagerShowsSwapsAndKeepsTheBlockerWithModalPopups()
    {
        Popup first = null, second = null;
        PopupManager manager = null;
        TestGame.Scene(() =>
        {
            // As the assertions show, shown popups are reparented under the object named
            // PopupCanvas, and its child Blocker is switched on or off.
            var canvas = new GameObject("PopupCanvas");
            new GameObject("Blocker").transform.SetParent(canvas.transform, false);
            manager = new GameObject("Popups", typeof(PopupManager)).GetComponent<PopupManager>();
            first = new GameObject("First", typeof(Popup)).GetComponent<Popup>();
            second = new GameObject("Second", typeof(Popup)).GetComponent<Popup>();
            // Makes the second popup non-modal through its private field, so the blocker goes off
            // when it replaces the modal first popup.
            SetField(second, "_isModal", false);
        });
        var blocker = GameObject.Find("PopupCanvas").transform.Find("Blocker").gameObject;
        var ended = new List<string>();
        first.HideEnd += p => ended.Add(p.name + " " + p.ExitCode);
        // Popups stay inactive until shown.
        Assert.False(first.gameObject.activeSelf);

        manager.Show(first);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal("PopupCanvas", first.transform.parent.name);
        Assert.True(blocker.activeSelf);

        // Swap hides the first popup with ExitCode Close, which raises HideEnd, and then shows the
        // second.
        manager.Swap(first, second);
        Assert.Equal(new[] { "First Close" }, ended);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);
        Assert.False(blocker.activeSelf);

        // Without an Animator, Hide records the exit code and deactivates the popup at once.
        second.Hide(ExitCode.Play);
        Assert.Equal(ExitCode.Play, second.ExitCode);
        Assert.False(second.gameObject.activeSelf);
    }

    [Fact]
    public void APopupWithAnAnimatorLeavesShowingAndHidingToIt()
    {
        Popup popup = null;
        TestGame.Scene(() => popup = new GameObject("Animated", typeof(Animator), typeof(Popup)).GetComponent<Popup>());
        bool shown = false, hidden = false;
        popup.ShowEnd += () => shown = true;
        popup.HideEnd += p => hidden = true;

        // With an Animator, Show and Hide only set the Show and Hide triggers. The popup stays
        // active and neither end event fires, so finishing is left to the animation.
        popup.Show();
        Assert.Equal("Show", popup.GetComponent<Animator>().lastTrigger);
        popup.Hide(ExitCode.Retry);
        Assert.Equal("Hide", popup.GetComponent<Animator>().lastTrigger);
        Assert.True(popup.gameObject.activeSelf);
        Assert.False(shown || hidden);
    }

    [Fact]
    public void QuitGameShowsTheToastOnBackAndQuitsOnASecondBackWithinASecond()
    {
        int quits = 0;
        Action onQuit = () => quits++;
        Application.quitting += onQuit;
        try
        {
            // Creating QuitGame and running its first frame logs the toast's makeText call.
            string start = TestGame.Log(() => TestGame.Scene(() => new GameObject("Quit", typeof(QuitGame))));
            start += TestGame.Log(Engine.Frame);
            Assert.Contains("makeText", start);
            // Presses Escape for one frame, waits secondsAfter, and returns whatever was logged
            // meanwhile.
            string Back(float secondsAfter) => TestGame.Log(() =>
            {
                Input.SetKey(KeyCode.Escape, true);
                Engine.Frame();
                Input.SetKey(KeyCode.Escape, false);
                Engine.RunSeconds(secondsAfter);
            });

            // The first Back shows the toast without quitting.
            Assert.Contains(".show()", Back(1.5f));
            Assert.Equal(0, quits);
            // This Back comes 1.5 s after the first, outside the one-second window, so it only
            // shows the toast again.
            Assert.Contains(".show()", Back(0.5f));
            // This Back comes 0.5 s after the previous one, inside the window, so the toast is
            // cancelled and the application quits once.
            Assert.Contains(".cancel()", Back(0.1f));
            Assert.Equal(1, quits);
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }
}

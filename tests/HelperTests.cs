/*
 * Checks the library's 2D and general helpers one at a time. Tests that need objects build them
 * inside TestGame.Scene, then advance the engine with Engine.Frame or Engine.RunSeconds and
 * compare transforms, events or text against worked values. Screen size is shared static state, so
 * the tests that change the resolution set it back to 1125 by 2436 before they end. SetField
 * writes a private instance field by reflection, to configure a component that has no public
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DefaultNamespace.Managers;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Welnora.Core.Urils;
using Welnora.Core.Utils;
using Xunit;

/// <summary>The library's 2D and plain helpers.</summary>
public class HelperTests
{
    /// <summary>
    /// GetField returns null for an unknown or non-private name, and SetValue on that null then
    /// throws NullReferenceException.
    /// </summary>
    private static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    private static Camera OrthographicCamera()
    {
        var camera = TestGame.MainCamera(new Vector3(0, 0, -10), Vector3.zero);
        // In orthographic mode the camera's half height is orthographicSize at every depth, which
        // the Positioning2D test relies on.
        camera.orthographic = true;
        return camera;
    }

    [Fact]
    public void Primitive2DReadsAndWritesItsTransformIn2D()
    {
        Primitive2D box = null;
        TestGame.Scene(() =>
        {
            var parent = new GameObject("Parent");
            parent.transform.position = new Vector3(10, 0, 1);
            // A 2 by 1 collider and a sprite child give the size and bounds checks something to
            // measure.
            box = new GameObject("Box", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Primitive2D)).GetComponent<Primitive2D>();
            box.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
            box.addChild(new GameObject("Child", typeof(SpriteRenderer)));
            // The parent sits at (10, 0, 1), the offset behind the global values below.
            parent.GetComponent<Transform>().AddChild(box.transform);
        });

        box.z = 4;
        // position sets local x and y and keeps the local z of 4; globally x is 10 + 1 = 11.
        box.position = new Vector2(1, 2);
        Assert.Equal(new Vector3(1, 2, 4), box.transform.localPosition);
        Assert.Equal(new Vector2(11, 2), box.GlobalPosition);
        // Global (12, 3) is local (2, 3); setting x to 5 afterwards gives local (5, 3, 4).
        box.GlobalPosition = new Vector2(12, 3);
        box.x = 5;
        Assert.Equal(new Vector3(5, 3, 4), box.transform.localPosition);
        // Z is the world z: 7 minus the parent's 1 leaves a local z of 6.
        box.Z = 7;
        Assert.Equal(7, box.Z);
        Assert.Equal(6, box.z);
        // Scaling x by 3 turns the 2 by 1 collider into 6 by 1.
        box.ScaleX = 3;
        Assert.Equal(new Vector2(6, 1), box.size);
        Assert.Equal(6, box.width);
        box.getChild("Child").transform.localPosition = new Vector3(0, 2, 0);
        // Box and child each measure 3 by 1 by 1, with centres 2 apart in y, so together they span
        // 3 in x, 1 + 2 = 3 in y and 1 in z.
        Assert.Equal(new Vector3(3, 3, 1), box.bounds.size);

        // The clone keeps the parent, the local position and the named child.
        var copy = box.clone<Primitive2D>();
        Assert.Equal("Parent", copy.parent.name);
        Assert.Equal(box.transform.localPosition, copy.transform.localPosition);
        Assert.NotNull(copy.getChild<SpriteRenderer>("Child"));
    }

    [Fact]
    public void MovementGoesThroughItsWaypointsAndTellsStartAndArrival()
    {
        Movement movement = null;
        TestGame.Scene(() => movement = new GameObject("Walker", typeof(Movement)).GetComponent<Movement>());
        movement.time = 0.5f;
        var events = new List<string>();
        movement.MOVEMENT_STARTED += go => events.Add("started");
        movement.TARGET_REACHED += go => events.Add("reached");

        // Two waypoints walked in one run give a single started event and a single reached event.
        movement.addWaypoint(new Vector2(4, 0));
        movement.addWaypoint(new Vector2(4, 3));
        Engine.RunSeconds(3);
        Assert.Equal(new Vector2(4, 3), movement.GetComponent<Primitive2D>().position);
        Assert.Equal(new[] { "started", "reached" }, events);

        // With no frames run, queueing a waypoint and then clearing adds one more started and
        // reached pair.
        movement.clear();
        movement.addWaypoint(new Vector2(0, 0));
        movement.clear();
        Assert.Equal(new[] { "started", "reached", "started", "reached" }, events);

        // A waypoint queued by an arrival listener when the queue is cleared is kept and walked to.
        Action<GameObject> queueNext = go => movement.addWaypoint(new Vector2(2, 2));
        movement.TARGET_REACHED += queueNext;
        movement.addWaypoint(new Vector2(9, 9));
        movement.clear();
        movement.TARGET_REACHED -= queueNext;
        Engine.RunSeconds(3);
        Assert.Equal(new Vector2(2, 2), movement.GetComponent<Primitive2D>().position);
        // That run adds two pairs: one for the cleared (9, 9) target and one for the walk to (2,
        // 2).
        Assert.Equal(new[] { "started", "reached", "started", "reached", "started", "reached", "started", "reached" }, events);
    }

    [Fact]
    public void ParallaxMovesFartherLayersLess()
    {
        Parallax parallax = null;
        Primitive2D cameraContainer = null;
        TestGame.Scene(() =>
        {
            cameraContainer = new GameObject("CameraContainer", typeof(Primitive2D)).GetComponent<Primitive2D>();
            parallax = new GameObject("Parallax", typeof(Parallax)).GetComponent<Parallax>();
            parallax.parallaxFactor = 2;
            parallax.cameraContainer = cameraContainer;
        });
        var far = new GameObject("Hills");
        parallax.AddObject(new GameObject("Sky"), 0);
        parallax.AddObject(far, 2);

        cameraContainer.x = 10;
        Engine.Frame();
        // The parallax object follows the camera container to x 10, while the depth 2 layer is
        // shifted back by 2.5, half the depth 0 layer's 5.
        Assert.Equal(10, parallax.transform.position.x);
        Assert.Equal(3, parallax.transform.childCount);
        Assert.Equal(-5, parallax.transform.GetChild(1).localPosition.x);
        Assert.Equal(-2.5f, far.transform.parent.localPosition.x);
    }

    [Fact]
    public void Positioning2DFollowsTheViewAndScreenManagerTellsResizes()
    {
        Camera camera = null;
        Positioning2D pinned = null;
        TestGame.Scene(() =>
        {
            camera = OrthographicCamera();
            // The ScreenManager is later found under the name ScreenEvent, not under Screen.
            new GameObject("Screen", typeof(ScreenManager));
            pinned = new GameObject("Pinned", typeof(Positioning2D)).GetComponent<Positioning2D>();
            pinned.transform.position = new Vector3(3, 7, 0);
            // With an orthographic size of 5 and the camera at y 0, the bottom edge is at y -5;
            // only y changes, so x stays at 3.
            pinned.SetToBottom();
        });
        var sizes = new List<ScreenManager.ScreenSizeChangedArgument>();
        GameObject.Find("ScreenEvent").GetComponent<ScreenManager>().ScreenSizeChange += sizes.Add;
        Engine.Frame();
        Assert.Equal(new Vector3(3, -5, 0), pinned.transform.position);

        // Size 8 moves the bottom edge to y -8 after the resize, and the single event carries both
        // sizes and the new orthographic size.
        camera.orthographicSize = 8;
        Screen.SetResolution(2436, 1125, true);
        Engine.RunSeconds(0.05f);
        Assert.Equal(new Vector3(3, -8, 0), pinned.transform.position);
        var change = Assert.Single(sizes);
        Assert.Equal(new Vector2(1125, 2436), change.PreviousSize);
        Assert.Equal(new Vector2(2436, 1125), change.CurrentSize);
        Assert.Equal(8, change.OrthographicSize);
        // Set back to portrait so that later tests start from the same screen.
        Screen.SetResolution(1125, 2436, true);
    }

    [Fact]
    public void ResizeEasesToTheTargetScaleAndStopJumpsThere()
    {
        Resize resize = null;
        TestGame.Scene(() => resize = new GameObject("Grower", typeof(Resize)).GetComponent<Resize>());

        // Halfway through the 0.2 s the scale lies strictly between start and target; after 3 s it
        // equals the target exactly.
        resize.resize(new Vector3(2, 2, 2), 0.2f);
        Engine.RunSeconds(0.1f);
        Assert.InRange(resize.transform.localScale.x, 1.01f, 1.99f);
        Engine.RunSeconds(3);
        Assert.True(resize.transform.localScale == new Vector3(2, 2, 2));

        resize.resize(new Vector3(5, 5, 5), 10);
        // stop ends the 10 s ease at once and sets the target scale.
        resize.stop();
        Assert.Equal(new Vector3(5, 5, 5), resize.transform.localScale);
    }

    [Fact]
    public void PlexTimerElapsesAfterItsDurationOncePerPeriodWhenRepeatable()
    {
        TestGame.Scene(() => { });
        // Both timers last 0.5 s, and only the repeatable one fires more than once.
        var repeating = PlexTimer.Create("Repeating", 0.5f);
        repeating.isRepeatable = true;
        var once = PlexTimer.Create("Once", 0.5f);
        int repeats = 0, onces = 0;
        repeating.Elapsed += () => repeats++;
        once.Elapsed += () => onces++;

        repeating.StartTimer();
        once.StartTimer();
        // Nothing has fired at 0.45 s; by 1.6 s in total the repeating timer has fired at 0.5, 1.0
        // and 1.5, and the other timer once.
        Engine.RunSeconds(0.45f);
        Assert.Equal(0, repeats + onces);
        Engine.RunSeconds(1.15f);
        Assert.Equal(3, repeats);
        Assert.Equal(1, onces);

        // After StopTimer, another second adds no firing.
        repeating.StopTimer();
        Engine.RunSeconds(1);
        Assert.Equal(3, repeats);
    }

    [Fact]
    public void OrientationDependentScaleFollowsTheScreenObserver()
    {
        Transform scaled = null;
        TestGame.Scene(() =>
        {
            var scale = new GameObject("Scaled", typeof(OrientationDependentScale)).GetComponent<OrientationDependentScale>();
            // The private landscape scale is set to 2 by reflection.
            SetField(scale, "_landscapeScale", 2f);
            scaled = scale.transform;
        });
        Engine.Frame();
        // The starting resolution is portrait, so the scale stays 1.
        Assert.Equal(Orientation.Portrait, ScreenObserver.Orientation);
        Assert.Equal(Vector3.one, scaled.localScale);

        // A landscape resolution flips ScreenObserver after one frame and scales the object to 2;
        // going back to portrait restores 1.
        Screen.SetResolution(2436, 1125, true);
        Engine.Frame();
        Assert.Equal(Orientation.Landscape, ScreenObserver.Orientation);
        Assert.Equal(new Vector3(2, 2, 2), scaled.localScale);
        Screen.SetResolution(1125, 2436, true);
        Engine.Frame();
        Assert.Equal(Vector3.one, scaled.localScale);
    }

    [Fact]
    public void UIChildClipperHidesChildrenOutsideTheScreen()
    {
        Transform inside = null, outside = null;
        TestGame.Scene(() =>
        {
            var list = new GameObject("List", typeof(RectTransform), typeof(UIChildClipper));
            // Both items are 100 by 100 at y 500; the one at x 5000 lies past the screen width and
            // the one at 500 lies inside it.
            foreach (var (name, x) in new[] { ("Inside", 500f), ("Outside", 5000f) })
            {
                var item = new GameObject(name, typeof(RectTransform));
                ((RectTransform)item.transform).sizeDelta = new Vector2(100, 100);
                item.transform.SetParent(list.transform, false);
                item.transform.localPosition = new Vector3(x, 500, 0);
            }
            inside = list.transform.GetChild(0);
            outside = list.transform.GetChild(1);
        });

        Engine.RunSeconds(0.25f);
        Assert.True(inside.gameObject.activeSelf);
        Assert.False(outside.gameObject.activeSelf);
        // x 1120 is inside the 1125 pixel wide screen, so the item shows again.
        outside.localPosition = new Vector3(1120, 500, 0);
        Engine.RunSeconds(0.25f);
        Assert.True(outside.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenRenderingOptimizerEnablesCollidersOnlyOnVisibleObjects()
    {
        var objects = new List<GameObject>();
        TestGame.Scene(() =>
        {
            // With the camera at the origin and unrotated, a sprite at z 10 projects to depth 10
            // at the screen centre and counts as visible; at z -10 the depth is negative, so it
            // does not.
            TestGame.MainCamera(Vector3.zero, Vector3.zero);
            foreach (var (name, z) in new[] { ("Ahead", 10f), ("Behind", -10f), ("Gone", 10f) })
            {
                var parent = new GameObject(name, typeof(BoxCollider2D));
                var child = new GameObject("Sprite", typeof(SpriteRenderer));
                child.transform.SetParent(parent.transform, false);
                parent.transform.position = new Vector3(0, 0, z);
                objects.Add(parent);
            }
        });
        var ahead = objects[0].GetComponent<Collider2D>();
        var behind = objects[1].GetComponent<Collider2D>();
        // The third object is destroyed and a frame runs, so UpdateColliders meets a destroyed
        // entry and drops it from the list, leaving two.
        UnityEngine.Object.Destroy(objects[2]);
        Engine.Frame();

        ScreenRenderingOptimizer.UpdateColliders(objects);
        Assert.True(ahead.enabled);
        Assert.False(behind.enabled);
        Assert.Equal(2, objects.Count);
    }

    [Fact]
    public void StatsDisplayShowsTheFramesOfEachSecond()
    {
        StatsDisplay stats = null;
        TestGame.Scene(() => stats = new GameObject("Stats", typeof(StatsDisplay)).GetComponent<StatsDisplay>());
        Assert.NotNull(stats.GetComponent<UnityEngine.UI.Text>());

        Engine.RunSeconds(1.5f);
        // After 1.5 s the text shows one whole second's frame count, expected to be between 59 and
        // 61.
        Assert.InRange(int.Parse(stats.GetComponent<UnityEngine.UI.Text>().text), 59, 61);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectAcrossSceneLoads()
    {
        TestGame.Scene(() => new GameObject("Keeper", typeof(DontDestroyOnLoad)));
        Engine.Frame();
        // Loading another scene keeps Keeper; it is destroyed afterwards so it does not reach the
        // following tests.
        TestGame.Scene(() => new GameObject("Other"));
        var keeper = GameObject.Find("Keeper");
        Assert.NotNull(keeper);
        UnityEngine.Object.Destroy(keeper);
        Engine.Frame();
    }

    [Fact]
    public void UtilParsesEnumsCreatesPrefabsAndComparesByX()
    {
        Assert.True(Util.TryParseEnum("Hard", out ObstacleDifficultyType hard));
        Assert.Equal(ObstacleDifficultyType.Hard, hard);
        // Parsing is case-sensitive, so lowercase "hard" fails.
        Assert.False(Util.TryParseEnum("hard", out ObstacleDifficultyType _));

        TestGame.Scene(() =>
        {
            Resources.Register("Util/Box", new GameObject("Box", typeof(BoxCollider)));
            Resources.Register("Util/Picture", new Texture2D(new byte[0]));
        });
        // Without a name, the new object takes the resource path as its name.
        Assert.Equal("Util/Box", Util.Create("Util/Box").name);
        Assert.Equal("Named", Util.Create<BoxCollider>("Util/Box", "Named").name);
        // That resource is a texture, not a GameObject, so Create throws UnityException.
        Assert.Throws<UnityException>(() => Util.Create("Util/Picture"));

        var left = new GameObject("Left");
        var right = new GameObject("Right");
        right.transform.position = new Vector3(4, 0, 0);
        var sorted = new List<GameObject> { right, left };
        // CompareX orders by x ascending, so 0 comes before 4.
        sorted.Sort(new Util.CompareX());
        Assert.Equal(new[] { left, right }, sorted);
    }

    [Fact]
    public void GenericReadsLooseValues()
    {
        var dictionary = new Dictionary<string, object> { { "name", "flock" }, { "count", "42" } };
        object boxed = dictionary;
        // A dictionary comes back as the same instance; a string gives null.
        Assert.Same(dictionary, boxed.ToDictionaryOrNull());
        Assert.Null("text".ToDictionaryOrNull());
        Assert.Equal("flock", dictionary.GetValue("name"));
        Assert.Equal("flock", dictionary.GetValue<string>("name"));
        // A value of the wrong type gives null, and so does a missing key.
        Assert.Null(dictionary.GetValue<List<string>>("name"));
        Assert.Null(dictionary.GetValue("missing"));
        // ToIntegerOr parses the string "42"; "4.2" and null fall back to the default of 7.
        Assert.Equal(42, dictionary.GetValue("count").ToIntegerOr(7));
        Assert.Equal(7, "4.2".ToIntegerOr(7));
        Assert.Equal(7, ((object)null).ToIntegerOr(7));
    }

    [Fact]
    public void GameObjectExtensionsWalkAndBuildTheHierarchy()
    {
        GameObject root = null;
        TestGame.Scene(() =>
        {
            root = new GameObject("Root");
            root.AddChildren(new List<GameObject> { new GameObject("A", typeof(SpriteRenderer)), new GameObject("B") });
            root.GetChild("A").AddChild(new GameObject("C", typeof(BoxCollider2D)));
        });
        var c = root.GetChild("A/C");

        Assert.Same(root, root.GetChild("A").GetParent());
        Assert.NotNull(root.GetChild<BoxCollider2D>("A/C"));
        Assert.Null(root.GetChild("Missing"));
        Assert.Equal(new[] { "A", "B" }, root.transform.GetChildList().Select(t => t.name));
        // GetBoxSize needs a BoxCollider2D and GetRenderSize needs a renderer; C and A have one
        // each, root has neither, so both calls on root throw.
        Assert.Equal(new Vector2(1, 1), c.GetBoxSize());
        Assert.Throws<Exception>(() => root.GetBoxSize());
        Assert.Equal(new Vector2(1, 1), root.GetChild("A").GetRenderSize());
        Assert.Throws<Exception>(() => root.GetRenderSize());

        c.transform.localPosition = new Vector3(2, 0, 0);
        // Clone keeps the plain name with no suffix, the parent A and the local position.
        var copy = c.Clone();
        Assert.Equal("C", copy.name);
        Assert.Same(root.GetChild("A"), copy.GetParent());
        Assert.Equal(new Vector3(2, 0, 0), copy.transform.localPosition);
    }

    [Fact]
    public void PlexDebugLogsWarningsErrorsAndExceptionMessagesButNotVerboseLines()
    {
        string log = TestGame.Log(() =>
        {
            PlexDebug.Log("verbose");
            PlexDebug.LogWarning("careful");
            PlexDebug.LogError("broken");
            PlexDebug.LogException(new InvalidOperationException("thrown"));
        });
        // The Log line is dropped; warnings and errors get their prefixes, and an exception shows
        // up as an error with its message.
        Assert.DoesNotContain("verbose", log);
        Assert.Contains("Warning: careful", log);
        Assert.Contains("Error: broken", log);
        Assert.Contains("Error: thrown", log);
    }
}

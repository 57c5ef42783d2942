// The engine's part: the scene the game's scripts find by name, and blank placeholder prefabs for every path
// they load. Nothing here is art; boxes only have the size the game's rules need.
using System;
using System.Linq;
using System.Reflection;
using DefaultNamespace.Managers;
using Gameplay.Level;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// The block names are registered under "Prefabs/Road/". RoadBlock gives "RoadRiver" the river
    /// parts and "RoadEnd" its tag and trigger, and builds every other name the same plain way.
    /// </summary>
    private static readonly string[] RoadBlocks =
        {"RoadStart", "RoadMiddle0", "RoadMiddle1", "RoadEnd", "RoadRiver", "RoadBridgeStart", "RoadBridge", "RoadBridgeEnd"};

    /// <summary>Unloads what runs and loads the game's scene; the level starts in the first frame.</summary>
    public static void Load()
    {
        // The prefabs are registered before any scene object exists, so a load by path made while
        // the scene is being built already finds them.
        Engine.LoadScene(() =>
        {
            BuildPrefabs();
            BuildScene();
        });
    }

    /// <summary>
    /// The components are given to the constructor, so they exist as soon as the object does.
    /// SetParent with false keeps the local values, so a child starts at its parent's origin.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The position is set after parenting, so it is relative to the parent. With a null parent it
    /// is a world position.
    /// </summary>
    private static GameObject MakeAt(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        var go = Make(name, parent, components);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// RectTransform is listed before T, so the element has a UI transform before its component is
    /// added. The method returns the component, not the object.
    /// </summary>
    private static T UiElement<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();

    /// <summary>
    /// The size is in the object's local units. A trigger reports overlaps but does not push
    /// anything.
    /// </summary>
    private static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Gravity is always switched off here. A caller that wants it turns it back on, as the sphere
    /// does.
    /// </summary>
    private static Rigidbody Body(GameObject go, bool kinematic)
    {
        var body = go.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        body.useGravity = false;
        return body;
    }

    public static void BuildPrefabs()
    {
        var sheep = Make("Sheep", null, typeof(Sheep));
        sheep.tag = "Hero";
        Body(sheep, true);
        // The box is 2 high with its centre at y 1, so it spans y 0 to 2 and rests on the ground
        // at the sheep's origin.
        Box(sheep, new Vector3(2, 2, 2)).center = new Vector3(0, 1, 0);
        Make("SheepAnim", sheep.transform, typeof(Animator));
        Resources.Register("Prefabs/Sheep", sheep);

        // Unlike "Sheep", this prefab gets no tag, body or collider, only the animator child.
        var hero = Make("Hero", null, typeof(Sheep));
        Make("SheepAnim", hero.transform, typeof(Animator));
        Resources.Register("Prefabs/Hero", hero);

        Resources.Register("Prefabs/Tombstone", Make("Tombstone", null, typeof(MeshRenderer)));
        Resources.Register("Prefabs/LavaFlame", Make("LavaFlame", null, typeof(ParticleSystem)));
        Resources.Register("Prefabs/TreeDestroyParticles", Make("TreeDestroyParticles", null, typeof(ParticleSystem)));
        Resources.Register("Prefabs/ProgressBar/RedCell", Make("RedCell", null, typeof(RectTransform)));
        Resources.Register("Prefabs/ProgressBar/GreyCell", Make("GreyCell", null, typeof(RectTransform)));

        var mushroom = Make("Mushroom", null, typeof(Mushroom), typeof(MeshRenderer));
        mushroom.tag = "Mushroom";
        // As a trigger, the 3-unit cube lets a sheep pass through while the overlap is still
        // reported.
        Box(mushroom, new Vector3(3, 3, 3), true);
        Resources.Register("Prefabs/Mushroom", mushroom);

        var sphere = Make("Sphere", null, typeof(MeshRenderer));
        // The sphere's body is not kinematic, and Body has turned gravity off, so gravity is
        // switched on again here so that it falls and rolls.
        Body(sphere, false).useGravity = true;
        Box(sphere, Vector3.one);
        Resources.Register("Prefabs/Obstacle/Components/Sphere", sphere);

        var tree = Make("Tree", null, typeof(Tree), typeof(MeshRenderer));
        Box(tree, new Vector3(3, 6, 3), true);
        // The stump starts inactive, and the tree's own collider is a 3 by 6 by 3 trigger.
        Make("stump", tree.transform, typeof(MeshRenderer)).SetActive(false);
        Resources.Register("Prefabs/Road/Tree", tree);

        foreach (var name in RoadBlocks) Resources.Register("Prefabs/Road/" + name, RoadBlock(name));

        // Any name that is in neither list becomes an Easy obstacle.
        var hard = ObstacleNames.HardObstacles.Concat(ObstacleNames.VeryHardObstacles).ToList();
        // Each public static string field of ObstacleNames counts as one obstacle name. The type
        // filter keeps out the difficulty lists themselves.
        foreach (var field in typeof(ObstacleNames).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string)))
        {
            var name = (string)field.GetValue(null);
            var obstacle = Make(name, null, typeof(Obstacle), typeof(ObstacleSize));
            obstacle.GetComponent<Obstacle>().Difficulty = hard.Contains(name) ? ObstacleDifficultyType.Hard : ObstacleDifficultyType.Easy;
            // On the middle of the road: wide enough for the lanes at x 0 and ±3, not for those at ±7.
            var part = MakeAt("Part", obstacle.transform, new Vector3(0, 1, 0), typeof(MeshRenderer));
            part.tag = "Obstacle";
            Body(part, true);
            // The part sits at local height 1, so this box spans x from -5 to 5 and y from -1 to
            // 3.
            Box(part, new Vector3(10, 4, 4));
            Resources.Register("Prefabs/Obstacle/" + name, obstacle);
        }
    }

    /// <summary>56 long (the river 112), waypoints every 28 along the middle, tree points off the lanes.</summary>
    private static GameObject RoadBlock(string name)
    {
        var block = Make(name, null, typeof(RoadBlock), typeof(MeshRenderer));
        bool river = name == "RoadRiver";
        var path = Make("Path", block.transform);
        // A normal block runs from z -28 to 28, so its waypoints at -14 and 14 are 28 apart. The
        // river block runs from -56 to 56, and its four waypoints keep the same 28 spacing.
        var waypoints = river ? new[] { -42f, -14f, 14f, 42f } : new[] { -14f, 14f };
        for (int i = 0; i < waypoints.Length; i++) MakeAt("Waypoint" + i, path.transform, new Vector3(0, 0, waypoints[i]));
        var trees = Make("Trees", block.transform);
        // At x -12 and 12, the tree points lie beyond the outermost lanes at ±7.
        MakeAt("Point0", trees.transform, new Vector3(-12, 0, 0));
        MakeAt("Point1", trees.transform, new Vector3(12, 0, 14));

        if (river)
        {
            var riverScript = block.AddComponent<River>();
            // Across the road where the river starts: every sheep walks through it.
            Box(block, new Vector3(40, 6, 2), true).center = new Vector3(0, 1, -28);
            // The level text stands at z -40, before the river trigger at z -28, so it is seen
            // before the sheep reach the water.
            riverScript.levelTextGO = MakeAt("Text", block.transform, new Vector3(0, 5, -40), typeof(TextMesh));
            // The raft waits at z -20, just past the river trigger at -28.
            var raft = MakeAt("RaftContainer", block.transform, new Vector3(0, 0, -20));
            var raftBody = Make("Raft", raft.transform, typeof(MeshRenderer));
            Make("RaftTail", raftBody.transform, typeof(ParticleSystem));
            Make("SheepContainer", raft.transform);
            riverScript.RaftContainer = raft.transform;
        }
        if (name == "RoadEnd")
        {
            block.tag = "RoadEnd";
            // The trigger covers the whole 56-long block, 40 wide, so reaching any part of the end
            // block counts.
            Box(block, new Vector3(40, 10, 56), true);
        }
        return block;
    }

    private static void BuildScene()
    {
        // Created before PointerContainer, whose Awake hides it: GameplayManager's Awake finds it first.
        var gameplay = Make("GameplayManager", null, typeof(GameplayManager), typeof(SheepManager), typeof(ScoreManager), typeof(MushroomManager));
        var sheepContainer = Make("SheepContainer");
        var tombstones = Make("Tombstones");
        var sheepManager = gameplay.GetComponent<SheepManager>();
        // Both containers are handed to SheepManager before the first frame runs.
        sheepManager.ParentContainer = sheepContainer.transform;
        sheepManager.TombstonsContainer = tombstones.transform;

        var road = Make("Road", null, typeof(RoadManager), typeof(ObstacleManager));
        // "Obstacles" is an empty parent under the road.
        Make("Obstacles", road.transform);

        var camera = Make("Main Camera", null, typeof(Camera), typeof(CameraController));
        camera.tag = "MainCamera";
        // The camera is 45 up and 20 back, pitched 45 degrees down. Its view centre therefore
        // drops 45 over 45 units forward and meets the ground at about z 25.
        camera.transform.localPosition = new Vector3(0, 45, -20);
        camera.transform.localRotation = Quaternion.Euler(45, 0, 0);

        // The pointer container starts at z 70, ahead of the camera's view centre.
        var pointerContainer = MakeAt("PointerContainer", null, new Vector3(0, 1, 70), typeof(PointerContainer));
        var pointer = Make("Pointer", pointerContainer.transform, typeof(MeshRenderer));
        pointer.tag = "Pointer";
        // The pointer body is not kinematic and Body leaves its gravity off, so the pointer takes
        // part in physics contacts without falling.
        Body(pointer, false);
        Box(pointer, new Vector3(3, 2, 3));
        // Pointer is added only after the body and the collider exist.
        pointer.AddComponent<Pointer>();

        Make("GameManager", null, typeof(GameManager));
        Make("IosHapticManager", null, typeof(IosHapticManager));

        var canvas = Make("Canvas", null, typeof(RectTransform));
        var ui = Make("UIManager", canvas.transform, typeof(UIManager)).GetComponent<UIManager>();
        ui.StartBlocker = Make("StartBlocker", canvas.transform, typeof(RectTransform));

        var gameUi = Make("GameUIManager", canvas.transform, typeof(RectTransform));
        var progressBar = Make("ProgressBar", gameUi.transform, typeof(RectTransform), typeof(ProgressBar)).GetComponent<ProgressBar>();
        progressBar.txtCurrentLevel = UiElement<Text>("txtCurrentLevel", progressBar.transform);
        progressBar.txtNextLevel = UiElement<Text>("txtNextLevel", progressBar.transform);
        progressBar.CellContainer = Make("CellContainer", progressBar.transform, typeof(RectTransform)).transform;
        // The progress bar, the top bar and the praise animation are all built and then switched
        // off, so nothing shows until the game's scripts turn them on.
        progressBar.gameObject.SetActive(false);
        var topBar = Make("TopBar", gameUi.transform, typeof(RectTransform));
        // These three texts are assigned to no field. GameUIManager is given only topBar.
        UiElement<Text>("Score", topBar.transform);
        UiElement<Text>("BestScore", topBar.transform);
        UiElement<Text>("Level", topBar.transform);
        topBar.SetActive(false);
        // PerfectAnimationClip on this object starts its one-second timer in OnEnable. Because the
        // object is deactivated below, the timer runs only once the animation is shown.
        var perfect = Make("PerfectAnimation", gameUi.transform, typeof(RectTransform), typeof(PerfectAnimation), typeof(PerfectAnimationClip));
        UiElement<Text>("Text", perfect.transform);
        perfect.SetActive(false);
        var gameUiManager = gameUi.AddComponent<GameUIManager>();
        gameUiManager.topBar = topBar.transform;
        gameUiManager.PerfectAnimation = perfect.GetComponent<PerfectAnimation>();

        var start = Make("StartPopup", canvas.transform, typeof(RectTransform), typeof(StartPopup)).GetComponent<StartPopup>();
        // TouchButton is a pointer-down handler, so the tap command reaches it through
        // OnPointerDown.
        start.btnEmptySpace = Make("btnEmptySpace", start.transform, typeof(RectTransform), typeof(TouchButton)).GetComponent<TouchButton>();
        start.LevelText = UiElement<Text>("LevelText", start.transform);
        start.BestScore = UiElement<Text>("BestScore", start.transform);

        // The popups stay active when they are created. Hiding them at the start is left to their
        // own scripts.
        var win = Make("WinPopup", canvas.transform, typeof(RectTransform), typeof(WinPopup)).GetComponent<WinPopup>();
        win.btnOK = UiElement<Button>("btnOK", win.transform);
        win.btnContinue = UiElement<Button>("btnContinue", win.transform);
        win.txtPassedPercent = UiElement<Text>("txtPassedPercent", win.transform);
        win.txtScore = UiElement<Text>("txtScore", win.transform);
        win.bestScore = UiElement<Text>("bestScore", win.transform);
        win.txtSheepCount = UiElement<Text>("txtSheepCount", win.transform);
        win.txtLevelComplete = UiElement<Text>("txtLevelComplete", win.transform);

        var lose = Make("LosePopup", canvas.transform, typeof(RectTransform), typeof(LosePopup)).GetComponent<LosePopup>();
        lose.btnOK = UiElement<Button>("btnOK", lose.transform);
        lose.txtPassedPercent = UiElement<Text>("txtPassedPercent", lose.transform);
        lose.txtScore = UiElement<Text>("txtScore", lose.transform);
        lose.txtLevel = UiElement<Text>("txtLevel", lose.transform);
        lose.bestScore = UiElement<Text>("bestScore", lose.transform);
    }
}

/*
 * Plays the whole game through TestGame.Start, engine frames, and simulated taps and drags, then
 * checks scene objects and the on-screen text lines from Commands.Screen. Play taps the
 * empty-space button and waits until GameManager reports play. KillFlock parks the first
 * obstacle's part on each living sheep until the lose popup appears. PutPointerAt holds the
 * pointer in place over several frames. Most checks reach objects by their scene path, such as
 * Road/Obstacles or SheepContainer, through the small properties and helpers at the top.
 */
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace.Managers;
using Gameplay.Level;
using Profile;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as the example starts it: its scene, frames and taps.</summary>
public class GameTests
{
    /// <summary>
    /// A property, so every read asks for the current screen lines rather than a saved copy.
    /// </summary>
    private static List<string> ScreenText => Commands.Screen();
    private static SheepManager Flock => GameplayManager.Instance.SheepManager;
    /// <summary>
    /// Looked up by path on each read, so it names the Pointer under whatever PointerContainer is
    /// in the scene at that moment.
    /// </summary>
    private static Transform Pointer => GameObject.Find("PointerContainer/Pointer").transform;

    private static void Play()
    {
        // The tap itself does not start play (see the camera glide test), so the helper waits for
        // IsPlaying instead of checking it at once.
        Assert.Null(Commands.Tap("btnEmptySpace"));
        Assert.True(TestGame.RunUntil(() => GameManager.Instance.IsPlaying, 3));
    }

    /// <summary>
    /// Each child of Road/Obstacles holds one obstacle as its first child; index picks the holder.
    /// </summary>
    private static GameObject Obstacle(int index) => GameObject.Find("Road/Obstacles").transform.GetChild(index).GetChild(0).gameObject;

    /// <summary>
    /// Only Sheep tagged Hero are returned; other Sheep under the container are left out.
    /// </summary>
    private static Transform[] LivingSheep() =>
        GameObject.Find("SheepContainer").GetComponentsInChildren<Sheep>().Where(s => s.CompareTag("Hero")).Select(s => s.transform).ToArray();

    /// <summary>Holds the pointer there for a few frames: the pointer puts itself back when it is off the screen.</summary>
    private static void PutPointerAt(Vector3 position)
    {
        // The position is set again before each of six frames, so the pointer's own correction
        // cannot move it away in between.
        for (int i = 0; i < 6; i++)
        {
            Pointer.position = position;
            Engine.Frame();
        }
    }

    /// <summary>The first obstacle, once awake, is put on each sheep in turn.</summary>
    private static void KillFlock()
    {
        // The part can only hit sheep once its obstacle is active.
        Assert.True(TestGame.RunUntil(() => Obstacle(0).activeSelf, 20));
        var part = Obstacle(0).transform.Find("Part");
        foreach (var sheep in LivingSheep())
        {
            // Each sheep gets 0.05 s of game time with the part on it before the part moves on to
            // the next one.
            part.position = sheep.position;
            Engine.RunSeconds(0.05f);
        }
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LosePopup") != null, 2));
    }

    [Fact]
    public void AStartedLevelIsBuiltFromTheSavedLevelAndShowsTheStartScreen()
    {
        // Saved level 2 is shown as "LEVEL  3" and reported to analytics as lvl_2, so the screen
        // counts from one while the saved and reported values count from zero.
        string log = TestGame.Log(() => TestGame.Start(level: 2, bestScore: 40));

        Assert.Contains("LevelText: LEVEL  3", ScreenText);
        Assert.Contains("BestScore: BEST 40", ScreenText);
        Assert.Contains("GameAnalytics: Start game lvl_2 score 0", log);
        // Level index 2 is built from Levels.Level3(), with one holder per configured obstacle.
        Assert.Equal(Levels.Level3().ObstaclesConfig.ObstaclesCount, GameObject.Find("Road/Obstacles").transform.childCount);
        Assert.NotNull(GameObject.Find("Road/RoadRiver"));
        var road = GameObject.Find("Road").transform;
        // Children 7 to 10 of Road, in that order, are the bridge and middle pieces.
        Assert.Equal(new[] { "RoadBridgeEnd", "RoadMiddle0", "RoadMiddle1", "RoadBridgeStart" }, Enumerable.Range(7, 4).Select(i => road.GetChild(i).name));
        // TotalCount is 8 while the container has 9 children, so the flock count is not the
        // container's child count.
        Assert.Equal(8, Flock.TotalCount);
        Assert.Equal(9, GameObject.Find("SheepContainer").transform.childCount);
    }

    [Fact]
    public void TappingGlidesTheCameraThenTheFlockWalksWithCameraAndPointerFollowing()
    {
        TestGame.Start();
        Assert.Null(GameObject.Find("StartBlocker"));
        var camera = Camera.main.transform;

        // Right after the tap, play has not begun; it starts within two seconds, and by then the
        // camera sits at local z 0 to two decimal places.
        Assert.Null(Commands.Tap("btnEmptySpace"));
        Assert.False(GameManager.Instance.IsPlaying);
        Assert.True(TestGame.RunUntil(() => GameManager.Instance.IsPlaying, 2));
        Assert.Equal(0, camera.localPosition.z, 2);

        var hero = Flock.Hero;
        var pointer = GameObject.Find("PointerContainer").transform;
        // The gaps taken now must still match to one decimal after 3 s of walking, so the camera
        // and the pointer move with the hero.
        float heroZ = hero.position.z, cameraGap = camera.position.z - heroZ, pointerGap = pointer.position.z - heroZ;
        Engine.RunSeconds(3);
        Assert.True(hero.position.z > heroZ + 30);
        Assert.Equal(cameraGap, camera.position.z - hero.position.z, 1);
        Assert.Equal(pointerGap, pointer.position.z - hero.position.z, 1);
        // During play the HUD line "Level: LEVEL 1" replaces the start screen's "LevelText: LEVEL
        // 1".
        Assert.Contains("Level: LEVEL 1", ScreenText);
        Assert.Contains("BestScore: BEST 0", ScreenText);
        Assert.Contains(ScreenText, line => line.StartsWith("Score: "));
        Assert.DoesNotContain("LevelText: LEVEL  1", ScreenText);
    }

    [Fact]
    public void DraggingSteersThePointerWhichStaysInsideTheScreenMargins()
    {
        TestGame.Start();
        Play();
        float x = Pointer.position.x;

        // Drag coordinates are screen pixels; a 40 pixel drag to the right must move the pointer
        // more than one unit.
        Commands.Drag(new Vector2(560, 1000), new Vector2(600, 1000), 0.2f);
        Assert.True(Pointer.position.x > x + 1);

        // Dragging to x 1120 would carry the pointer past the right edge; it must stay BoundsShift
        // pixels inside both edges.
        Commands.Drag(new Vector2(560, 1000), new Vector2(1120, 1000), 0.2f);
        Vector3 onScreen = Camera.main.WorldToScreenPoint(Pointer.position);
        Assert.InRange(onScreen.x, global::Pointer.BoundsShift, Screen.width - global::Pointer.BoundsShift);

        // A press that does not move leaves a pointer placed off the container's centre where it is.
        TestGame.Start(change: () => GameplayManager.Instance.PointerContainer.transform.GetChild(0).localPosition = new Vector3(2, 0, 2));
        Play();
        Vector3 position = Pointer.localPosition;

        Commands.Drag(new Vector2(560, 1000), new Vector2(560, 1000), 0.2f);
        Assert.Equal(position, Pointer.localPosition);
    }

    [Fact]
    public void ObstaclesWakeAsTheyComeOnScreenAndTheirPartsGoWhenTheyLeaveIt()
    {
        TestGame.Start();
        var first = Obstacle(0);
        // Added before play with a fixed speed of 5, so the velocity checked below has a known
        // value.
        var mover = first.AddComponent<ObstacleMover>();
        mover.X = true;
        mover.speedMin = mover.speedMax = 5;
        // Obstacles start inactive and are woken later.
        Assert.False(first.activeSelf);

        Play();
        Assert.True(TestGame.RunUntil(() => first.activeSelf, 20));
        // The third obstacle is still asleep when the first wakes, so the obstacles do not all
        // wake together.
        Assert.False(Obstacle(2).activeSelf);
        // The point 25 units behind the holder in z must project onto the screen, at most 200
        // pixels above its top.
        Vector3 holderEdge = Camera.main.WorldToScreenPoint(first.transform.parent.position - new Vector3(0, 0, 25));
        Assert.InRange(holderEdge.y, 0, Screen.height + 200);

        var part = first.transform.Find("Part").GetComponent<Rigidbody>();
        Engine.RunSeconds(0.2f);
        // The mover drives the part at 5 units per second toward negative x.
        Assert.Equal(-5, part.velocity.x);

        float partZ = part.transform.position.z;
        // A destroyed object compares equal to null, so this waits for the part's removal; by then
        // the hero is past the part's last z.
        Assert.True(TestGame.RunUntil(() => part == null, 30));
        Assert.True(Flock.Hero.position.z > partZ);
    }

    [Fact]
    public void ObstaclePartsReportOnlyOtherCollisionsAndGoAtTheRoadEnd()
    {
        TestGame.Start();
        var obstacle = Obstacle(0).GetComponent<Obstacle>();
        var reported = new List<GameObject>();
        obstacle.CollisionEvent += reported.Add;
        Play();
        Assert.True(TestGame.RunUntil(() => obstacle.gameObject.activeSelf, 20));
        var part = obstacle.Parts[0];
        var road = GameObject.Find("Road/RoadStart");
        // The road's collider carries the Road tag so that the part treats it as road.
        road.tag = "Road";
        var sameObstacle = (GameObject)Object.Instantiate(part.gameObject, obstacle.transform);
        // Copying the ParentHashCode makes the clone count as part of the same obstacle.
        sameObstacle.GetComponent<ObstacleItem>().ParentHashCode = part.GetComponent<ObstacleItem>().ParentHashCode;

        // Hits from the same obstacle and from the road are not reported; a hit from the second
        // obstacle's part is reported once.
        part.SendMessage("OnCollisionEnter", new Collision(sameObstacle.GetComponent<Collider>()));
        part.SendMessage("OnCollisionEnter", new Collision(road.AddComponent<BoxCollider>()));
        Assert.Empty(reported);
        part.SendMessage("OnCollisionEnter", new Collision(Obstacle(1).transform.Find("Part").GetComponent<Collider>()));
        Assert.Single(reported);

        // Placed at the road's end, the part is destroyed within 0.1 s.
        part.position = GameObject.Find("Road/RoadEnd").transform.position;
        Engine.RunSeconds(0.1f);
        Assert.True(part == null);
    }

    [Fact]
    public void SheepHitByObstaclesDieAndTheLastOneGoneBringsTheLoseScreen()
    {
        TestGame.Start(bestScore: 5);
        Play();
        // Half of the flock of eight dies on its own within 30 s, leaving one tombstone per dead
        // sheep and a haptic line in the log.
        string log = TestGame.Log(() => TestGame.RunUntil(() => Flock.TotalCount == 4, 30));
        Assert.Equal(4, Flock.TotalCount);
        Assert.Equal(4, GameObject.Find("Tombstones").transform.childCount);
        Assert.Contains("Haptic: ImpactLight", log);

        KillFlock();
        // The run scored more than the saved best of 5, so the best is replaced and shown on the
        // lose popup.
        int best = GameState.Instance.CommonStates.GetBestScore();
        Assert.True(best > 5);
        Assert.Contains("txtScore: " + best, ScreenText);
        Assert.Contains("bestScore: BEST: " + best, ScreenText);
        Assert.Contains("txtLevel: LEVEL 1", ScreenText);
        Assert.Contains(ScreenText, line => line.StartsWith("txtPassedPercent: ") && line.EndsWith("% PASSED"));

        // OK restarts the level with a full flock of eight, a score of 0 and the start screen.
        Assert.Null(Commands.Tap("btnOK"));
        Assert.Equal(8, Flock.TotalCount);
        Assert.Equal(0, GameplayManager.Instance.ScoreManager.GetScore());
        Assert.Contains("LevelText: LEVEL  1", ScreenText);
    }

    [Fact]
    public void AnAddedSheepTakesTheLowestFreeSlotAndCountsInTheFlock()
    {
        TestGame.Start();
        Play();
        Assert.True(TestGame.RunUntil(() => Flock.TotalCount == 4, 30));
        // Sheep0 has died, so its slot is free.
        Assert.Null(GameObject.Find("SheepContainer/Sheep0"));

        Flock.AddSheep();
        Assert.Equal(5, Flock.TotalCount);
        // The added sheep takes index 0, the lowest free slot, and the count rises from 4 to 5.
        Assert.Equal(0, GameObject.Find("SheepContainer/Sheep0").GetComponent<Sheep>().Index);
    }

    [Fact]
    public void TheBestScoreChangesOnlyWhenBeaten()
    {
        TestGame.Start(bestScore: 1000);
        Play();
        KillFlock();
        // A score under 1000 leaves the saved best unchanged.
        Assert.Equal(1000, GameState.Instance.CommonStates.GetBestScore());
        Assert.Contains("bestScore: BEST: 1000", ScreenText);
    }

    [Fact]
    public void TheFlockCrossesTheRiverToTheWinScreenAndContinueKeepsTheSurvivors()
    {
        TestGame.Start();
        Play();
        var raft = GameObject.Find("Road/RoadRiver/RaftContainer").transform;
        // The praise animation shows before the win popup, and its word comes from the fixed list
        // below.
        Assert.True(TestGame.RunUntil(() => GameObject.Find("PerfectAnimation") != null, 70));
        string praise = GameObject.Find("PerfectAnimation/Text").GetComponent<Text>().text;
        Assert.Contains(praise, new[] { "AWESOME", "GREAT", "AMAZING", "SUPERB", "COOL", "FANTASTIC", "BRILLIANT", "GOOD JOB" });
        Assert.True(TestGame.RunUntil(() => GameObject.Find("WinPopup") != null, 5));

        // By the time the win popup is up, the praise word is off the screen.
        Assert.DoesNotContain("Text: " + praise, ScreenText);
        // Crossing raises the saved level index from 0 to 1.
        Assert.Equal(1, GameState.Instance.CommonStates.GetCurrentLevel());
        Assert.Equal(3.6f, raft.localPosition.z, 2);
        int score = GameplayManager.Instance.ScoreManager.GetScore();
        Assert.Contains("txtScore: " + score, ScreenText);
        Assert.Contains(ScreenText, line => line.StartsWith("txtPassedPercent: ") && line.EndsWith("% PASSED"));
        // After 1.5 s the popup shows four survivors, and the score grows by 20 per sheep: 4 × 20
        // = 80 added.
        Engine.RunSeconds(1.5f);
        Assert.Contains("txtSheepCount: x 4", ScreenText);
        Assert.Contains("txtScore: " + (score + 4 * 20), ScreenText);

        // Continue starts level 2 and keeps the four survivors rather than building a new flock of
        // eight.
        Assert.Null(Commands.Tap("btnContinue"));
        Assert.Equal(4, Flock.TotalCount);
        Assert.Contains("LevelText: LEVEL  2", ScreenText);
        Assert.Contains("Text: LEVEL 2", ScreenText);
    }

    [Fact]
    public void TheRiverCountsOnlyHeroEntriesUpToTheFlockSize()
    {
        TestGame.Start();
        var river = GameObject.Find("Road/RoadRiver");
        var raft = river.transform.Find("RaftContainer");
        float raftZ = raft.localPosition.z;
        var sheep = LivingSheep();

        // Passing true finds the obstacle's collider even while it is inactive; that entry and the
        // entries of seven of the eight heroes leave the raft and the level untouched.
        river.SendMessage("OnTriggerEnter", Obstacle(0).GetComponentInChildren<Collider>(true));
        foreach (var one in sheep.Skip(1)) river.SendMessage("OnTriggerEnter", one.GetComponent<Collider>());
        Engine.RunSeconds(2.5f);
        Assert.Equal(raftZ, raft.localPosition.z);
        Assert.Equal(0, GameState.Instance.CommonStates.GetCurrentLevel());

        // The eighth hero entry reaches the flock size: the level index rises at once, and 2.5 s
        // later the raft has moved.
        river.SendMessage("OnTriggerEnter", sheep[0].GetComponent<Collider>());
        Assert.Equal(1, GameState.Instance.CommonStates.GetCurrentLevel());
        Engine.RunSeconds(2.5f);
        Assert.Equal(3.6f, raft.localPosition.z, 2);
    }

    [Fact]
    public void TouchingAMushroomGrowsThePointerForTenSecondsAndClearsTheMushrooms()
    {
        // Level 35 has mushrooms, and each one's block sits 28 to 84 units before some hard
        // obstacle; a hard obstacle at z 500 allows blocks from z 416 to 472.
        TestGame.Start(level: 35);
        var mushrooms = Object.FindObjectsOfType<Mushroom>();
        var hardObstacles = GameplayManager.Instance.ObstacleManager.HardObstaclesPosition;
        Assert.NotEmpty(mushrooms);
        foreach (var mushroom in mushrooms)
        {
            float blockZ = mushroom.transform.parent.parent.position.z;
            Assert.Contains(hardObstacles, hard => hard - 84 <= blockZ && blockZ <= hard - 28);
        }

        Play();
        Vector3 scale = Pointer.localScale;
        // Touching one mushroom clears them all and scales the pointer by 2.5; after 10 more
        // seconds it is back to its first scale.
        PutPointerAt(mushrooms[0].transform.position);
        Engine.RunSeconds(0.4f);
        Assert.Equal(0, GameplayManager.Instance.MushroomManager.Count());
        Assert.Null(GameObject.Find("Mushroom"));
        Assert.Equal(scale.x * 2.5f, Pointer.localScale.x, 2);

        Engine.RunSeconds(10);
        Assert.Equal(scale.x, Pointer.localScale.x, 2);
    }

    [Fact]
    public void ATreeTouchedByThePointerBreaks()
    {
        TestGame.Start();
        Play();
        var tree = Object.FindObjectsOfType<Tree>()[0];

        // Breaking a tree hides its mesh, disables its collider, shows the stump, plays its
        // particles and writes a haptic line to the log.
        string log = TestGame.Log(() => PutPointerAt(tree.transform.position));
        Assert.False(tree.GetComponent<MeshRenderer>().enabled);
        Assert.False(tree.GetComponent<Collider>().enabled);
        Assert.True(tree.transform.Find("stump").gameObject.activeSelf);
        Assert.True(tree.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.Contains("Haptic: ImpactLight", log);
    }

    [Fact]
    public void AnalyticsGetsCompleteAndFailWithTheLevelAndScoreAndHapticsSwitchOff()
    {
        TestGame.Start(level: 4);
        // One sheep bonus makes the score 20, which both analytics events report together with
        // lvl_4.
        GameplayManager.Instance.ScoreManager.AddOneSheepBonus();

        Assert.Contains("GameAnalytics: Complete game lvl_4 score 20", TestGame.Log(GameManager.Instance.LevelComplete));
        Assert.Contains("GameAnalytics: Fail game lvl_4 score 20", TestGame.Log(GameManager.Instance.LevelFail));
        Assert.Contains("txtScore: 20", ScreenText);

        // SwitchHapticState toggles: the first call stops haptic output and the second brings it
        // back.
        IosHapticManager.Instance.SwitchHapticState();
        Assert.Empty(TestGame.Log(() => IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight)));
        IosHapticManager.Instance.SwitchHapticState();
        Assert.Contains("Haptic: ImpactLight", TestGame.Log(() => IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight)));
    }

    [Fact]
    public void LevelScoreCountsPastEightyUnitsAndEachSheepAddsTwenty()
    {
        TestGame.Start();
        var score = GameplayManager.Instance.ScoreManager;
        // Before play the first sheep is short of z 80, so the level score is 0.
        Assert.True(Flock.GetFirstSheep().position.z < 80);
        Assert.Equal(0, score.CalculateCurrentLevelScore());

        Play();
        Assert.True(TestGame.RunUntil(() => Flock.GetFirstSheep().position.z > 200, 20));
        float z = Flock.GetFirstSheep().position.z;
        // The level score is the distance past 80 in tens, rounded: z 230 gives (230 - 80) / 10 =
        // 15.
        Assert.Equal(Mathf.RoundToInt((z - 80) / 10), score.CalculateCurrentLevelScore());
        score.AddCurrentLevelScoreWithBonus();
        // The bonus adds 20 per sheep in the flock, so 15 with eight sheep becomes 15 + 160 = 175.
        Assert.Equal(Mathf.RoundToInt((z - 80) / 10) + 20 * Flock.TotalCount, score.GetScore());
    }

    [Fact]
    public void TheProgressBarRebuildsItsCellsAndWidth()
    {
        TestGame.Start();
        var bar = GameUIManager.Instance.ProgressBar;
        bar.gameObject.SetActive(true);

        // A frame runs after each call; the second call replaces the first call's five cells with
        // three, one red and two grey, and sets the bar 350 wide.
        bar.UpdateProgressBar(5, 2);
        Engine.Frame();
        bar.UpdateProgressBar(3, 1);
        Engine.Frame();
        var cells = bar.CellContainer.Cast<Transform>().Select(t => t.name).ToArray();
        Assert.Equal(new[] { "RedCell", "GreyCell", "GreyCell" }, cells);
        Assert.Equal(350, ((RectTransform)bar.transform).sizeDelta.x);
    }

    [Fact]
    public void ThePerfectAnimationShowsAWordAndResetHidesIt()
    {
        TestGame.Start();
        var perfect = GameUIManager.Instance.PerfectAnimation;

        // The word stays up for at least 0.9 s and is hidden by 1.1 s.
        GameUIManager.Instance.ShowPerfectAnimation();
        Assert.True(perfect.gameObject.activeSelf);
        Assert.False(string.IsNullOrEmpty(perfect.transform.Find("Text").GetComponent<Text>().text));
        Engine.RunSeconds(0.9f);
        Assert.True(perfect.gameObject.activeSelf);
        Engine.RunSeconds(0.2f);
        Assert.False(perfect.gameObject.activeSelf);
    }
}

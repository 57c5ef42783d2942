/*
 * Checks obstacle behaviour scripts on hand-built objects arranged like prefabs. MakeObstacle puts
 * an Obstacle and the scripts under test on a root whose parts carry colliders and gravity-free
 * bodies. Report raises a collision by sending OnCollisionEnter to the first part. Tests advance
 * time with Engine.Frame or Engine.RunSeconds and assert on velocities, rotations, activity and
 * spawned children. Most scenes include a main camera, since some scripts judge positions on
 * screen, and the self-target test starts the whole game so that a hero exists.
 */
using System;
using System.Linq;
using DefaultNamespace.Managers;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

/// <summary>The obstacle scripts on objects set up as a prefab would have them.</summary>
public class ObstacleBehaviourTests
{
    /// <summary>An obstacle root with the scripts, over parts that have bodies and colliders.</summary>
    private static Obstacle MakeObstacle(int parts, params Type[] scripts)
    {
        var root = new GameObject("Obstacle");
        for (int i = 0; i < parts; i++)
        {
            var part = new GameObject("Part" + i);
            part.transform.SetParent(root.transform, false);
            // Parts stand 3 units apart along x with gravity off, so any velocity seen comes from
            // the scripts.
            part.transform.localPosition = new Vector3(i * 3, 0, 0);
            part.AddComponent<BoxCollider>();
            part.AddComponent<Rigidbody>().useGravity = false;
        }
        root.AddComponent<Obstacle>();
        foreach (var script in scripts) root.AddComponent(script);
        return root.GetComponent<Obstacle>();
    }

    private static Collider Other(string tag = "Untagged")
    {
        var other = new GameObject("Other");
        other.tag = tag;
        // Places the other collider far below the scene at y -1000.
        other.transform.position = new Vector3(0, -1000, 0);
        return other.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Only the first part receives the collision, yet the mover test shows that one report stops
    /// every part.
    /// </summary>
    private static void Report(Obstacle obstacle, Collider other) => obstacle.Parts[0].SendMessage("OnCollisionEnter", new Collision(other));

    private static Obstacle SceneWith(int parts, params Type[] scripts)
    {
        Obstacle obstacle = null;
        TestGame.Scene(() =>
        {
            TestGame.MainCamera(new Vector3(0, 10, -20), Vector3.zero);
            obstacle = MakeObstacle(parts, scripts);
        });
        return obstacle;
    }

    /// <summary>
    /// The yaw angle sets the firing direction, and frequence is the number of frames between
    /// shots.
    /// </summary>
    private static Cannon MakeCannon(float angle, int frequence)
    {
        var cannon = new GameObject("Cannon", typeof(Cannon));
        cannon.transform.localEulerAngles = new Vector3(0, angle, 0);
        var script = cannon.GetComponent<Cannon>();
        script.initialForce = new Vector3(100, 0, 100);
        script.shellSize = new Vector3(2, 2, 2);
        script.frequence = frequence;
        script.shellContainer = new GameObject("Shells").transform;
        return script;
    }

    [Fact]
    public void CannonFiresAShellEveryFrequenceFramesSplittingTheForceByItsAngle()
    {
        Cannon along = null, across = null;
        TestGame.Scene(() =>
        {
            TestGame.MainCamera(new Vector3(0, 10, -20), Vector3.zero);
            along = MakeCannon(0, 3);
            across = MakeCannon(90, 3);
        });
        // Nine frames at a frequence of 3 give three shells.
        for (int i = 0; i < 9; i++) Engine.Frame();

        Assert.Equal(3, along.shellContainer.childCount);
        var shell = along.shellContainer.GetChild(0);
        Assert.Equal(new Vector3(2, 2, 2), shell.localScale);
        Assert.NotNull(shell.GetComponent<ObstacleItem>());
        Assert.NotNull(shell.GetComponent<Utils.ScreenBoundsListener>());
        // At angle 0 the shell moves only along x, and at 90 degrees only along z, so the angle
        // decides how initialForce splits between the axes. Each case gives a speed of 2.
        Assert.Equal(2, shell.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(0, shell.GetComponent<Rigidbody>().velocity.z, 3);
        Vector3 acrossVelocity = across.shellContainer.GetChild(0).GetComponent<Rigidbody>().velocity;
        Assert.Equal(0, acrossVelocity.x, 3);
        Assert.Equal(2, acrossVelocity.z, 3);
    }

    [Fact]
    public void CannonWithFrequenceZeroNeverFires()
    {
        Cannon cannon = null;
        TestGame.Scene(() => cannon = MakeCannon(0, 0));
        // With a frequence of 0 the cannon fires nothing over 10 frames, and those frames run
        // without throwing.
        for (int i = 0; i < 10; i++) Engine.Frame();
        Assert.Equal(0, cannon.shellContainer.childCount);
    }

    [Fact]
    public void ObstacleMoverStartsAfterItsDelayAndStopsAtTheFirstCollision()
    {
        var obstacle = SceneWith(2, typeof(ObstacleMover));
        var mover = obstacle.GetComponent<ObstacleMover>();
        // Moves along X at a speed between 4 and 6 once a 0.5 s delay has passed.
        mover.X = true;
        mover.speedMin = 4;
        mover.speedMax = 6;
        mover.delay = 0.5f;
        var parts = obstacle.Parts.Select(p => p.GetComponent<Rigidbody>()).ToArray();

        obstacle.Activate();
        // At 0.3 s the delay has not yet passed. By 0.8 s the parts move along negative x at 4 to
        // 6, with no z motion.
        Engine.RunSeconds(0.3f);
        Assert.All(parts, p => Assert.Equal(Vector3.zero, p.velocity));
        Engine.RunSeconds(0.5f);
        Assert.All(parts, p => Assert.InRange(p.velocity.x, -6, -4));
        Assert.All(parts, p => Assert.Equal(0, p.velocity.z));

        Report(obstacle, Other());
        // Velocities are zeroed by hand after the collision, and staying at zero shows the mover
        // has stopped driving the parts.
        foreach (var part in parts) part.velocity = Vector3.zero;
        Engine.RunSeconds(0.1f);
        Assert.All(parts, p => Assert.Equal(Vector3.zero, p.velocity));
    }

    [Fact]
    public void ObstacleSpinningTurnsUntilACollisionOtherThanTheRoad()
    {
        var obstacle = SceneWith(1, typeof(ObstacleSpinning));
        obstacle.Activate();
        Engine.RunSeconds(1);
        // 57.3 degrees after one second is one radian per second. The half second after the road
        // hit adds 28.6 degrees, reaching 85.9.
        Assert.Equal(57.3f, obstacle.transform.localEulerAngles.y, 0);

        Report(obstacle, Other("Road"));
        Engine.RunSeconds(0.5f);
        Assert.Equal(85.9f, obstacle.transform.localEulerAngles.y, 0);

        // A collision with any tag other than Road stops the turning, so the angle stays at 85.9.
        Report(obstacle, Other());
        Engine.RunSeconds(0.5f);
        Assert.Equal(85.9f, obstacle.transform.localEulerAngles.y, 0);
    }

    [Fact]
    public void SelfTargetShootsItsPartsAroundTheHeroASecondApart()
    {
        // Starts the whole game so GameplayManager.Instance has a hero to aim around, and makes
        // every part kinematic.
        TestGame.Start();
        var hero = GameplayManager.Instance.Hero.transform;
        var obstacle = MakeObstacle(4, typeof(SelfTarget));
        var parts = obstacle.Parts.Select(p => p.GetComponent<Rigidbody>()).ToArray();
        foreach (var part in parts) part.isKinematic = true;

        obstacle.Activate();
        // After 0.2 s only the first part has launched. It is non-kinematic with gravity off,
        // moving at (60, 0, -60), placed between x -90 and -80 and between 120 and 130 ahead of
        // the hero in z.
        Engine.RunSeconds(0.2f);
        Assert.False(parts[0].isKinematic);
        Assert.False(parts[0].useGravity);
        Assert.Equal(new Vector3(60, 0, -60), parts[0].velocity);
        Assert.InRange(parts[0].transform.position.x, -90, -80);
        Assert.InRange(parts[0].transform.position.z, hero.position.z + 120, hero.position.z + 130);
        Assert.True(parts[1].isKinematic);

        // A second later the second part launches with x mirrored, at (-60, 0, -60). After another
        // second the first part gains gravity while the second still has none.
        Engine.RunSeconds(1);
        Assert.Equal(new Vector3(-60, 0, -60), parts[1].velocity);
        Engine.RunSeconds(1);
        Assert.True(parts[0].useGravity);
        Assert.False(parts[1].useGravity);

        // Destroying the obstacle while launches are still pending must not log any error over the
        // next 3 s.
        string log = TestGame.Log(() =>
        {
            UnityEngine.Object.Destroy(obstacle.gameObject);
            Engine.RunSeconds(3);
        });
        Assert.DoesNotContain("Error", log);
    }

    [Fact]
    public void SmartObstacleKeepsItsPartsStillUntilTheFirstCollision()
    {
        var obstacle = SceneWith(2, typeof(SmartObstacle));
        obstacle.Activate();
        Engine.Frame();
        // MakeObstacle adds no ScreenBoundsListener, so these come from the obstacle scripts.
        // Until a collision, the parts stay kinematic with the listener off.
        Assert.All(obstacle.Parts, p => Assert.True(p.GetComponent<Rigidbody>().isKinematic));
        Assert.All(obstacle.Parts, p => Assert.False(p.GetComponent<Utils.ScreenBoundsListener>().enabled));

        // One reported collision frees every part and turns on every listener.
        Report(obstacle, Other());
        Assert.All(obstacle.Parts, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        Assert.All(obstacle.Parts, p => Assert.True(p.GetComponent<Utils.ScreenBoundsListener>().enabled));
    }

    [Fact]
    public void ShootingBallPushesItsBallsInTurnOnceLowEnoughOnScreen()
    {
        ShootingBall shooter = null;
        TestGame.Scene(() =>
        {
            TestGame.MainCamera(new Vector3(0, 10, -20), Vector3.zero);
            shooter = new GameObject("ShootingBall", typeof(ShootingBall)).GetComponent<ShootingBall>();
            // Starts high at y 30 with the camera at y 10, and at that height it pushes nothing.
            shooter.transform.position = new Vector3(0, 30, 20);
            shooter.shootDirection = Vector3.forward;
            shooter.shootingForce = 100;
            for (int i = 0; i < 2; i++)
            {
                var ball = new GameObject("Ball" + i, typeof(Rigidbody));
                ball.GetComponent<Rigidbody>().useGravity = false;
                ball.transform.SetParent(shooter.transform, false);
            }
        });
        var balls = shooter.GetComponentsInChildren<Rigidbody>();

        Engine.RunSeconds(0.5f);
        Assert.All(balls, b => Assert.Equal(Vector3.zero, b.velocity));

        // Once lowered to y 10, the balls are pushed forward one at a time. The first reaches a z
        // speed of 2 within 0.22 s, and the second does about 0.2 s later.
        shooter.transform.position = new Vector3(0, 10, 20);
        Engine.RunSeconds(0.22f);
        Assert.Equal(2, balls[0].velocity.z, 3);
        Assert.Equal(0, balls[1].velocity.z);
        Engine.RunSeconds(0.2f);
        Assert.Equal(2, balls[1].velocity.z, 3);
    }

    [Fact]
    public void BoxesMovingObstaclePushesItsSpheresOnceForLayerTen()
    {
        BoxesMovigObsticle boxes = null;
        TestGame.Scene(() =>
        {
            boxes = new GameObject("Boxes", typeof(BoxesMovigObsticle)).GetComponent<BoxesMovigObsticle>();
            boxes.shpereContainer = new GameObject("Spheres").transform;
            for (int i = 0; i < 2; i++)
            {
                var sphere = new GameObject("Sphere" + i, typeof(Rigidbody));
                sphere.GetComponent<Rigidbody>().useGravity = false;
                sphere.transform.SetParent(boxes.shpereContainer, false);
            }
        });
        var spheres = boxes.shpereContainer.GetComponentsInChildren<Rigidbody>();
        var layerTen = Other();
        layerTen.gameObject.layer = 10;

        // A trigger from a collider on the default layer pushes nothing.
        boxes.SendMessage("OnTriggerEnter", Other());
        Engine.RunSeconds(0.1f);
        Assert.All(spheres, s => Assert.Equal(Vector3.zero, s.velocity));

        // Two layer-10 triggers in a row still give a z speed of -100 and not -200, so the push
        // happens once.
        boxes.SendMessage("OnTriggerEnter", layerTen);
        boxes.SendMessage("OnTriggerEnter", layerTen);
        Engine.RunSeconds(0.1f);
        Assert.All(spheres, s => Assert.Equal(-100, s.velocity.z, 3));
    }

    [Fact]
    public void LavaHidesAnObstacleThatFallsInAndPutsAFlameThere()
    {
        GameObject lava = null;
        TestGame.Scene(() =>
        {
            lava = new GameObject("Lava", typeof(Lava));
            lava.transform.SetParent(new GameObject("LavaField").transform, false);
        });
        // This collider is tagged Obstacle, so the lava hides it, while the untagged leaf below
        // stays active.
        var rock = Other("Obstacle");
        rock.transform.position = new Vector3(3, 0, 5);
        var leaf = Other();

        lava.SendMessage("OnCollisionEnter", new Collision(leaf));
        Assert.True(leaf.gameObject.activeSelf);
        lava.SendMessage("OnCollisionEnter", new Collision(rock));
        Assert.False(rock.gameObject.activeSelf);
        // The flame is a ParticleSystem found under the lava's parent, placed at the rock's
        // position.
        var flame = lava.transform.parent.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(new Vector3(3, 0, 5), flame.transform.position);
    }

    [Fact]
    public void BombLogsOnlyWhenThePointerEnters()
    {
        GameObject bomb = null;
        TestGame.Scene(() => bomb = new GameObject("Bomb", typeof(Bomb)));

        Assert.Empty(TestGame.Log(() => bomb.SendMessage("OnTriggerEnter", Other())));
        // Only a trigger from an object tagged Pointer writes 123 to the log.
        Assert.Contains("123", TestGame.Log(() => bomb.SendMessage("OnTriggerEnter", Other("Pointer"))));
    }

    [Fact]
    public void SpeedAndHeightLimitersHoldTheirBodies()
    {
        Rigidbody limited = null;
        Transform frozen = null, helped = null;
        TestGame.Scene(() =>
        {
            limited = new GameObject("Limited", typeof(Rigidbody), typeof(MaxSpeedLimiter)).GetComponent<Rigidbody>();
            limited.useGravity = false;
            limited.GetComponent<MaxSpeedLimiter>().MaxVelocity = 10;
            frozen = new GameObject("Frozen", typeof(VerticalMoveFreezer)).transform;
            frozen.position = new Vector3(0, 2, 0);
            helped = new GameObject("Helped", typeof(VerticalMoveHelper)).transform;
            helped.position = new Vector3(0, 2, 0);
        });
        // One frame runs first, with both transforms at height 2, the height the scripts below
        // bring them back to.
        Engine.Frame();

        // The speed of 50 from (30, 0, 40) is cut to a magnitude of 10.
        limited.velocity = new Vector3(30, 0, 40);
        frozen.position = new Vector3(1, 7, 0);
        helped.position = new Vector3(1, 7, 0);
        Engine.RunSeconds(0.05f);
        Assert.Equal(10, limited.velocity.magnitude, 3);
        // Both transforms keep the new x of 1 but lose the rise to y 7.
        Assert.Equal(new Vector3(1, 2, 0), frozen.position);
        Assert.Equal(new Vector3(1, 2, 0), helped.position);

        // The drop to -3 is kept, so the helper undoes the rise but not the fall.
        helped.position = new Vector3(1, -3, 0);
        Engine.Frame();
        Assert.Equal(-3, helped.position.y);
    }
}

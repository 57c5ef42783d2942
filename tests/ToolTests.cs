/*
 * Drives DragMouseMove and ForceModeExample through the test Input and GUI helpers and checks the
 * Rigidbody velocities they produce. Each test builds its scene with TestGame.Scene and runs one
 * frame before any input arrives.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

public class ToolTests
{
    [Fact]
    public void DragMouseMoveDrivesTheBodyTowardTheRoadUnderTheMouse()
    {
        Rigidbody body = null;
        Camera camera = null;
        TestGame.Scene(() =>
        {
            // Placed 20 up and 20 back and pitched 45 degrees, the camera sees the road around the
            // origin.
            camera = TestGame.MainCamera(new Vector3(0, 20, -20), new Vector3(45, 0, 0));
            var road = new GameObject("Road");
            road.tag = "Road";
            // A wide, thin collider tagged Road is what the mouse ray has to hit.
            road.AddComponent<BoxCollider>().size = new Vector3(100, 0.1f, 100);
            body = new GameObject("Dragged", typeof(Rigidbody), typeof(DragMouseMove)).GetComponent<Rigidbody>();
            body.useGravity = false;
            // With gravity off, y velocity stays zero, and starting at x=10 makes a target of (10,
            // 0, 10) lie straight ahead along z.
            body.transform.position = new Vector3(10, 0.5f, 0);
        });
        Engine.Frame();

        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(10, 0, 10));
        Input.SetMouseButton(0, true);
        // A z velocity above 900 with x near zero shows the push points from the body toward the
        // hit point.
        Assert.True(TestGame.RunUntil(() => body.velocity != Vector3.zero, 0.05f));
        Assert.InRange(body.velocity.x, -10, 10);
        Assert.True(body.velocity.z > 900);
        Assert.Equal(0, body.velocity.y);

        Input.SetMouseButton(0, false);
        Engine.RunSeconds(0.05f);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void ForceModeExampleAppliesTheTypedForceOncePerButtonInItsMode()
    {
        Rigidbody body = null;
        TestGame.Scene(() =>
        {
            body = new GameObject("Ball", typeof(Rigidbody), typeof(ForceModeExample)).GetComponent<Rigidbody>();
            body.useGravity = false;
            body.mass = 2;
        });
        Engine.Frame();
        // With mass 2 and a typed x force of 10, the modes give 10 × 0.02 / 2 = 0.1 (one 0.02 s
        // step), 10 / 2 = 5, 10 × 0.02 = 0.2, and 10 for the velocity change, which ignores mass.
        var expected = new[] { ("Apply Force", 0.1f), ("Apply Impulse", 5f), ("Apply Acceleration", 0.2f), ("Apply Velocity Change", 10f) };

        foreach (var (button, velocity) in expected)
        {
            GUI.Type(0, "10");
            // The second field gets text that is not a number, and the y velocity must still stay
            // zero.
            GUI.Type(1, "ten");
            GUI.Press(button);
            Engine.RunSeconds(0.1f);
            Assert.Equal(velocity, body.velocity.x, 3);
            Assert.Equal(0, body.velocity.y);
            // The same value 0.1 s later shows the force was applied once, not on every frame.
            Engine.RunSeconds(0.1f);
            Assert.Equal(velocity, body.velocity.x, 3);

            // Reset must clear both velocity and position, so each mode starts from rest at the
            // origin.
            GUI.Press("Reset");
            Engine.RunSeconds(0.1f);
            Assert.Equal(Vector3.zero, body.velocity);
            Assert.Equal(Vector3.zero, body.transform.position);
        }
    }
}

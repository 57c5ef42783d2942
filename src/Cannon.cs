/*
 * Spawns a sphere shell every frequence frames under shellContainer, scaled to shellSize, given
 * screen-bounds and obstacle components, and pushed by a force whose x and z shares follow the
 * cannon's local yaw.
 */
using UnityEngine;
using Utils;

public class Cannon : MonoBehaviour
{
    public Vector3 initialForce;
    public Vector3 shellSize;
    public int frequence;
    public Transform shellContainer;

    private int _counter;

    private void Update()
    {
        // Counts rendered frames, so the interval in seconds varies with frame rate; a frequence
        // of zero or below never matches and fires nothing.
        _counter++;
        if (_counter == frequence)
        {
            CreateShell();
            _counter = 0;
        }
    }

    private void CreateShell()
    {
        GameObject shell = Instantiate(Resources.Load("Prefabs/Obstacle/Components/Sphere"), shellContainer, true) as GameObject;
        shell.transform.localPosition = Vector3.zero;
        shell.transform.localScale = shellSize;
        shell.AddComponent<ScreenBoundsListener>();
        shell.AddComponent<ObstacleItem>();

        // Yaw 0 keeps all of x and none of z, 90 the reverse; 45 halves both, so (1000, 200, 1000)
        // becomes (500, 200, 500).
        float angle = transform.localEulerAngles.y / 90f;

        Vector3 force = new Vector3(initialForce.x * (1 - angle), initialForce.y, initialForce.z * angle);
        shell.GetComponent<Rigidbody>().AddForce(force);
    }
}

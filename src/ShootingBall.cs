/*
 * Launches this object's direct children in sequence once the object reaches a set height on
 * screen. The first time that happens, a coroutine pushes each child with shootDirection *
 * shootingForce, waiting 0.15 seconds before each push. _shown keeps the launch from ever
 * repeating.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ShootingBall : MonoBehaviour
{
    private bool _shown;
    public Vector3 shootDirection;
    public int shootingForce;


    private void FixedUpdate()
    {
        if (!_shown && CheckBounds())
        {
            _shown = true;
            StartCoroutine(ShootBalls());
        }
    }

    IEnumerator ShootBalls()
    {
        // GetComponentInChildren checks this object first, so this is its own Transform. The
        // foreach over it visits only direct children, and each child needs a Rigidbody.
        Transform children =
            GetComponentInChildren<Transform>();

        foreach (Transform item in children)
        {
            yield return new WaitForSeconds(0.15f);
            item.GetComponent<Rigidbody>().AddForce(shootDirection * shootingForce);
        }
    }

    private bool CheckBounds()
    {
        // Screen y is measured from the bottom, and Screen.height / 2 uses integer division. On a
        // 1920-pixel screen, the launch fires once the object's screen y drops to 1210 or below.
        return Camera.main.WorldToScreenPoint(transform.position).y <= (Screen.height / 2 + 250);
    }
}

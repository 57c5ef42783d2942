/*
 * Fires an obstacle's first four parts at the hero as projectiles, one second apart, once the
 * obstacle is activated. Each shot takes the next part, makes it non-kinematic with gravity off,
 * and places it at a fixed side relative to the hero's z. The part then gets a diagonal velocity
 * across the hero's path, and its gravity returns two seconds later. All tweens are kept so
 * OnDestroy can kill any still pending.
 */
using System.Collections.Generic;
using DefaultNamespace.Managers;
using DG.Tweening;
using UnityEngine;

public class SelfTarget : MonoBehaviour
{
    private Obstacle _obstacle;
    private int index = 0;
    private List<Tween> _tweens;
    
    private void Awake()
    {
        _obstacle = GetComponent<Obstacle>();
        _tweens = new List<Tween>();
    }

    void Shoot()
    {
        var heroTransform = GameplayManager.Instance.Hero.transform;
        // index grows by one per shot, so the four scheduled shots use Parts[0] to Parts[3] and
        // need at least four parts.
        var bulletRig = _obstacle.Parts[index].GetComponent<Rigidbody>();
        bulletRig.isKinematic = false;
        bulletRig.useGravity = false;
        switch (index)
        {
            case 0:
                // With the hero at z = 1000, the part starts at (-90, y, 1130) moving at (60, 0,
                // -60). It crosses x = 0 after 90 / 60 = 1.5 seconds at z = 1040. Shots 0 and 1
                // come from ahead, shots 2 and 3 from 60 behind, and the starting height is kept.
                bulletRig.transform.position = new Vector3(-90, bulletRig.transform.position.y, heroTransform.position.z + 130);
                bulletRig.velocity = new Vector3(60, 0, -60);
                break;
            case 1:
                bulletRig.transform.position = new Vector3(90, bulletRig.transform.position.y, heroTransform.position.z + 130);
                bulletRig.velocity = new Vector3(-60, 0, -60);
                break;
            case 2:
                
                bulletRig.transform.position = new Vector3(90, bulletRig.transform.position.y, heroTransform.position.z - 60);
                bulletRig.velocity = new Vector3(-60, 0, 60);
                break;
            case 3:
                bulletRig.transform.position = new Vector3(-90, bulletRig.transform.position.y, heroTransform.position.z - 60);
                bulletRig.velocity = new Vector3(60, 0, 60);
                break;
        }

        // The part flies straight for 2 seconds, by which point it is past x = 0, and then falls.
        _tweens.Add(DOVirtual.DelayedCall(2f, () =>
        {
            bulletRig.useGravity = true;
        }).Play());
        index++;
    }

    void ObstacleActivated()
    {
        // The four shots are queued at 0, 1, 2 and 3 seconds after activation.
        _tweens.Add(DOVirtual.DelayedCall(0, () =>
        {
            Shoot();
        }));
        
        _tweens.Add(DOVirtual.DelayedCall(1f, () =>
        {
            Shoot();
        }));
        
        _tweens.Add(DOVirtual.DelayedCall(2, () =>
        {
            Shoot();
        }));
        
        _tweens.Add(DOVirtual.DelayedCall(3, () =>
        {
            Shoot();
        }));
    }

    private void OnDestroy()
    {
        if (_tweens != null)
        {
            foreach (var tween in _tweens)
            {
                // Tweens that are still pending are killed, so their callbacks do not run against
                // destroyed objects.
                tween?.Kill();
            }
        }
    }
}

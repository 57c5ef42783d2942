/*
 * Reacts to the first collider entering its trigger. It spawns a particle effect under itself,
 * hides its mesh, disables all its colliders, shows its "stump" child and fires a light haptic
 * tap.
 */
using DefaultNamespace.Managers;
using Welnora.Core.Utils;
using UnityEngine;

public class Tree : MonoBehaviour
{
    private void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        GenerateCoin(transform.localPosition, transform.parent);
        var particles = (GameObject) Instantiate(Resources.Load("Prefabs/TreeDestroyParticles"));
        // With worldPositionStays false, the particles keep the prefab's local pose relative to
        // the tree.
        particles.transform.SetParent(transform, false);
        particles.GetComponent<ParticleSystem>().Play();
      
        GetComponent<MeshRenderer>().enabled = false;
        // With every collider off, the trigger cannot fire a second time.
        DisableColliders();
        transform.Find("stump").gameObject.SetActive(true);
        IosHapticManager.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
    }

    private void DisableColliders()
    {
        var colliders = GetComponents<Collider>();
        colliders.ForEach((c) => { c.enabled = false; });
    }


    private void GenerateCoin(Vector3 position, Transform parent)
    {
    }
}

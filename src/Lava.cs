/*
 * When an object tagged Obstacle hits the lava, hides that object and spawns a LavaFlame prefab at
 * its position under the lava's parent.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Equals("Obstacle"))
        {
            Vector3 colPos = other.transform.position;
            Transform lavaParent = transform.parent;
            other.gameObject.SetActive(false);
            var flame = Instantiate(Resources.Load("Prefabs/LavaFlame")) as GameObject;
            flame.transform.SetParent(lavaParent, false);
            flame.transform.position = colPos;
        }
    }
}

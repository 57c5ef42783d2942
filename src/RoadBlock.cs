/*
 * Init must run before Path is read. It records the world positions of the children under the Path
 * child, in hierarchy order. Then it places one randomly shrunk Tree prefab instance at each child
 * of the Trees child.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadBlock : MonoBehaviour {
    public List<Vector3> Path { get; private set; }

    private List<Transform> _treesPoint;

    public void Init() {
        InitPath();
        InitTree();
    }

    private void InitPath() {
        Path = new List<Vector3>();
        // GetComponentInChildren checks the object itself first, so this returns the Path
        // transform, and the loop walks its direct children.
        Transform path = transform.Find("Path").GetComponentInChildren<Transform>();

        foreach (Transform waypoint in path) {
            Path.Add(waypoint.transform.position);
        }
    }

    private void InitTree() {
        _treesPoint = new List<Transform>();
        Transform treesPath = transform.Find("Trees").GetComponentInChildren<Transform>();

        // The markers are collected first because each new tree is parented under the same Trees
        // transform, which would otherwise change the children being enumerated.
        foreach (Transform tree in treesPath) {
            _treesPoint.Add(tree);
        }

        foreach (Transform treesPoint in _treesPoint) {
            GameObject obj = GetSkinTree();
            SetTreeScale(obj.transform);
            obj.transform.SetParent(treesPoint.parent);
            obj.transform.position = treesPoint.position;
            obj.name = "Tree";
        }
    }

    public GameObject GetSkinTree() {
        return Instantiate(Resources.Load("Prefabs/Road/Tree")) as GameObject;
    }

    private void SetTreeScale(Transform tree) {
        // The same random amount is subtracted from all three axes, so a unit-scale tree ends up
        // between 0.6 and 1.
        float num = Random.RandomRange(0f, 0.4f);

        tree.localScale = new Vector3(tree.localScale.x - num, tree.localScale.y - num, tree.localScale.z - num);
    }
}

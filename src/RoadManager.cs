/*
 * Builds a level's road from block prefabs laid out along z, then merges the blocks' own waypoint
 * lists into one Path for the sheep to follow. InitRoads fixes the order: a start block, repeating
 * middle and bridge blocks sized from the configured road length, a river block and an end block.
 * Every block passes through GenerateBlock, which positions it from the running slot index,
 * records it, initialises its RoadBlock and raises RoadBlockGeneratedEvent. Blocks near a hard
 * obstacle get their tree swapped for a mushroom registered with the mushroom manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Level;
using UnityEngine;

public class RoadManager : MonoBehaviour
{
    public event Action<Transform, int> RoadBlockGeneratedEvent = delegate { };

    public List<Vector3> Path { get; private set; }

    /// <summary>
    /// Prefab names under Prefabs/Road, picked by index; index 4 is also how SetPosition recognises
    /// the river block.
    /// </summary>
    private readonly List<string> _blockNames = new List<string>
        {"RoadStart", "RoadMiddle0", "RoadMiddle1", "RoadEnd", "RoadRiver", "RoadBridgeStart", "RoadBridge", "RoadBridgeEnd"};

    private LevelConfig _levelsConfig;
    private int _blockPositionIndex;
    private readonly List<Transform> _blocks = new List<Transform>();
    private List<float> _hardObstaclesPosition;

    /// <summary>
    /// Reads the first block, the start block; with no blocks, as after Remove, the index throws.
    /// </summary>
    public bool IsRendered()
    {
        MeshRenderer block = _blocks[0].GetComponent<MeshRenderer>();
        return block.isVisible;
    }

    public void InitRoads(LevelConfig levelsConfig, List<float> hardObstaclesPosition)
    {
        // Slot 1 is the first slot used, so the start block sits one 56-unit step beyond its
        // prefab's own z.
        _blockPositionIndex = 1;
        _levelsConfig = levelsConfig;
        _hardObstaclesPosition = hardObstaclesPosition;
        GenerateStartBlock();
        InitRoad(_levelsConfig.ObstaclesConfig.RoadSize);
        GenerateRiverBlock();
        GenerateEndBlock();
        // Runs last because it reads the blocks list, which must already hold every block in road
        // order.
        InitMovingPath();
    }

    private void InitRoad(float roadSize)
    {
        GenerateRoad(roadSize);
    }

    int CalculatePartsCount(float roadSize)
    {
        // Each part covers 56 units, rounded up: a road size of 300 gives 5.36, so 6 parts.
        return Mathf.CeilToInt(roadSize / 56);
    }

    private void GenerateRoad(float roadSize)
    {
        int partsCount = CalculatePartsCount(roadSize);

        // Pattern repeats every 6 parts: left, right, then a four-block bridge that itself uses up
        // the rest of the cycle.
        for (int i = 0; i < partsCount; i++)
        {
            // Trace with 6 parts: i=0 left, i=1 right, i=2 a four-block bridge that moves i to 5,
            // then the loop ends at 6. The mushroom check runs once per pass, so after a bridge
            // only its end block is checked. Even 3 parts yield the full bridge.
            if (i % 6 == 0)
            {
                GenerateMiddleLeftBlock();
            }
            else if (i % 6 == 1)
            {
                GenerateMiddleRightBlock();
            }
            else if (i % 6 == 2)
            {
                // GenerateBridge(2) returns 3; with the loop's own increment i jumps by 4, back to
                // a multiple of 6.
                i += GenerateBridge(2);
            }
            GenerateMushroom();
        }
    }

    private int GenerateBridge(int length)
    {
        GenerateBridgeStartBlock();
        for (int i = 0; i < length; i++)
        {
            GenerateBridge();
        }

        GenerateBridgeEndBlock();
        // One less than the blocks made (start, length middles, end), since the caller's loop adds
        // the final step.
        return length + 1;
    }

    /// <summary>
    /// Swaps the newest block's tree for a mushroom when a hard obstacle lies within 28 to 84 units
    /// ahead of the block's z. The first matching obstacle is enough: a block gets one mushroom.
    /// </summary>
    private void GenerateMushroom()
    {
        float position = _blocks.Last().position.z;
        foreach (var obstacle in _hardObstaclesPosition)
        {
            if (((obstacle - 56 - 28 <= position) && (obstacle - 28 >= position)))
            {
                ReplaceTree();
                break;
            }
        }
    }

    private void ReplaceTree()
    {
        // The block must hold a Trees/Tree child; Find returns null otherwise and reading
        // gameObject throws.
        GameObject tree = _blocks.Last().Find("Trees/Tree").gameObject;

        GameObject mushroom = Instantiate(Resources.Load("Prefabs/Mushroom")) as GameObject;
        mushroom.transform.SetParent(tree.transform.parent);
        // The mushroom takes the tree's world position under the same parent, then the tree is
        // destroyed at frame end.
        mushroom.transform.position = tree.transform.position;
        mushroom.name = "Mushroom";

        GameplayManager.Instance.MushroomManager.Add(mushroom.transform.GetComponent<Mushroom>());
        Destroy(tree);
    }

    private void InitMovingPath()
    {
        Path = new List<Vector3>();

        foreach (Transform block in _blocks)
        {
            RoadBlock roadBlock = block.GetComponent<RoadBlock>();
            Path.AddRange(roadBlock.Path);
        }
    }

    private void GenerateBlock(string blockName)
    {
        // Instantiated under this object without keeping world space, so the prefab's own position
        // becomes local to the manager before SetPosition reads it.
        GameObject block = Instantiate(Resources.Load("Prefabs/Road/" + blockName), transform, false) as GameObject;
        block.name = blockName;
        SetPosition(blockName, block);

        // Added before RoadBlock.Init and the event, so listeners receive a 1-based count that
        // includes this block.
        _blocks.Add(block.transform);
        block.GetComponent<RoadBlock>().Init();
        RoadBlockGeneratedEvent(block.transform, _blocks.Count);

        _blockPositionIndex++;
    }

    private void SetPosition(string blockName, GameObject block)
    {
        if (blockName == _blockNames[4])
        {
            SetRiverPosition(block.transform);
            InitRiverText(block.transform.Find("Text").gameObject);
        }
        else
        {
            SetRegularPosition(block.transform);
        }
    }

    private void InitRiverText(GameObject textGO)
    {
        TextMesh text = textGO.GetComponent<TextMesh>();
        // Shows the level one-based: CurrentLevel 0 prints LEVEL 1.
        text.text = "LEVEL " + (GameManager.Instance.CurrentLevel + 1);
    }

    private void SetRegularPosition(Transform block)
    {
        // Each later block sits 0.01 lower than the one before; slot 3, for example, drops by
        // 0.03.
        float roadOffset = -0.01f * _blockPositionIndex;
        block.position = new Vector3(0, block.localPosition.y + roadOffset, (_blockPositionIndex * 56) + block.position.z);
    }

    private void SetRiverPosition(Transform block)
    {
        // The river is placed half a block further on, at slot times 56 plus 28, and uses an extra
        // slot, so with GenerateBlock's own increment the index moves by two.
        block.position = new Vector3(0, block.localPosition.y, (_blockPositionIndex * 56) + 28);
        _blockPositionIndex++;
    }

    public void Remove()
    {
        foreach (Transform block in _blocks)
        {
            Destroy(block.gameObject);
        }
        // Path is left as it was; only the blocks go, and InitRoads resets the slot index.
        _blocks.Clear();
    }

    private void GenerateBridge()
    {
        GenerateBlock(_blockNames[6]);
    }

    private void GenerateBridgeEndBlock()
    {
        GenerateBlock(_blockNames[7]);
    }

    private void GenerateBridgeStartBlock()
    {
        GenerateBlock(_blockNames[5]);
    }

    private void GenerateStartBlock()
    {
        GenerateBlock(_blockNames[0]);
    }

    private void GenerateEndBlock()
    {
        GenerateBlock(_blockNames[3]);
    }

    private void GenerateRiverBlock()
    {
        GenerateBlock(_blockNames[4]);
    }

    private void GenerateMiddleLeftBlock()
    {
        GenerateBlock(_blockNames[1]);
    }

    private void GenerateMiddleRightBlock()
    {
        GenerateBlock(_blockNames[2]);
    }
}

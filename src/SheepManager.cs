/*
 * Spawns, tracks and removes the flock: sheep are kept by formation Index, TotalCount counts the
 * living ones, and a separate hero sits outside the dictionary. A sheep's collision reports back
 * through RemoveSheep, which leaves a tombstone and fails the level when none remain, while
 * MoveFinished makes the flock jump and completes the level. Around the river, sheep and hero are
 * reparented onto the raft and then back to ParentContainer.
 */
using Welnora.Core.Utils;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class SheepManager : MonoBehaviour
{
    /// <summary>
    /// Keys are formation slots 0 to 7, so gaps appear as sheep die, and AddSheep refills the
    /// lowest one.
    /// </summary>
    private Dictionary<int, Transform> _sheeps = new Dictionary<int, Transform>();
    public int TotalCount { get; private set; }

    public Transform ParentContainer;
    public Transform TombstonsContainer;
    /// <summary>
    /// Matches the eight formation offsets each Sheep reads by Index.
    /// </summary>
    private const int ItemsCount = 8;

    public Transform Hero { get; private set; }

    private void RemoveAllSheeps()
    {
        foreach (var sheepData in _sheeps)
        {
            var sheepComponent = sheepData.Value.GetComponent<Sheep>();
            // Each sheep unsubscribes and destroys itself; the dictionary is cleared only after
            // the loop, since removing during enumeration would throw.
            sheepComponent.Remove();
        }
        _sheeps.Clear();
        RemoveHero();
    }

    public void InitItems()
    {
        // Reset runs first because InitSheep spawns TotalCount sheep; after a won level the
        // survivors' count carries over, so five survivors respawn as slots 0 to 4.
        Reset();
        InitSheep();
        InitHero();
    }

    private void InitSheep()
    {
        _sheeps.Clear();
        for (var i = 0; i < TotalCount; i++)
        {
            GameObject sheep = CreateSheep(i);
            _sheeps.Add(i, sheep.transform);
        }
    }

    private GameObject CreateSheep(int index)
    {
        GameObject sheep = Instantiate(Resources.Load("Prefabs/Sheep")) as GameObject;
        sheep.name = "Sheep" + index;
        sheep.GetComponent<Sheep>().Index = index;
        SetSheepParent(sheep.transform);

        return sheep;
    }

    private void InitHero()
    {
        GameObject hero = Instantiate(Resources.Load("Prefabs/Hero")) as GameObject;
        hero.name = "Hero";
        SetSheepParent(hero.transform);
        // Kept apart from the dictionary, so GetFirstSheep and MoveFinished's loop do not include
        // the hero.
        Hero = hero.transform;
    }

    private void RemoveHero()
    {
        if (Hero != null)
        {
            var heroComponent = Hero.GetComponent<Sheep>();
            heroComponent.Remove();
            Hero = null;
        }
    }

    public Transform GetFirstSheep()
    {
        // Null when empty, in which case ScoreManager keeps its last positions.
        return _sheeps.Count > 0 ? _sheeps.FirstOrDefault().Value : null;
    }

    private void SetSheepParent(Transform sheep)
    {
        // worldPositionStays false keeps the prefab's local placement relative to the container.
        sheep.SetParent(ParentContainer, false);
    }

    public void RemoveSheep(Sheep sheep)
    {
        // The tombstone goes at ground height 0, under the sheep's x and z.
        Vector3 tombstonePos = new Vector3(sheep.transform.position.x, 0, sheep.transform.position.z);
        InitTombstone(tombstonePos);
        _sheeps.Remove(sheep.Index);
        TotalCount--;
        if (TotalCount == 0)
        {
            // The fail call is delayed by 0.8 seconds.
            DOVirtual.DelayedCall(0.8f, GameManager.Instance.LevelFail);
        }
    }

    /// <summary>
    /// Fills a free slot and counts it; with all eight slots taken, First throws
    /// InvalidOperationException and nothing is added.
    /// </summary>
    public void AddSheep()
    {
        // Takes the lowest formation Index that no living sheep holds.
        var index = Enumerable.Range(0, ItemsCount).First(i => !_sheeps.ContainsKey(i));
        GameObject sheep = CreateSheep(index);
        _sheeps.Add(index, sheep.transform);
        TotalCount++;
    }

    private void Reset()
    {
        // Only a lost level restores the full eight; a won level keeps the current TotalCount.
        if (!GameManager.Instance.LevelWin)
        {
            TotalCount = ItemsCount;
        }
    }

    private void InitTombstone(Vector3 position)
    {
        GameObject tombstone = Instantiate(Resources.Load("Prefabs/Tombstone"), transform, false) as GameObject;
        tombstone.transform.position = position;
        // Spawned under this object, then moved to TombstonsContainer, keeping its world position.
        tombstone.transform.SetParent(TombstonsContainer);
    }

    public void Remove()
    {
        RemoveAllSheeps();
        TombstonsContainer.transform.GetChildList().ForEach(child =>
        {
            Destroy(child.gameObject);
        });
    }

    public void MoveFinished()
    {
        foreach (var sheepData in _sheeps)
        {
            var sheepComponent = sheepData.Value.GetComponent<Sheep>();
            sheepComponent.PlayJumpAnimation();
        }
        // Completion follows 0.7 seconds later, by which time every random jump delay of up to 0.5
        // seconds has passed.
        DOVirtual.DelayedCall(0.7f, GameManager.Instance.LevelComplete);
    }

    public void StartMoveOnRiver(Transform Raft)
    {
        foreach (var sheepData in _sheeps)
        {
            MoveSheepOnRaft(Raft, sheepData.Value);
            var sheepComponent = sheepData.Value.GetComponent<Sheep>();
            sheepComponent.GoOnRaft();
        }
        // The hero is paused before parenting and the sheep after it; either way each ends up a
        // child of the raft and rides with it.
        Hero.GetComponent<Sheep>().GoOnRaft();
        MoveSheepOnRaft(Raft, Hero);
    }

    public void EndMoveOnRiver()
    {
        // SetParent keeps world position, so each one stays where the raft left it.
        MoveSheepOffRaft(Hero);
        foreach (var sheepData in _sheeps)
        {
            MoveSheepOffRaft(sheepData.Value);
        }
        GameplayManager.Instance.MoveFinished();
    }

    void MoveSheepOnRaft(Transform raft, Transform sheep)
    {
        sheep.SetParent(raft);
    }

    void MoveSheepOffRaft(Transform sheep)
    {
        sheep.SetParent(ParentContainer);
    }
}

/*
 * Collects Mushroom objects. Remove calls each one's Remove, duplicates included, then clears the
 * list, so Count returns zero afterwards.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MushroomManager : MonoBehaviour {
    private List<Mushroom> _mushrooms = new List<Mushroom>();

    public void Add(Mushroom mushroom) {
        _mushrooms.Add(mushroom);
    }

    public void Remove() {
        foreach (Mushroom mushroom in _mushrooms) {
            mushroom.Remove();
        }

        _mushrooms.Clear();
    }

    public int Count() {
        return _mushrooms.Count;
    }
}

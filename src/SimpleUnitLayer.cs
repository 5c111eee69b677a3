/*
 * Row of cells, one per entry of Player.units, spaced 124 apart. Create runs only once, whether it
 * is called by Start or earlier. NotifyShow slides every cell in from 480 to the left, and
 * NotifyCongratulations is passed on to each cell.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class SimpleUnitLayer : GridLayer<SimpleUnitCell, Unit>
{
    protected bool created;

    public void Awake() {
        cell_layer = this.gameObject;
    }

    public override float cell_offset { get { return -124f; } }
    public override float cell_gap    { get { return 124f; } }

    public void Start() {
        Create();
    }

    public void Create() {
        if (! created) {
            created = true;
            for (int i = 0, len = Player.units.Length; i < len; i++)
                add_cell(Player.units[i]);
        }
    }

    public void NotifyShow(float delay) {
        float order = 0;
        int count = cells.Count;
        foreach (GameObject cell in cells) {
            float x = cell.transform.localPosition.x;
            EaseOutCubic(Delay(FromX(TweenX(cell, 0.3f, x), x - 480),
                               delay + (count - order - 1) * 0.05f));
            order++;
        }
    }

    public void NotifyCongratulations() {
        for (int i = 0, len = cells.Count; i < len; i++) {
            cell_at(i).NotifyCongratulations();
        }
    }
}

/*
 * Adds nothing to StageSelectCell, so it behaves exactly like it.
 */
using System;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class StageSelectNormalCell : StageSelectCell {
    
    public StageSelectNormalCell() {
    }
}

/*
 * Names each state a piece can be in, from uninitialized through deletion to destroyed.
 */
using System;

[Serializable]
public enum PieceMode {
        UnInitialized,
        Idle,
        Touching,
        PreZipping,
        Zipped,
        Damaged,
        Matched,
        Deleting,
        DelayedDeleting,
        ChangingColor,
        UpdatingZipCount,
        BeforeDestroy,
        Destroyed}

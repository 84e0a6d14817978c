/*
 * Serializable enum with Sprite_Add at 0 and Sprite_Remove at 1 by implicit numbering.
 */
using System;
using UnityEngine;

namespace SimpleSpritePacker
{
    [System.Serializable]
    public enum SPActionType
    {
        Sprite_Add = 0,
        Sprite_Remove,
    }
}

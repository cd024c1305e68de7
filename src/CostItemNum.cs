/*
 * Serializable pairing of an item type with a count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class CostItemNum
{
    public ItemIdEnum itemType;
    public int num;
}

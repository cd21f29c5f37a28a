/*
 * Serializable container that keeps a list of WheelInventory entries in one public field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WheelData
{
    public List<WheelInventory> _wheelsdata;
}

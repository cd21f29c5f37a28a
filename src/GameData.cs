/*
 * Serializable container that keeps a list of TruckInventory entries in one public field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class GameData
{
    public List<TruckInventory> _data;
}

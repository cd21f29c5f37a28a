using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TruckInventory
{
    /// <summary>
    /// Fields stay public so JsonUtility saves them with the truck data; ownership, selection and
    /// upgrade levels would be lost on reload if they lived in properties.
    /// </summary>
    public string _name;
    public int _TruckId;
    public int _cost;
    public TruckCategory _tc;
    public bool _isbuy;
    public bool _isselected;
    public int _power1;
    public int _power2;
    public float _spinupturbine;
    public float _powerTurbine;
    public int _Engine;
    public int _Turbo;
    public int _DriveTrain;
    public int _Suspension;
    public int _Control;
    public int highest_Engine;
    public int highest_Turbo;
    public int highest_DriveTrain;
    public int highest_Suspension;
    public int highest_Control;
    public int _PlayerMass;
    public float _PlayerDrag;
    public List<WheelInventory> wheelInventoryinfo;

    /// <summary>
    /// Argument order follows DataController's seeding lines; the six gear values and the two
    /// later turbo floats are not read by any script, so they are not kept.
    /// </summary>
    public TruckInventory(string name, int truckId, int gear1, int gear2, int gear3, int gear4, int gear5, int gear6,
        float spinupturbine, float turbo2, float turbo3, int power1, int power2, int cost, float powerTurbine,
        TruckCategory tc, int playerMass, float playerDrag)
    {
        _name = name;
        _TruckId = truckId;
        _spinupturbine = spinupturbine;
        _power1 = power1;
        _power2 = power2;
        _cost = cost;
        _powerTurbine = powerTurbine;
        _tc = tc;
        _PlayerMass = playerMass;
        _PlayerDrag = playerDrag;
        wheelInventoryinfo = new List<WheelInventory>();
    }
}

using System;
using UnityEngine;

[Serializable]
public class WheelInventory
{
    /// <summary>
    /// Public fields are the saved keys; _isbuy and _isselected must be fields to survive a reload.
    /// </summary>
    public string _name;
    public int _wheelid;
    public int _price;
    public bool _isbuy;
    public bool _isselected;

    public WheelInventory(string name, int wheelid, int price)
    {
        _name = name;
        _wheelid = wheelid;
        _price = price;
    }

    public string Name
    {
        get
        {
            return _name;
        }
    }

    public int WheelID
    {
        get
        {
            return _wheelid;
        }
    }

    public int Price
    {
        get
        {
            return _price;
        }
    }
}

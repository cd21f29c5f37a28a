using System;
using UnityEngine;

/// <summary>
/// One story race as DataController lists it; built in code on every start and never saved.
/// </summary>
public class RaceDescription
{
    public int ID;
    public RaceName RaceName;
    public string Name;
    public int EntryFee;
    public int Payout;
    public int _Goal;
    public int AIMass;
    public int TruckNum;
    public int AITopSpeed;
    public PaltformsMat PlatformMat;

    /// <summary>
    /// The category, second string and unlock flag are part of DataController's lines but no
    /// script reads them.
    /// </summary>
    public RaceDescription(int id, RaceName raceName, TruckCategory category, string name, string subtitle, int entryFee,
        int payout, int goal, bool unlocked, int aiMass, int truckNum, int aiTopSpeed, PaltformsMat platform)
    {
        ID = id;
        RaceName = raceName;
        Name = name;
        EntryFee = entryFee;
        Payout = payout;
        _Goal = goal;
        AIMass = aiMass;
        TruckNum = truckNum;
        AITopSpeed = aiTopSpeed;
        PlatformMat = platform;
    }
}

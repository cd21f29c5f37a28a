using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CareerList
{
    /// <summary>
    /// Field name is the saved key of the career progress.
    /// </summary>
    public List<CareerDesciption> _careerdata;
}

[Serializable]
public class CareerDesciption
{
    /// <summary>
    /// Completed is a field so that JsonUtility keeps it across a reload.
    /// </summary>
    public int CarrerID;
    public CareerMode CareerMode;
    public string Name;
    public int Award;
    public int Goal;
    public int AITopSPEED;
    public bool Completed;

    /// <summary>
    /// The event number and entry fee are part of DataController's lines but no script reads
    /// them.
    /// </summary>
    public CareerDesciption(int carrerID, CareerMode careerMode, int number, int entryFee, int award, int goal,
        string name, PaltformsMat platform, int aiTopSpeed)
    {
        CarrerID = carrerID;
        CareerMode = careerMode;
        Award = award;
        Goal = goal;
        Name = name;
        AITopSPEED = aiTopSpeed;
    }
}

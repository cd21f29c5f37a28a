/*
 * Serializable race-result records: ResultData wraps a list of RaceResult, and each RaceResult
 * holds a name, race id, completion flag and final score. The public underscore fields hold the
 * state, and each property reads and writes its matching field with no extra logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResultData
{
    public List<RaceResult> _resultdata;
}

[Serializable]
public class RaceResult
{
    public string _name;
    public int _raceid;
    public bool _iscomplete;
    public int _finalScore;

    /// <summary>
    /// Copies each argument straight into its field, with no validation.
    /// </summary>
    public RaceResult(string name, int raceid, bool iscomplete, int finalScore)
    {
        _name = name;
        _raceid = raceid;
        _iscomplete = iscomplete;
        _finalScore = finalScore;
    }

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }
    public int RaceID
    {
        get
        {
            return _raceid;
        }
        set
        {
            _raceid = value;
        }
    }

    public bool ISComplete
    {
        get
        {
            return _iscomplete;
        }
        set
        {
            _iscomplete = value;
        }
    }

    public int FinalScore
    {
        get
        {
            return _finalScore;
        }
        set
        {
            _finalScore = value;
        }
    }
}

/*
 * Client copy of one flower record: its id, owner pid, pot and flower type bytes, the added and
 * total experience, and a need-water flag. It is built zeroed or from a PFlowerInfo; PlantControl
 * creates one for each state reply and clears isNeedWater after a successful watering.
 */
using UnityEngine;
using Com.Net;

public class PlantData
{
    ulong _id;
    ulong _pid;
    byte _pot;
    byte _flower;
    uint _addExp;
    uint _totalExp;
    public ulong id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public ulong pid
    {
        get
        {
            return _pid;
        }
        set
        {
            _pid = value;
        }
    }
    public byte pot
    {
        get
        {
            return _pot;
        }
        set
        {
            _pot = value;
        }
    }
    public byte flower
    {
        get
        {
            return _flower;
        }
        set
        {
            _flower = value;
        }
    }
    public uint addExp
    {
        get
        {
            return _addExp;
        }
        set
        {
            _addExp = value;
        }
    }
    public uint totalExp
    {
        get
        {
            return _totalExp;
        }
        set
        {
            _totalExp = value;
        }
    }

    bool _isNeedWater = false;
    public bool isNeedWater
    {
        get
        {
            return _isNeedWater;
        }
        set
        {
            _isNeedWater = value;
        }
    }

    public PlantData()
    {
        id = 0;
        pid = 0;
        pot = 0;
        flower = 0;
        addExp = 0;
        totalExp = 0;
        isNeedWater = false;
    }
    /// <summary>
    /// bottom_type maps to pot, flower_type to flower, and inc_exp and total_exp to addExp and
    /// totalExp.
    /// </summary>
    public PlantData(PFlowerInfo info)
    {
        id = info.flower_id;
        pid = info.pid;
        pot = info.bottom_type;
        flower = info.flower_type;
        addExp = info.inc_exp;
        totalExp = info.total_exp;
        // isNeedWater is true only when info.water equals 1; any other value, such as 0 or 2,
        // leaves it false.
        isNeedWater = info.water.Equals(1);
    }
}

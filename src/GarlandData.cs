/*
 * Holds one garland's id and state byte, either zeroed or copied from a PHeadBorderInfo;
 * PlantControl builds one per received entry, and GarlandItem reads and rewrites the state.
 */
using UnityEngine;
using Com.Net;

public class GarlandData
{
    uint _id;
    byte _state;
    public uint id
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
    public byte state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }
    public GarlandData()
    {
        id = 0;
        state = 0;
    }
    public GarlandData(PHeadBorderInfo info)
    {
        id = info.head_border;
        state = info.state;
    }
}

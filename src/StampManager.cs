using Com.Data;
using Com.Proto;
using Com.Proto.Enums;
using SimpleJson;
using UnityEngine;

/// <summary>
/// No members.
/// </summary>
public class StampManager : Singleton<StampManager>
{
}

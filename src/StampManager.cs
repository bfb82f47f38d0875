/*
 * Declares StampManager as a singleton type that adds no members of its own.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class StampManager : Singleton<StampManager>
{
}

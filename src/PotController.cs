/*
 * A Unity component that carries a public reference to an EntityPot.
 */
using UnityEngine;


public class PotController : MonoBehaviour
{
    public Com.Core.EntityPot pot;
    void Awake()
    {
    }

    void Update()
    {
    }

    public void Init(Com.Core.EntityPot pot)
    {
    }
}

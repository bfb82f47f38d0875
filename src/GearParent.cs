/*
 * Unity component holding an id and a type label assigned in Start.
 */
using UnityEngine;

public class GearParent : MonoBehaviour {
	public int id;
	private string gearTypeValue;
	public string gearType {
		get { return gearTypeValue; }
		protected set { gearTypeValue = value; }
	}

    // Use this for initialization
    void Start () {
		// Until Start runs, gearType reads null.
		this.gearType = "GearParent";
	}
}

/*
 * Exposes a TurnRange value for a turret and has no behaviour of its own.
 */
using UnityEngine;

public class TurretController : MonoBehaviour {
	public float TurnRange = 0;
	
	public void Start(){}
}

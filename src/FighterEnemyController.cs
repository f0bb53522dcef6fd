/*
 * Makes an enemy fighter chase the player by passing the local fighter's position to its
 * FighterController every frame while that fighter exists.
 */
using UnityEngine;

public class FighterEnemyController : MonoBehaviour {
	FighterController _controller;
	
	public void Start(){
		 _controller = GetComponent<FighterController>();
	}
	
	public void Update(){
		if(FighterCameraController.LocalFighter != null){
			_controller.TargetAt(FighterCameraController.LocalFighter.transform.position);
		}
	}
}

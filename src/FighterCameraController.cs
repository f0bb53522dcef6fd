/*
 * While the right mouse button is held, steers the player's fighter toward the world point under
 * the cursor and puts an indicator there. On release it pulses the indicator. Each frame it eases
 * the main camera toward a spot above the fighter.
 */
using UnityEngine;

public class FighterCameraController : MonoBehaviour {
	public float CameraY = 10;
	
	public GameObject SelectionIndicator;
	/// <summary>
	/// Start sets this so FighterEnemyController can chase the player; if several instances exist,
	/// the last one started wins.
	/// </summary>
	public static GameObject LocalFighter;
	
	FighterController _controller;
	
	public void Start(){
		 _controller = GetComponent<FighterController>();
		 LocalFighter = gameObject;
	}
	
	public void Update() {
		if(Input.GetKey(KeyCode.Mouse1)){
			// Using the camera's height as the screen depth lands the point on the y = 0 plane
			// when the camera looks straight down.
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Camera.main.transform.position.y));
			_controller.TargetAt(point);
			SelectionIndicator.transform.position = point + Vector3.down * 0.5f;
			SelectionIndicator.transform.localScale = Vector3.one;
		}
		else if(Input.GetKeyUp(KeyCode.Mouse1)){
			Go.to(SelectionIndicator.transform, 0.2f, new GoTweenConfig().scale(Vector3.one * 2).setIterations(2, GoLoopType.PingPong));
		}
		// Each frame the camera closes a deltaTime fraction of the gap to a point CameraY above
		// the fighter, shifted ahead by its velocity.
		Camera.main.transform.position += (transform.position + _controller.Velocity + new Vector3(0, CameraY, 0) - Camera.main.transform.position) * Time.deltaTime;
	}
}

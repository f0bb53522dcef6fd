/*
 * Each frame, turns the object toward the point 10 units along the ray through the cursor in its
 * child camera. It slerps by Damping × deltaTime, so the turn slows as it closes in.
 */
using UnityEngine;

public class ManualControl : MonoBehaviour {
	public float MaxBanking = 45;
	public float MaxSpeed = 3;
	public float MinSpeed = -3;
	public float RotationSpeed = 75;
	public float Damping = 10;
	
	float _banking;
	float _currentSpeed;
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 mousePosition = Input.mousePosition;
		Camera cam = GetComponentInChildren<Camera>();


		Ray ray = cam.ScreenPointToRay(mousePosition);
		Vector3 target = ray.GetPoint(10f);
		
		var look = Quaternion.LookRotation(target - transform.position);
		
		// With Damping 10 at 60 fps, each frame covers about a sixth of the remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * Damping);

		Debug.DrawRay(ray.origin, ray.direction*10, Color.yellow);
	}
}

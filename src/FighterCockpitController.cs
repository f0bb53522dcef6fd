/*
 * Flies a rigidbody from mouse and keyboard. The cursor's offset from screen centre sets pitch and
 * roll, A and D set yaw, and W and S raise or lower a throttle. Angular and linear velocity each
 * move toward their target by a capped step every frame.
 */
using UnityEngine;

public class FighterCockpitController : MonoBehaviour {
	public float MaxSpeed = 4;
	
	public float Thrust = 5;
	public float AngularThrust = 5;
	
	public float MaxAngularSpeed = 5;
	public float RotationInputRadius = 256;
	
	public float ForwardInputScalar = 10;
	
	float _targetSpeed;
	
	// Update is called once per frame
	Vector3 _input;
	public void Update () {
		if(rigidbody != null){
			// The offset is clamped to RotationInputRadius pixels and then scaled so its length is
			// at most 1; with a radius of 256, a cursor 128 px right of centre gives x = 0.5.
			_input = Vector3.ClampMagnitude(Input.mousePosition - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f), RotationInputRadius);
			_input *= 1/RotationInputRadius;
			// z must be taken from x before x is overwritten. Horizontal mouse becomes negated
			// roll about forward, and vertical mouse becomes negated pitch about right.
			_input.z = -_input.x;
			_input.x = -_input.y;
			
			if(Input.GetKey(KeyCode.D)){
				_input.y = 1;	
			}
			else if(Input.GetKey(KeyCode.A)){
				_input.y = -1;
			}
			else{
				_input.y = 0;
			}
			
			// This turns the local-axis input into a world vector, because
			// rigidbody.angularVelocity is in world space.
			_input = _input.y * transform.up + _input.x * transform.right + _input.z * transform.forward;
			
			float targetSpeed = 0;
			if(Input.GetKey(KeyCode.W)){
				targetSpeed = 1;
			}
			else if(Input.GetKey(KeyCode.S)){
				targetSpeed = -1;
			}
			
			// ANGULAR
			Vector3 targetVelocity = _input * MaxAngularSpeed;
			Vector3 diff = targetVelocity - rigidbody.angularVelocity;
			// Velocity moves toward the target by at most AngularThrust * deltaTime per frame and
			// snaps to the target when that step would overshoot.
			Vector3 thrust = diff.normalized * AngularThrust * Time.deltaTime;
			float diffScalar = diff.magnitude;
			if(thrust.magnitude > diffScalar){
				rigidbody.angularVelocity = targetVelocity;
			}
			else{
				rigidbody.angularVelocity += thrust;
			}
			
			//FORWARD
			_targetSpeed += targetSpeed * ForwardInputScalar * Time.deltaTime;
			// The throttle is clamped to 0..MaxSpeed, so S slows the ship down but never reverses
			// it.
			_targetSpeed = Mathf.Min(Mathf.Max(_targetSpeed, 0), MaxSpeed);
			targetVelocity = transform.forward * _targetSpeed;
			diff = targetVelocity - rigidbody.velocity;
			thrust = diff.normalized * Thrust * Time.deltaTime;
			
			diffScalar = diff.magnitude;
			if(thrust.magnitude > diffScalar){
				rigidbody.velocity = targetVelocity;
			}
			else{
				rigidbody.velocity += thrust;
			}
		}
	}
	
	public void OnGUI(){
		GUI.Label(new Rect(0,0,128,128), _input.ToString());
	}
}

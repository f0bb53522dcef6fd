/*
 * Steers by mouse: yaw and pitch angles build up from the cursor's offset from screen centre, and
 * the rotation is rebuilt from them each frame. W and S move a target speed within
 * MinSpeed..MaxSpeed, Space sets it to zero, and a force pushes the rigidbody toward that speed
 * along forward.
 */
using UnityEngine;
using System;

public class OldFighterCockpitController : MonoBehaviour {
	public float Damping = 0.25f;
	public float MaxSpeed = 3;
	public float MinSpeed = -3;
	public float Thrust = 5;
	
	float _currentSpeed;
	float xAngle;
	float yAngle;
	Vector3 input;
	
	// Update is called once per frame
	public void Update () {
		input = (Input.mousePosition - new Vector3(Screen.width * 0.5f, Screen.height*0.5f)) * Damping * Time.deltaTime;
		
		// Yaw input is flipped while the ship is upside down; when up.y is exactly 0, Sign gives 0
		// and yaw stops changing.
		xAngle += input.x * Math.Sign(transform.up.y);
		yAngle += input.y;
		
		Quaternion x = Quaternion.AngleAxis(xAngle, Vector3.up);
		Quaternion y = Quaternion.AngleAxis(yAngle, -Vector3.right);
		
		// The rotation is rebuilt from only the two angles, so no roll ever builds up.
		transform.rotation = x * y;
		
		if(!Input.GetKey(KeyCode.Space)){
			if(Input.GetKey(KeyCode.W))	{
				_currentSpeed += 20 * Time.deltaTime;
				_currentSpeed = Mathf.Min(MaxSpeed, _currentSpeed);
			}
	
			if(Input.GetKey(KeyCode.S)){
			 	_currentSpeed -= 20 * Time.deltaTime;
				_currentSpeed = Mathf.Max(MinSpeed, _currentSpeed);
			}
		}
		else{
			_currentSpeed = 0;
		}
		Vector3 targetVelocity = transform.forward * _currentSpeed;
		Vector3 diff = targetVelocity - rigidbody.velocity;
		Vector3 thrust = diff.normalized * Thrust * Time.deltaTime; 
		
		rigidbody.AddForce(thrust);
		
		// The target speed is reset to the real speed while keeping its sign, so a zero speed
		// stays zero because Sign(0) is 0.
		_currentSpeed = rigidbody.velocity.magnitude * Math.Sign(_currentSpeed);
	}
	
	public void OnGUI(){
		GUI.Label(new Rect(0,0,128, 32), input.ToString());
	}
}

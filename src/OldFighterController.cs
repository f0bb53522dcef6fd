/*
 * Left-click sets a target on the ground plane. A hand-integrated velocity then speeds up toward
 * it, is capped at MaxSpeed, brakes inside the stopping distance and is held near MinSpeed while
 * travelling. Heading follows the velocity, or the target when slow, through a 0.2 s Go tween,
 * with a bank from this frame's turn that decays over time.
 */
using UnityEngine;
using AstroPirates;

public class OldFighterController : MonoBehaviour {
	public float MaxSpeed = 3;
	public float MinSpeed = 1;
	public float Thrust = 2;
	public float MinDistance = 1;
	public float MaxBanking = 45;

	Vector3 _velocity;
	Vector3 _targetPoint;
	
	float _banking;
	
	void Start(){
		Thrust = Mathf.Max(Thrust, 0.1f);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Mouse0)){
			_targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Camera.main.transform.position.y));
			Debug.DrawLine(_targetPoint, _targetPoint + new Vector3(0, 1, 0), Color.green);
		}

		// The decay is |bank| × deltaTime, so the bank shrinks by about a deltaTime fraction per
		// frame and only snaps to zero when a frame is longer than 1 s.
		float bankingDecay = Mathf.Abs(_banking) * Time.deltaTime;
		if(bankingDecay > Mathf.Abs(_banking)){
			_banking = 0;
		}
		else _banking -= Mathf.Sign(_banking) * bankingDecay;
		
		Vector3 _direction = (_targetPoint - gameObject.transform.position);
		float mag = _direction.magnitude;
		
		float thrust = Thrust * Time.deltaTime;
		
		_direction.Normalize();
		
		var oldFace = Quaternion.LookRotation(_velocity);
		if(mag > MinDistance){
			_velocity += _direction * thrust;
		}
		
		float oldSpeed = _velocity.magnitude;
		
		_velocity = Vector3.ClampMagnitude(_velocity, MaxSpeed);
		
		Debug.DrawLine(transform.position, transform.position + _velocity, Color.blue);
		
		float speed = _velocity.magnitude;
		float stoppingDistance = speed * speed / (2 * Thrust);
		// The ship brakes inside MinDistance or inside v² / (2 · Thrust); at speed 2 with Thrust 2
		// that distance is 1.
		if(mag <= MinDistance || (Thrust != 0 && mag <= stoppingDistance)){
			speed -= Thrust * Time.deltaTime;
			if(speed > 0)
				_velocity = _velocity.normalized * speed;
			else
				_velocity = Vector3.zero;
		}
		else if(mag > MinDistance && speed < MinSpeed && oldSpeed > MinSpeed - 0.05f){
			_velocity = _velocity.normalized * MinSpeed;
			speed = MinSpeed;
		}
		
		transform.position += _velocity * Time.deltaTime;
		
		Quaternion face = Quaternion.LookRotation(_velocity);
		// angle
		float angle = Quaternion.Angle(oldFace, face);
		// The bank moves against the turn by the angle turned this frame, with the direction taken
		// from the sign of Maths.AngleDiff between the old and new yaw.
		_banking -= angle * (Maths.AngleDiff(oldFace.eulerAngles.y * Mathf.Deg2Rad, face.eulerAngles.y * Mathf.Deg2Rad) < 0 ? -1 : 1);
		_banking = Mathf.Min(Mathf.Max(_banking, -MaxBanking), MaxBanking);

		// Below half of MinSpeed the nose points at the target instead of along the velocity.
		Quaternion desired = speed > MinSpeed * 0.5f ? Quaternion.LookRotation(_velocity) : Quaternion.LookRotation(_direction);

		Go.to(transform, 0.2f, new GoTweenConfig().rotation(desired * Quaternion.Euler(0, 0, _banking), false));
		
		Debug.DrawLine(transform.position, transform.position + _velocity, Color.blue);
		Debug.DrawLine(transform.position, transform.position + _direction, Color.yellow);
	}
}

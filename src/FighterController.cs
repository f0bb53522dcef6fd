/*
 * Moves a fighter toward the point given to TargetAt. Each frame it turns a yaw angle toward the
 * target at up to AngleThrust degrees per second and banks against the turn, and the bank then
 * relaxes. It then picks a desired velocity from the distance to the target and the braking
 * distance. Rotation is applied through short Go tweens, and position is advanced by hand from the
 * rigidbody velocity.
 */
using UnityEngine;

public class FighterController : MonoBehaviour {
	public float MaxSpeed = 3;
	public float MinSpeed = 1;
	public float Thrust = 2;
	
	public float AngleThrust = 180;
	
	public float MinDistance = 1;
	public float StopDistance = 0.1f;
	public float MaxBanking = 45;
	
	public Vector3 Velocity { get { return rigidbody.velocity; } }
	public float CameraY = 10;
	
	float _banking;
	
	float _angle;
	Vector3 _targetPoint;
	
	public void TargetAt(Vector3 point) {
		_targetPoint = point;
	}
	
	GoTween _tween;
	
	void Start(){
		Thrust = Mathf.Max(Thrust, 0.1f);
	}

	void Update () {
		Debug.DrawLine(_targetPoint, _targetPoint + new Vector3(0, 1, 0), Color.green);
		Vector3 _direction = (_targetPoint - transform.position);
		
		// When the fighter sits exactly on the target, LookRotation is skipped and the default
		// quaternion is used.
		Quaternion face = _direction == Vector3.zero ? default(Quaternion) : Quaternion.LookRotation(_direction);
		
		// This adds a unit vector pointing away from the target, so a target 5 units away gives a
		// direction 4 units long.
		_direction += (transform.position - _targetPoint).normalized;
		
		float targetAngle = face.eulerAngles.y;
		float diff = targetAngle - _angle;
		float thrust = Mathf.Sign(diff) * Time.deltaTime * AngleThrust;
		// If this frame's step would overshoot, the angle snaps onto the target.
		if(Mathf.Abs(thrust) > Mathf.Abs(diff)){
			_angle += diff;
		}
		else{
			// A gap larger than 180 degrees is shorter the other way round. Heading 350 toward 10
			// gives diff -340, so the step is flipped to positive and the angle wraps past 360.
			if(Mathf.Abs(diff) > 180){
				thrust = -thrust;
			}
			_angle += thrust;
			_banking -= thrust;
		}
		if(_angle < 0){
			_angle += 360;
		}
		else if(_angle > 360){
			_angle -= 360;
		}
		
		// The bank decays at twice its own value per second; if that step would overshoot zero, it
		// snaps to zero.
		float backthrust = Time.deltaTime * _banking * 2;
		if(Mathf.Abs(backthrust) > Mathf.Abs(_banking))
			_banking = 0;
		else _banking -= backthrust;
		_banking = Mathf.Min(Mathf.Max(_banking, -MaxBanking), MaxBanking);
		
		// A new rotation tween starts only after the previous one has finished, so the rotation is
		// updated at most about every 0.1 s.
		if(_tween == null || _tween.totalElapsedTime >= _tween.totalDuration){
			_tween = Go.to(transform, 0.1f, new GoTweenConfig().rotation(Quaternion.Euler(0, _angle, _banking), false));
		}
		
		Debug.DrawLine(transform.position, transform.position + Velocity, Color.blue);
		Debug.DrawLine(transform.position, transform.position + _direction.normalized, Color.yellow);

		float speed = Velocity.magnitude;
		// This is the distance needed to stop at deceleration Thrust, v² / (2a); at speed 3 with
		// Thrust 2 it is 2.25.
		float stoppingDistance = speed * speed / (2 * Thrust);
		
		float mag = _direction.magnitude;
		
		
		var desiredVelocity = Vector3.zero;
		// Within MinDistance the fighter aims at a point StopDistance short of the target. Within
		// braking range it aims to stop. Otherwise it flies forward at MaxSpeed.
		if(mag < MinDistance){
			desiredVelocity = _targetPoint + (transform.position - _targetPoint).normalized * StopDistance - transform.position;
		}
		else if(mag < stoppingDistance + StopDistance){
			desiredVelocity = Vector3.zero;
		}
		else{
			desiredVelocity = transform.forward * MaxSpeed;
		}
		
		Vector3 diffVelocity = desiredVelocity - Velocity;
		Vector3 velocityThrust = diffVelocity.normalized * Thrust * Time.deltaTime;
		
		if(velocityThrust.magnitude > diffVelocity.magnitude){
			rigidbody.velocity = desiredVelocity;
		}
		else{
			rigidbody.velocity += velocityThrust;
		}
		
		transform.position += Velocity * Time.deltaTime;
	}
}

/*
 * Limits a projectile's life. On its first hit it can destroy the object it struck and shortens
 * its remaining time to RicochetTime. When time runs out it explodes any attached CubeModel and
 * removes itself.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour {
	public float LifeTime = 16;
	public float RicochetTime = 1;
	public bool DestroyTarget;
	
	float _deathTime;
	
	public void Start(){
		_deathTime = Time.time + LifeTime;
	}
	
	bool _sploded;
	
	public void Update(){
		if(Time.time > _deathTime){
			try{
				CubeModel model = GetComponent<CubeModel>();
				if(model != null){
					model.Explode(rigidbody.velocity.magnitude * 0.25f, 4, 0.05f);
				}
			}
			catch(UnityException){}
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(!_sploded){
			// Only the first contact counts, and _sploded stops later hits from resetting the
			// timer or destroying more targets.
			ContactPoint point = collision.contacts[0];
			if(DestroyTarget){
				Destroy(point.otherCollider.gameObject);
			}
			_deathTime = Time.time + RicochetTime;
			_sploded = true;
		}
	}
}

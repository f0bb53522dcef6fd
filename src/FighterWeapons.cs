/*
 * While the right mouse button is held, fires a Bullet prefab loaded from Resources at most once
 * every FireRate seconds, with a slightly randomized shot sound.
 */
using System;
using UnityEngine;

public class FighterWeapons : MonoBehaviour {
	public float FireRate = 1;
	float nextFire = 0;
	
	AudioSource _source;
	
	 void PlaySound(){
		if(_source != null){
			// The pitch varies randomly between 0.75 and 1.0, so repeated shots sound different.
			_source.pitch = 0.75f + UnityEngine.Random.value * 0.25f;
			_source.Play();
		}
	}

	void Start(){
		_source = GetComponent<AudioSource>();
	}
	
	void Update(){
		if(Input.GetMouseButton(1))
		{
			if(Time.time >= nextFire)
			{
				PlaySound();
				UnityEngine.Object bulletPrefab = Resources.Load("Prefabs/Bullet");
				// The bullet spawns 0.6 units ahead of the ship's nose.
				var pos = (transform.position) + transform.forward * 0.6f;
				var bullet = (Instantiate(bulletPrefab, pos, transform.rotation)) as GameObject;
				// Bullet velocity is the ship's velocity plus 25 units per second toward the point
				// 10 units deep under the cursor in the child camera's view.
				bullet.rigidbody.velocity = transform.rigidbody.velocity + ((transform.GetComponentInChildren<Camera>().ScreenToWorldPoint(Input.mousePosition + Vector3.forward * 10) - transform.position).normalized * 25);
				bullet.transform.rotation = Quaternion.LookRotation(bullet.rigidbody.velocity);
				
				nextFire = Time.time + FireRate;
			}
		}
	}
}

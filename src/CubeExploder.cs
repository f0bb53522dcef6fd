/*
 * Breaks the object's CubeModel into fragments once, on the first collision whose summed impact
 * force is above MinForceToExplode, and plays Clip at that position.
 */
using UnityEngine;

public class CubeExploder : MonoBehaviour {
	public AudioClip Clip;
	public float MinForceToExplode = 2f;
	public float ExplosionForceRatio = 1f;
	
	public bool Exploded { get; private set; }
	
	public void Start(){}
	
	public void OnCollisionEnter(Collision collision) {
		if(!Exploded){
			if(collision.impactForceSum.magnitude > MinForceToExplode){
				var model = GetComponent<CubeModel>();
				if(model != null){
					// Strength is the force above the threshold times ExplosionForceRatio; with
					// the defaults, an impact of 5 gives (5 - 2) × 1 = 3.
					model.ExplodeFragments(7, 7, 7, 4, (collision.impactForceSum.magnitude - MinForceToExplode) * ExplosionForceRatio, 0.1f);
					Destroy(gameObject);
				}
				else{
					Debug.LogError("No cube model to explode for science! :(");
				}
				// This is set even when no model was found, so the error is logged at most once.
				Exploded = true;
				
				if(Clip != null){
					AudioSource.PlayClipAtPoint(Clip, transform.position, 1);
				}
			}
		}
	}
}

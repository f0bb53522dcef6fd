/*
 * Explodes the object's CubeModel into small cubes and destroys the object at a random moment
 * after Start.
 */
using UnityEngine;

public class ExplodeAfter : MonoBehaviour {
	public float SplodeTime = 3;
	public float RandomTime = 2;
	
	public float SmallCubeTime = 1;
	public float SmallCubeVelocity = 1;
	
	float _splodeTime;
	bool _sploded;
	
	
	// Use this for initialization
	public void Start () {
		// Random.value is between 0 and 1, so with the defaults the delay falls between 3 and 5
		// seconds.
		_splodeTime = Time.time + SplodeTime + Random.value * RandomTime;
	}
	
	// Update is called once per frame
	public void Update () {
		if(!_sploded && Time.time > _splodeTime){
			_sploded = true;
			var model = GetComponent<CubeModel>();
			if(model != null){
				model.Explode(SmallCubeVelocity, SmallCubeTime, 0.05f);
			}
			Destroy(gameObject);
		}
	}
}

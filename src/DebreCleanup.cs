/*
 * Shrinks the debris to zero scale over Time seconds and destroys it when that time is up.
 */
using UnityEngine;

public class DebreCleanup : MonoBehaviour {
	public float Time = 4f;
	
	GoTween _tween;
	
	public void Start(){
		_tween = Go.to(rigidbody.transform, Time, new GoTweenConfig().scale(0));
		 
		Destroy(gameObject, Time);
	}
	
	public void OnDestroy(){
		if(_tween != null){
			_tween.destroy();
		}
	}
}

// Replaces the GoKit tween library: a small working tween of a transform's scale and rotation.
using System.Collections.Generic;
using UnityEngine;

public enum GoLoopType { RestartFromBeginning, PingPong }

// Drives every running tween once a frame, from a GameObject of its own.
public class Go : MonoBehaviour {
	static Go _instance;
	readonly List<GoTween> _tweens = new List<GoTween>();

	public static GoTween to(Transform target, float duration, GoTweenConfig config) {
		if(_instance == null) _instance = new GameObject("Go").AddComponent<Go>();
		var tween = new GoTween(target, duration, config);
		_instance._tweens.Add(tween);
		return tween;
	}

	void Update() {
		_tweens.RemoveAll(tween => !tween.Advance(Time.deltaTime));
	}
}

public class GoTweenConfig {
	internal Vector3? _scale;
	internal Quaternion? _rotation;
	internal bool _isRelative;
	internal int _iterations = 1;
	internal GoLoopType _loopType;

	public GoTweenConfig scale(float end) { return scale(Vector3.one * end); }
	public GoTweenConfig scale(Vector3 end) { _scale = end; return this; }
	public GoTweenConfig rotation(Quaternion end, bool isRelative) { _rotation = end; _isRelative = isRelative; return this; }
	public GoTweenConfig setIterations(int count, GoLoopType type) { _iterations = count; _loopType = type; return this; }
}

public class GoTween {
	readonly Transform _target;
	readonly GoTweenConfig _config;
	readonly float _duration;
	readonly Vector3 _startScale;
	readonly Quaternion _startRotation, _endRotation;
	bool _destroyed;

	public float totalElapsedTime { get; private set; }
	public float totalDuration => _duration * _config._iterations;

	internal GoTween(Transform target, float duration, GoTweenConfig config) {
		_target = target;
		_duration = duration;
		_config = config;
		_startScale = target.localScale;
		_startRotation = target.rotation;
		if(config._rotation.HasValue) _endRotation = config._isRelative ? _startRotation * config._rotation.Value : config._rotation.Value;
	}

	public void destroy() { _destroyed = true; }

	// Returns false once the tween is done or stopped.
	internal bool Advance(float deltaTime) {
		if(_destroyed || _target == null) return false;
		totalElapsedTime = Mathf.Min(totalElapsedTime + deltaTime, totalDuration);
		int iteration = (int)(totalElapsedTime / _duration);
		float t = totalElapsedTime / _duration - iteration;
		if(iteration == _config._iterations) { iteration--; t = 1; }
		if(_config._loopType == GoLoopType.PingPong && iteration % 2 == 1) t = 1 - t;
		if(_config._scale.HasValue) _target.localScale = Vector3.Lerp(_startScale, _config._scale.Value, t);
		if(_config._rotation.HasValue) _target.rotation = Quaternion.Slerp(_startRotation, _endRotation, t);
		return totalElapsedTime < totalDuration;
	}
}

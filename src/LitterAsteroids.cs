/*
 * At start, scatters Number asteroid prefabs in one of three layouts chosen by GenType: a cube of
 * half-width MaxRange, a chain of random line segments, or a ring around the origin. Each asteroid
 * gets a random rotation. A GenType that is not one of the three names falls back to Box, so the
 * switch's default case is never reached.
 */
using UnityEngine;

public class LitterAsteroids : MonoBehaviour {
	private string[] TYPES = {"Box", "Path", "Ring"};	
	
	public int Number = 100;
	public int MaxRange = 30;
	public string GenType = "Box";
	
	public int AsteroidsPerSegment = 100;
	
	public int MaxRingRadius = 30;
	public int MinRingRadius = 10;
	public float MinRingHeight = -5;
	public float MaxRingHeight = 5;
	
	// Use this for initialization
	void Start () {
		if (!(Exists(GenType, TYPES)))
			GenType = "Box";
		switch (GenType) {
		case "Box" :
			GenerateBox ();
			break;
		case "Path" :
			GeneratePath ();
			break;
		case "Ring" :
			GenerateRing ();
			break;
		default :
			break;
		}
		

	}
	
	private void GenerateBox() {
		for (int i = 0; i < Number; i++) {
			// With int arguments Random.Range excludes the maximum, so each coordinate is a whole
			// number from -MaxRange to MaxRange - 1.
			var pos = new Vector3(Random.Range (MaxRange * -1, MaxRange), Random.Range(MaxRange * -1, MaxRange), Random.Range(MaxRange * -1, MaxRange));
			UnityEngine.Object asteroidPrefab = Resources.Load("Prefabs/Asteroid");
			Instantiate (asteroidPrefab, pos, Random.rotation);
		}
	}
	
	private void GeneratePath() {
		// The path starts at a random point in the box, and each segment ends at another one;
		// AsteroidsPerSegment asteroids lie at random spots along each segment.
		var points = new Vector3[(Number + AsteroidsPerSegment - 1) / AsteroidsPerSegment + 1];
		for (int p = 0; p < points.Length; p++)
			points[p] = new Vector3(Random.Range (MaxRange * -1, MaxRange), Random.Range(MaxRange * -1, MaxRange), Random.Range(MaxRange * -1, MaxRange));
		for (int i = 0; i < Number; i++) {
			int segment = i / AsteroidsPerSegment;
			var pos = Vector3.Lerp(points[segment], points[segment + 1], Random.value);
			UnityEngine.Object asteroidPrefab = Resources.Load("Prefabs/Asteroid");
			Instantiate (asteroidPrefab, pos, Random.rotation);
		}
	}
	
	private void GenerateRing() {
		for (int i = 0; i < Number; i++) {
			float rad = Random.Range (0, 360);
			// Int arguments make the radius a whole number from MinRingRadius up to MaxRingRadius
			// - 1.
			float dis = Random.Range (MinRingRadius, MaxRingRadius);
			// The float overload is used for height, so it can be any value from MinRingHeight to
			// MaxRingHeight.
			var pos = new Vector3(Mathf.Sin(rad) * dis, Random.Range(MinRingHeight, MaxRingHeight), Mathf.Cos(rad) * dis);
			UnityEngine.Object asteroidPrefab = Resources.Load("Prefabs/Asteroid");
			Instantiate (asteroidPrefab, pos, Random.rotation);
		}
	}
	
	/// <summary>
	/// This is a linear, case-sensitive exact match, and an empty array returns false.
	/// </summary>
	private bool Exists(string item, string[] array) {
		for (int i = 0; i < array.Length; i ++)
			if (item == array[i])
			 	return true;
		
		return false;
	}
}

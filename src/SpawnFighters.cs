/*
 * At start, places HowMany copies of EnemyPrefab on the y = 0 plane at random angles around the
 * origin and random distances between MinRadius and MaxRadius.
 */
using UnityEngine;

public class SpawnFighters : MonoBehaviour {
	public GameObject EnemyPrefab;
	
	public int HowMany = 10;
	
	public float MinRadius = 10;
	public float MaxRadius = 20;
	
	void Start () {
		for(int i = 0; i < HowMany; ++i) {
			float angle = Random.Range(-Mathf.PI, Mathf.PI);
			float radius = Random.Range(MinRadius, MaxRadius);
			
			Vector3 position = new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
			
			// Each copy's yaw is the spawn angle plus π, converted to degrees.
			Instantiate(EnemyPrefab, position, Quaternion.Euler(0, (angle + Mathf.PI) * Mathf.Rad2Deg, 0));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

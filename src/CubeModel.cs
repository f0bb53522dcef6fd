using System.Collections.Generic;
using AstroPirates;
using UnityEngine;

/// <summary>
/// A model made of one chunk of cubes, centred on its transform; cell 0 is empty.
/// </summary>
public class CubeModel : MonoBehaviour {
	public Cubes Cubes;
	
	/// <summary>
	/// Bursts into one small cube per filled cell.
	/// </summary>
	public void Explode(float velocity, float time, float size){
		ExplodeFragments(1, 1, 1, time, velocity, size);
	}
	
	/// <summary>
	/// Cuts the chunk into blocks of sizeX x sizeY x sizeZ cells; each block that holds a filled
	/// cell flies away from the model's centre at velocity and shrinks away over time seconds.
	/// </summary>
	public void ExplodeFragments(int sizeX, int sizeY, int sizeZ, float time, float velocity, float size){
		var blocks = new Dictionary<(int, int, int), Cubes>();
		for(int x = 0; x < 16; ++x){
			for(int y = 0; y < 16; ++y){
				for(int z = 0; z < 16; ++z){
					short value = Cubes.Read(x, y, z);
					if(value == 0)
						continue;
					var block = (x / sizeX, y / sizeY, z / sizeZ);
					if(!blocks.ContainsKey(block))
						blocks[block] = new Cubes();
					blocks[block].Write(x % sizeX, y % sizeY, z % sizeZ, value);
				}
			}
		}
		foreach(var pair in blocks){
			// The block's centre, in cells from the chunk's centre; the last block may be cut short.
			var low = new Vector3(pair.Key.Item1 * sizeX, pair.Key.Item2 * sizeY, pair.Key.Item3 * sizeZ);
			var high = new Vector3(Mathf.Min(low.x + sizeX, 16), Mathf.Min(low.y + sizeY, 16), Mathf.Min(low.z + sizeZ, 16));
			var centre = (low + high) * 0.5f - Vector3.one * 8;
			
			var fragment = new GameObject("Fragment");
			fragment.transform.position = transform.position + transform.rotation * (centre * size);
			fragment.transform.rotation = transform.rotation;
			fragment.transform.localScale = Vector3.one * size;
			fragment.AddComponent<CubeModel>().Cubes = pair.Value;
			fragment.AddComponent<Rigidbody>().velocity = (fragment.transform.position - transform.position).normalized * velocity;
			fragment.AddComponent<DebreCleanup>().Time = time;
		}
	}
}

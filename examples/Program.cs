// The start: does the engine's part. It builds the scene an editor scene would hold, feeds input
// and runs frames through the engine stand-in, printing what happens.
using System;
using System.Linq;
using AstroPirates;
using UnityEngine;

static class Program {
	// A prefab is an inactive GameObject; these hold a CubeModel with a ball of cubes.
	static GameObject Prefab(string name, float radius) {
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		var model = prefab.AddComponent<CubeModel>();
		model.Cubes = new Cubes();
		for(int x = 0; x < 16; ++x)
			for(int y = 0; y < 16; ++y)
				for(int z = 0; z < 16; ++z)
					if((new Vector3(x, y, z) - Vector3.one * 7.5f).magnitude < radius)
						model.Cubes.Write(x, y, z, 1);
		return prefab;
	}

	static void Main() {
		UnityEngine.Random.seed = 1;
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);

		var player = new GameObject("Player");
		player.AddComponent<FighterController>();
		var indicator = new GameObject("Selection Indicator");
		player.AddComponent<FighterCameraController>().SelectionIndicator = indicator;
		player.AddComponent<FighterWeapons>();
		player.AddComponent<Camera>().fieldOfView = 20;
		player.AddComponent<AudioSource>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<Collider>();

		var bullet = Prefab("Bullet", 2);
		bullet.AddComponent<BulletCollision>().DestroyTarget = true;
		bullet.AddComponent<Rigidbody>().mass = 0.2f;
		bullet.AddComponent<Collider>().radius = 0.1f;
		Resources.Add("Prefabs/Bullet", bullet);

		var asteroid = Prefab("Asteroid", 7);
		asteroid.AddComponent<CubeExploder>().Clip = new AudioClip { name = "Explosion" };
		asteroid.AddComponent<Rigidbody>();
		asteroid.AddComponent<Collider>();
		Resources.Add("Prefabs/Asteroid", asteroid);

		var enemy = new GameObject("Enemy");
		enemy.SetActive(false);
		enemy.AddComponent<FighterController>();
		enemy.AddComponent<FighterEnemyController>();
		enemy.AddComponent<Rigidbody>().isKinematic = true;
		enemy.AddComponent<Collider>();

		var spawner = new GameObject("Spawner").AddComponent<SpawnFighters>();
		spawner.EnemyPrefab = enemy;
		spawner.HowMany = 3;
		var field = new GameObject("Asteroid Field").AddComponent<LitterAsteroids>();
		field.GenType = "Ring";
		field.Number = 20;
		UnityEngine.Object.Instantiate(asteroid, new Vector3(0, 0, 6), Quaternion.identity);

		// The right mouse button held on a point ahead of the player, then released.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height * 0.8f);
		Input.SetKey(KeyCode.Mouse1, true);
		for(int frame = 1; frame <= 60 * 8; ++frame) {
			if(frame == 60 * 3) Input.SetKey(KeyCode.Mouse1, false);
			Engine.Frame(1 / 60f);
			if(frame % 60 == 0) {
				var enemies = UnityEngine.Object.FindObjectsOfType<FighterEnemyController>();
				Console.WriteLine("t " + Time.time.ToString("F0") + "s: player " + player.transform.position
					+ ", enemies " + enemies.Length
					+ " (nearest " + enemies.Min(e => (e.transform.position - player.transform.position).magnitude).ToString("F1") + " away)"
					+ ", asteroids " + UnityEngine.Object.FindObjectsOfType<CubeExploder>().Length
					+ ", bullets " + UnityEngine.Object.FindObjectsOfType<BulletCollision>().Length
					+ ", debris " + UnityEngine.Object.FindObjectsOfType<DebreCleanup>().Length);
			}
		}
		Console.WriteLine("selection indicator at " + indicator.transform.position + "; labels: " + string.Join(" | ", GUI.Labels));
	}
}

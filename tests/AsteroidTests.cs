using System.Linq;
using UnityEngine;
using Xunit;

public class AsteroidTests : Scene {
	static Vector3[] Litter(string genType) {
		Engine.Reset();
		var asteroid = new GameObject("Asteroid");
		asteroid.SetActive(false);
		asteroid.AddComponent<Collider>();
		Resources.Add("Prefabs/Asteroid", asteroid);
		var field = new GameObject("Field").AddComponent<LitterAsteroids>();
		field.GenType = genType;
		field.Number = 25;
		field.MaxRange = 5;
		field.AsteroidsPerSegment = 10;
		Engine.Frame(1 / 60f);
		return Object.FindObjectsOfType<Collider>().Select(c => c.transform.position).ToArray();
	}

	static bool InBox(Vector3 p, float high) => new[] { p.x, p.y, p.z }.All(c => c >= -5 && c <= high);

	static bool Whole(Vector3 p) => new[] { p.x, p.y, p.z }.All(c => c == (int)c);

	[Fact]
	public void FieldsFillABoxARingOrAPathAndAnUnknownTypeFallsBackToBox() {
		foreach(var genType in new[] { "Box", "Sphere" }) {
			var box = Litter(genType);
			Assert.Equal(25, box.Length);
			Assert.All(box, p => Assert.True(InBox(p, 4) && Whole(p)));
		}
		var ring = Litter("Ring");
		Assert.Equal(25, ring.Length);
		Assert.All(ring, p => Assert.InRange(new Vector3(p.x, 0, p.z).magnitude, 10, 30));
		Assert.All(ring, p => Assert.InRange(p.y, -5, 5));
		var path = Litter("Path");
		Assert.Equal(25, path.Length);
		Assert.All(path, p => Assert.True(InBox(p, 4)));
		// Each run of AsteroidsPerSegment asteroids lies on one straight segment.
		foreach(var segment in path.Select((p, i) => (p, i)).GroupBy(a => a.i / 10, a => a.p)) {
			var points = segment.ToArray();
			var along = (points[1] - points[0]).normalized;
			Assert.All(points, p => Assert.Equal((p - points[0]).magnitude, Mathf.Abs(Dot(p - points[0], along)), 3));
		}
		Assert.False(Whole(path[0]));
	}

	static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

/*
 * Drives the bullet, explosion, debris and timed-burst scripts over cube models and checks which
 * objects survive, how fast their debris flies and what is printed. The helpers build filled
 * models, moving colliders and bullets; DebrisSpeeds gathers the speed of every debris piece, so
 * each test can tie a burst back to a speed. Timing checks bracket each expected event between two
 * Run calls a frame or so apart.
 */
using System.Linq;
using AstroPirates;
using UnityEngine;
using Xunit;

public class ModelTests : Scene {
	static CubeModel Model(string name, Vector3 position, int filled) {
		var model = Thing(name, position).AddComponent<CubeModel>();
		model.Cubes = new Cubes();
		// Fills cubes x first, then y, then z in 16 by 16 layers: i = 17 writes (1, 1, 0), and
		// 4096 fills a whole 16 cubed chunk.
		for(int i = 0; i < filled; ++i) model.Cubes.Write(i % 16, i / 16 % 16, i / 256, 1);
		return model;
	}

	static GameObject Mover(string name, Vector3 position, Vector3 velocity, float radius) {
		var mover = Thing(name, position);
		mover.AddComponent<Rigidbody>().velocity = velocity;
		mover.AddComponent<Collider>().radius = radius;
		return mover;
	}

	/// <summary>
	/// Each bullet has a two-cube model, so its burst leaves two debris pieces; it lives 1 second,
	/// or 0.2 seconds after its first hit.
	/// </summary>
	static GameObject Bullet(Vector3 position, Vector3 velocity, bool destroyTarget) {
		var bullet = Model("Bullet", position, 2).gameObject;
		var collision = bullet.AddComponent<BulletCollision>();
		collision.LifeTime = 1;
		collision.RicochetTime = 0.2f;
		collision.DestroyTarget = destroyTarget;
		bullet.AddComponent<Rigidbody>().velocity = velocity;
		bullet.AddComponent<Collider>().radius = 0.1f;
		return bullet;
	}

	static float[] DebrisSpeeds() => Object.FindObjectsOfType<DebreCleanup>().Select(d => d.rigidbody.velocity.magnitude).ToArray();

	[Fact]
	public void BulletLivesLifeTimeOrRicochetTimeAfterItsFirstHitThenBursts() {
		// At speed 20 it reaches the target at z = 2 after about 0.1 seconds, so it should burst
		// near 0.3 seconds.
		var hitter = Bullet(Vector3.zero, new Vector3(0, 0, 20), true);
		var target = Thing("Target", new Vector3(0, 0, 2));
		target.AddComponent<Collider>();
		// Only the first hit counts: the second target is neither removed nor lengthens the life.
		var second = Thing("Second", new Vector3(0, 0, 5));
		second.AddComponent<Collider>();
		var gentle = Bullet(new Vector3(10, 0, 0), new Vector3(0, 0, 20), false);
		var kept = Thing("Kept", new Vector3(10, 0, 2));
		kept.AddComponent<Collider>();
		var stray = Bullet(new Vector3(20, 0, 0), new Vector3(0, 0, 4), true);
		// A bullet with no model is still removed at its death.
		var bare = Thing("Bare", new Vector3(30, 0, 0));
		bare.AddComponent<Rigidbody>();
		bare.AddComponent<BulletCollision>().LifeTime = 1;
		// At 0.25 seconds the hitter has passed the second target at z = 5 yet is still within its
		// ricochet time.
		Run(0.25f);
		Assert.True(target == null);
		Assert.True(kept != null && second != null);
		Assert.True(hitter != null);
		// At 0.35 seconds both bullets that hit are past the 0.3 second mark and gone.
		Run(0.1f);
		Assert.True(hitter == null && gentle == null);
		// Each bullet's two cubes burst at a quarter of its speed.
		Assert.Equal(new[] { 5f, 5, 5, 5 }, DebrisSpeeds().Select(s => (float)System.Math.Round(s, 3)));
		// The stray hits nothing, so it lasts its full LifeTime of 1: alive at 0.95 seconds, gone
		// at 1.05.
		Run(0.6f);
		Assert.True(stray != null);
		Run(0.1f);
		Assert.True(stray == null && bare == null);
		// The stray's two cubes fly at 4 / 4 = 1.
		Assert.Equal(2, DebrisSpeeds().Count(s => System.Math.Abs(s - 1) < 1e-3));
	}

	[Fact]
	public void HardHitBreaksTheModelIntoFragmentsAndPlaysTheClip() {
		// A full chunk, so the hard hit has every block to split.
		var asteroid = Model("Asteroid", Vector3.zero, 4096).gameObject;
		var exploder = asteroid.AddComponent<CubeExploder>();
		exploder.Clip = new AudioClip { name = "Boom" };
		exploder.ExplosionForceRatio = 0.5f;
		asteroid.AddComponent<Rigidbody>();
		asteroid.AddComponent<Collider>();
		// The rock closes on the asteroid at 5 from z = -2.
		Mover("Rock", new Vector3(0, 0, -2), new Vector3(0, 0, 5), 0.5f);
		var output = Output(() => Run(0.5f));
		Assert.True(asteroid == null);
		// 7x7x7 blocks of a full chunk: 3 a side, flying at (5 - 2) x 0.5.
		Assert.Equal(27, DebrisSpeeds().Count(s => System.Math.Abs(s - 1.5f) < 1e-3));
		// Every fragment is given a lifetime of 4.
		Assert.All(Object.FindObjectsOfType<DebreCleanup>(), d => Assert.Equal(4, d.Time));
		Assert.Contains("sound: Boom at (0.0, 0.0, 0.0)", output);
	}

	[Fact]
	public void SoftHitLeavesTheModelWholeAndAMissingModelLogsOnce() {
		var whole = Model("Asteroid", Vector3.zero, 10).gameObject;
		whole.AddComponent<CubeExploder>();
		whole.AddComponent<Collider>();
		// At 1.5 the soft hit leaves the model whole, so no debris appears.
		Mover("Soft", new Vector3(0, 0, -2), new Vector3(0, 0, 1.5f), 0.5f);
		var empty = Thing("Empty", new Vector3(10, 0, 0));
		empty.AddComponent<CubeExploder>();
		empty.AddComponent<Collider>();
		// Two movers strike the model-less object one after the other, yet the error is printed
		// only once.
		Mover("First", new Vector3(10, 0, -2), new Vector3(0, 0, 5), 0.5f);
		Mover("Second", new Vector3(10, 0, -4), new Vector3(0, 0, 5), 0.5f);
		var output = Output(() => Run(2));
		Assert.True(whole != null);
		Assert.Empty(DebrisSpeeds());
		Assert.Single(output.Split('\n'), line => line.StartsWith("error: No cube model"));
	}

	[Fact]
	public void DebrisShrinksToNothingOverItsTimeAndIsRemoved() {
		var debris = Thing("Debris", Vector3.zero);
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<DebreCleanup>().Time = 1;
		Run(0.5f);
		// Shrinking is linear over Time: at half of it the scale is about 0.5.
		Assert.InRange(debris.transform.localScale.x, 0.45f, 0.55f);
		Run(0.45f);
		Assert.True(debris != null);
		// Removal comes right after Time runs out, between 0.95 and 1.05 seconds.
		Run(0.1f);
		Assert.True(debris == null);
		Assert.Equal(Vector3.zero, debris.transform.localScale);
	}

	[Fact]
	public void ModelBurstsOnceBetweenSplodeTimeAndSplodeTimePlusRandomTime() {
		var model = Model("Bomb", Vector3.zero, 3).gameObject;
		var after = model.AddComponent<ExplodeAfter>();
		after.SplodeTime = 1;
		after.RandomTime = 0.5f;
		after.SmallCubeVelocity = 2;
		// With no model it is still removed.
		var bare = Thing("Bare", Vector3.one);
		var bareAfter = bare.AddComponent<ExplodeAfter>();
		bareAfter.SplodeTime = 0.5f;
		bareAfter.RandomTime = 0;
		// The seeded random fixes the burst time between 1 and 1.5; at 0.98 the model is still
		// whole, while the bare one, due at 0.5, is gone.
		Run(0.98f);
		Assert.True(model != null && bare == null);
		Run(0.55f);
		Assert.True(model == null);
		// Three cubes give three pieces at SmallCubeVelocity 2.
		Assert.Equal(3, DebrisSpeeds().Count(s => System.Math.Abs(s - 2) < 1e-3));
	}
}

/*
 * Drives the fighter, enemy, weapon and cockpit scripts through simulated frames and checks what
 * they leave in the scene. Each test builds its objects with the base class helpers, sets the
 * mouse position and keys, runs frames with Run, and asserts on transforms, rigidbodies, printed
 * output or GUI labels. Run rounds seconds to whole 1/60 frames, so Run(0.3f) is 18 frames. Keys
 * are set before a Run and cleared after it, so a press lasts exactly that many frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : Scene {
	/// <summary>
	/// Centre of a 1024 by 768 screen, which makes the x of 768 below halfway to the right edge.
	/// </summary>
	static readonly Vector3 ScreenCentre = new Vector3(512, 384);
	// Halfway to the right edge: for the main camera, 10 x tan(30) x 4/3 x 0.5 to the right of it.
	static readonly Vector3 RightOfCentre = new Vector3(768, 384);
	static readonly Vector3 RightOfOrigin = new Vector3(3.849f, 0, 0);

	/// <summary>
	/// The body is kinematic, so physics forces do not move the fighter.
	/// </summary>
	static GameObject Fighter(string name, Vector3 position) {
		var fighter = Thing(name, position);
		fighter.AddComponent<FighterController>();
		fighter.AddComponent<Rigidbody>().isKinematic = true;
		return fighter;
	}

	// An angle in (-180, 180].
	static float Signed(float degrees) => degrees > 180 ? degrees - 360 : degrees;

	// The deepest roll over the frames; a turn to the right banks below zero.
	static float Banking(GameObject ship, int frames) {
		// Starting at zero means a fighter that banks only left, or not at all, reports 0.
		float banking = 0;
		for(int frame = 0; frame < frames; ++frame) {
			Run(1 / 60f);
			// Signed turns an Euler z of 340 into -20, so Min keeps the deepest right bank rather
			// than the largest raw angle.
			banking = Mathf.Min(banking, Signed(ship.transform.rotation.eulerAngles.z));
		}
		return banking;
	}

	/// <summary>
	/// A one-frame right click sets the target; the asserts then follow the indicator, the bank,
	/// the indicator's pulse, the stop and the camera in time order.
	/// </summary>
	[Fact]
	public void FighterFliesToTheClickedPointWithBankingAndTheCameraFollows() {
		var camera = MainCamera();
		var indicator = Thing("Selection Indicator", Vector3.zero);
		var fighter = Fighter("Fighter", Vector3.zero);
		fighter.AddComponent<FighterCameraController>().SelectionIndicator = indicator;
		Input.mousePosition = RightOfCentre;
		Input.SetKey(KeyCode.Mouse1, true);
		Run(1 / 60f);
		Input.SetKey(KeyCode.Mouse1, false);
		// The indicator sits on the clicked ground point, lowered by 0.5.
		Assert.True((indicator.transform.position - (RightOfOrigin + Vector3.down * 0.5f)).magnitude < 1e-3);
		Assert.InRange(Banking(fighter, 12), -45, -10);
		// Right after the click the indicator is enlarged to between 1.8 and 2; 0.3 seconds later
		// it is back to unit scale.
		Assert.InRange(indicator.transform.localScale.x, 1.8f, 2);
		Run(0.3f);
		Assert.Equal(Vector3.one, indicator.transform.localScale);
		// Eight seconds (480 frames) is enough to arrive and settle: the fighter ends within 0.2
		// of the point and nearly still, and the camera has followed to an x between 3.5 and 3.9.
		Run(8);
		Assert.InRange((fighter.transform.position - RightOfOrigin).magnitude, 0, 0.2f);
		Assert.True(fighter.rigidbody.velocity.magnitude < 0.05f);
		Assert.InRange(camera.transform.position.x, 3.5f, 3.9f);
	}

	[Fact]
	public void EnemiesAppearInTheRingAndChaseThePlayerUntilItIsGone() {
		MainCamera();
		var player = Fighter("Player", Vector3.zero);
		player.AddComponent<FighterCameraController>();
		var enemy = Fighter("Enemy", Vector3.zero);
		// The template is deactivated, and FindObjectsOfType skips inactive objects, so only the
		// spawned copies are counted below.
		enemy.SetActive(false);
		enemy.AddComponent<FighterEnemyController>();
		var spawner = Thing("Spawner", Vector3.zero).AddComponent<SpawnFighters>();
		spawner.EnemyPrefab = enemy;
		spawner.HowMany = 4;
		spawner.MinRadius = 10;
		spawner.MaxRadius = 12;
		Run(1 / 60f);
		var enemies = Object.FindObjectsOfType<FighterEnemyController>();
		Assert.Equal(4, enemies.Length);
		// Every spawn lies between MinRadius 10 and MaxRadius 12 from the origin.
		Assert.All(enemies, e => Assert.InRange(e.transform.position.magnitude, 10, 12));
		Run(6);
		Assert.All(enemies, e => Assert.InRange(e.transform.position.magnitude, 0, 3));
		// Once the player is destroyed, its stale transform is no longer chased.
		Object.Destroy(player);
		// One frame lets the deferred Destroy take effect before the old transform is moved 100
		// away.
		Run(1 / 60f);
		player.transform.position = new Vector3(100, 0, 0);
		Run(6);
		// Enemies still within 3 of the origin show they did not follow the moved transform.
		Assert.All(enemies, e => Assert.InRange(e.transform.position.magnitude, 0, 3));
	}

	[Fact]
	public void HoldingTheRightButtonFiresBulletsEveryFireRateWithASound() {
		var bullet = Thing("Bullet", Vector3.zero);
		bullet.SetActive(false);
		bullet.AddComponent<Rigidbody>();
		// Bullets are instantiated from this inactive template at that resources path, so only
		// clones named Bullet(Clone) are counted below.
		Resources.Add("Prefabs/Bullet", bullet);
		var ship = Thing("Ship", Vector3.zero);
		ship.AddComponent<FighterWeapons>().FireRate = 0.5f;
		ship.AddComponent<Camera>();
		ship.AddComponent<AudioSource>();
		var body = ship.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.velocity = new Vector3(1, 0, 0);
		Input.mousePosition = ScreenCentre;
		Input.SetKey(KeyCode.Mouse1, true);
		// 1.2 seconds at a FireRate of 0.5 gives shots at 0, 0.5 and 1.0 seconds: 3 bullets and 3
		// sounds.
		var output = Output(() => Run(1.2f));
		Input.SetKey(KeyCode.Mouse1, false);
		// A further second with the button up must add no bullets.
		Run(1);
		var bullets = Object.FindObjectsOfType<Rigidbody>().Where(b => b.gameObject.name == "Bullet(Clone)").ToArray();
		Assert.Equal(3, bullets.Length);
		// Each bullet carries the ship's (1, 0, 0) velocity plus 25 along z.
		Assert.All(bullets, b => Assert.Equal(new Vector3(1, 0, 25), b.velocity));
		Assert.Equal(3, output.Split('\n').Count(line => line.StartsWith("sound: Ship")));
	}

	[Fact]
	public void CockpitMouseRollsAndPitchesKeysYawAndThrottleWithinZeroToMaxSpeed() {
		var ship = Thing("Ship", Vector3.zero);
		ship.AddComponent<FighterCockpitController>();
		var body = ship.AddComponent<Rigidbody>();
		Input.mousePosition = ScreenCentre + new Vector3(128, 128);
		Input.SetKey(KeyCode.D, true);
		Run(1 / 60f);
		// Right is a roll (about -forward), up a pitch (about -right), D a yaw; each at most 1.
		Assert.Equal("(-0.5, 1.0, -0.5)", GUI.Labels.Single());
		Assert.True(body.angularVelocity.x < 0 && body.angularVelocity.y > 0 && body.angularVelocity.z < 0);
		Input.mousePosition = ScreenCentre;
		Input.SetKey(KeyCode.D, false);
		Input.SetKey(KeyCode.W, true);
		// Three seconds of W settles at speed 4, checked to 3 decimals.
		Run(3);
		Assert.Equal(4, body.velocity.magnitude, 3);
		// S slows the ship to a stop and never reverses it.
		Input.SetKey(KeyCode.W, false);
		Input.SetKey(KeyCode.S, true);
		Run(3);
		Assert.InRange(body.velocity.magnitude, 0, 1e-3f);
	}

	[Fact]
	public void OldCockpitMouseYawsWSpeedsUpAndSpaceBrakes() {
		var ship = Thing("Ship", Vector3.zero);
		ship.AddComponent<OldFighterCockpitController>();
		var body = ship.AddComponent<Rigidbody>();
		Input.mousePosition = ScreenCentre + new Vector3(96, 0);
		Input.SetKey(KeyCode.W, true);
		Run(1);
		Assert.Equal("(0.4, 0.0, 0.0)", GUI.Labels.Single());
		// 96 pixels x 0.25 a second.
		Assert.Equal(24, ship.transform.rotation.eulerAngles.y, 3);
		float speed = body.velocity.magnitude;
		// One second of W gives a speed between 0.05 and 0.1, kept to compare against the brake.
		Assert.InRange(speed, 0.05f, 0.1f);
		Input.mousePosition = ScreenCentre;
		Input.SetKey(KeyCode.Space, true);
		Run(0.5f);
		// Half a second of Space must take at least 0.03 off that speed.
		Assert.InRange(body.velocity.magnitude, 0, speed - 0.03f);
	}

	[Fact]
	public void OldFighterAcceleratesTowardTheClickBanksAndStopsNearIt() {
		MainCamera();
		var ship = Thing("Ship", Vector3.zero);
		ship.AddComponent<OldFighterController>();
		Input.mousePosition = RightOfCentre;
		// The old controller takes the left button, the new one the right.
		Input.SetKey(KeyCode.Mouse0, true);
		Run(1 / 60f);
		Input.SetKey(KeyCode.Mouse0, false);
		// Sixty frames, one second, to catch the bank while the ship accelerates.
		Assert.InRange(Banking(ship, 60), -45, -10);
		Run(8);
		var stop = ship.transform.position;
		Assert.InRange((stop - RightOfOrigin).magnitude, 0, 1);
		Run(1);
		// Once stopped, a further second leaves the position exactly unchanged.
		Assert.Equal(stop, ship.transform.position);
	}

	[Fact]
	public void ShipTurnsTowardThePointAlongTheMouseRay() {
		var ship = Thing("Ship", Vector3.zero);
		ship.AddComponent<ManualControl>();
		// The camera on the ship itself, at the origin with no rotation, supplies the mouse ray.
		ship.AddComponent<Camera>();
		Input.mousePosition = RightOfCentre;
		Run(1 / 60f);
		// The point lies atan(tan(30) x 4/3 x 0.5) = 21 degrees to the right; a frame turns a sixth of it.
		Assert.Equal(21.05f / 6, ship.transform.rotation.eulerAngles.y, 1);
		// The mouse sits at the vertical centre, so there is no pitch.
		Assert.Equal(0, Signed(ship.transform.rotation.eulerAngles.x), 3);
	}
}

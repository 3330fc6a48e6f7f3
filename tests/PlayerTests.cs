/*
 * Builds Level1 afresh before every test and checks how the hero starts, is pulled, moves, jumps,
 * lands, enters and leaves atmospheres and takes hits. LevelTest resets the static config and ad
 * counter, loads the scene and keeps handles on the hero, its Player and Rigidbody and the
 * planets; xUnit builds a new instance for each test, so that setup runs each time. Tests then
 * advance time with Engine.Run and use Tap, RunUntil and OnMassive to reach a status, Pull to
 * predict gravity, and Near to compare vectors within a tolerance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the example's level in the engine stand-in's frame loop, the way the example does.
/// </summary>
public abstract class LevelTest {

	protected GameObject hero;
	protected Player player;
	protected Rigidbody body;
	/// <summary>
	/// Tests index these in the order found: [0] is the planet the hero starts on, [1] the one
	/// closest to (0, -21.5, 0) and [2] the massive one.
	/// </summary>
	protected GameObject[] planets;

	protected LevelTest(){
		// Cleared first so no object or state from the previous test survives into this level.
		Engine.Clear ();
		Config.LOG = false;
		Config.AD_MOB = true;
		// Starting at 5 means one death leaves the counter at 4, which the death and ad tests rely
		// on.
		AdUtils.counter = 5;
		AdUtils.JUST_DIED = false;
		SceneManager.LoadScene ("Level1");
		hero = Level.Build ();
		player = hero.GetComponent<Player> ();
		body = hero.GetComponent<Rigidbody> ();
		planets = GameObject.FindGameObjectsWithTag (Tag.PLANET);
	}

	protected PStatus Status { get { return player.GetStatus (); } }

	/// <summary>
	/// One frame touching and one frame released, so two calls give two separate taps rather than
	/// one held touch.
	/// </summary>
	protected void Tap(){
		Input.touchCount = 1;
		Engine.Run (0.02f);
		Input.touchCount = 0;
		Engine.Run (0.02f);
	}

	/// <summary>
	/// Steps one frame at a time and stops as soon as the status is reached, then asserts it; if it
	/// has not come within the given seconds, the test fails.
	/// </summary>
	protected void RunUntil(PStatus status, float seconds = 3){
		for (float t = 0; t < seconds && Status != status; t += Engine.FRAME)
			Engine.Run (Engine.FRAME);
		Assert.Equal (status, Status);
	}

	// Teleported over the massive planet, the hero falls into its atmosphere and lands there.
	protected void OnMassive(){
		player.Teleport ();
		hero.transform.position = new Vector3 (0, 44, 0);
		RunUntil (PStatus.PLANET);
		Assert.True (player.IsInMassive ());
	}

	// The pull that ApplyGravity gives a planet at that distance, for one frame.
	protected static Vector3 Pull(Vector3 from, GameObject planet){
		Vector3 d = planet.transform.position - from;
		return d.normalized * Engine.FRAME * Constants.GRAVITY_FORCE / (d.magnitude * d.magnitude);
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f){
		// Vectors match when the distance between them is under the tolerance; the message shows
		// both.
		Assert.True ((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

}

public class PlayerTests : LevelTest {

	[Fact]
	public void StartPutsTheHeroOnTheClosestPlanet(){
		PlayerHud hud = GameUtils.PlayerHudScript;
		SpriteRenderer sprite = hero.transform.Find ("PlayerAnimation").GetComponent<SpriteRenderer> ();
		// Placed nearest planets[1]: the hero stays STATIC and hidden until about 2.3 s, is START
		// and shown on planets[1] by 2.5 s, and reaches PLANET between 5.3 and 5.5 s.
		hero.transform.position = new Vector3 (0, -21.5f, 0);
		Engine.Run (2.3f);
		Assert.Equal (PStatus.STATIC, Status);
		Assert.False (sprite.enabled);
		Engine.Run (0.2f);
		Assert.Equal (PStatus.START, Status);
		Assert.True (sprite.enabled);
		Assert.Same (planets [1].transform, hero.transform.parent);
		Engine.Run (2.8f);
		Assert.Equal (PStatus.START, Status);
		Engine.Run (0.2f);
		Assert.Equal (PStatus.PLANET, Status);
		Engine.Run (1);
		// One more second puts the HUD clock near 1, so it counts from about the moment play
		// starts.
		Assert.InRange (hud.time, 0.9f, 1.1f);
	}

	[Fact]
	public void OnABossLevelTheHeroWaitsForForceStart(){
		Engine.Clear ();
		SceneManager.LoadScene ("Boss");
		player = Level.Build ().GetComponent<Player> ();
		// On the Boss level the hero is still STATIC after 6 s; ForceStartPlayer then takes the
		// usual 5.6 s to PLANET.
		Engine.Run (6);
		Assert.Equal (PStatus.STATIC, player.GetStatus ());
		player.ForceStartPlayer ();
		Engine.Run (5.6f);
		Assert.Equal (PStatus.PLANET, player.GetStatus ());
	}

	[Fact]
	public void GravityPullsToThePlanetOrSumsThePlanetsInSpace(){
		Engine.Run (5.6f);
		ConstantForce gravity = hero.GetComponent<ConstantForce> ();
		// Standing on a planet, gravity is a fixed downward force, not a sum of pulls.
		Near (new Vector3 (0, -Constants.GRAVITY_FORCE_PLANET * Engine.FRAME, 0), gravity.force);

		// In space, held still: the first and the massive planet are in range, the third is not.
		player.Teleport ();
		// Kinematic keeps the hero at p, so each frame's force can be compared with Pull at that
		// same point.
		body.isKinematic = true;
		Vector3 p = new Vector3 (12, 14, 0);
		hero.transform.position = p;
		Engine.Run (0.02f);
		Near (Pull (p, planets [0]) + Pull (p, planets [2]), gravity.force, 0.001f);
		Object.Destroy (planets [2]);
		Engine.Run (0.02f);
		Near (Pull (p, planets [0]), gravity.force, 0.001f);

		// Lost in space after the countdown, only the closest pulls, four times as hard.
		Engine.Run (3);
		Near (Pull (p, planets [0]) * 4, gravity.force, 0.001f);
	}

	[Fact]
	public void MovementIsBoostedAtLowSpeedDraggedInAtmosphereAndCapped(){
		Engine.Run (5.6f);
		// Each frame adds 2.5 pushes at speed 1 and 1.5 at speed 5, and speed 30 is cut to the
		// planet limit.
		float push = Constants.GetMovementForce (false) * Engine.FRAME * Engine.FRAME;
		body.velocity = new Vector3 (1, 0, 0);
		Engine.Run (0.02f);
		Assert.Equal (1 + push * 2.5f, body.velocity.x, 2);
		body.velocity = new Vector3 (5, 0, 0);
		Engine.Run (0.02f);
		Assert.Equal (5 + push * 1.5f, body.velocity.x, 2);
		body.velocity = new Vector3 (30, 0, 0);
		Engine.Run (0.02f);
		Assert.Equal (Constants.GetMaxVelocity (PStatus.PLANET, false), body.velocity.magnitude, 0);

		Tap ();
		Tap ();
		Assert.Equal (PStatus.ATMOSPHERE, Status);
		hero.transform.position = new Vector3 (0, 5, 0);
		body.velocity = new Vector3 (5, 0, 0);
		Engine.Run (0.02f);
		// Atmosphere drag removes the speed times ATM_FRICTION_COEF times FRAME squared each
		// frame.
		Assert.Equal (5 - 5 * Constants.ATM_FRICTION_COEF * Engine.FRAME * Engine.FRAME, body.velocity.x, 2);
		// Faster in space.
		player.Teleport ();
		body.velocity = new Vector3 (30, 0, 0);
		Engine.Run (0.02f);
		Assert.Equal (Constants.GetMaxVelocity (PStatus.SPACE, false), body.velocity.magnitude, 0);
	}

	[Fact]
	public void TapsJumpHoldAndFly(){
		Engine.Run (5.6f);
		Input.touchCount = 1;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.JUMP, Status);
		// Pressing starts a jump at exactly the jump force upward.
		Assert.Equal (Constants.GetJumpForce (false), body.velocity.y, 3);
		// Held: boosts from 0.2 s on outweigh the planet's pull.
		Engine.Run (0.3f);
		Assert.True (body.velocity.y > 8, "held jump: " + body.velocity.y);
		Input.touchCount = 0;
		Engine.Run (0.02f);
		Tap ();
		// A tap while jumping sets ATMOSPHERE.
		Assert.Equal (PStatus.ATMOSPHERE, Status);

		player.Teleport ();
		Tap ();
		Assert.Equal (PStatus.SPACE, Status);
	}

	[Fact]
	public void OnAMassivePlanetTheHoldStopsAfterFourBoostsAndTheSecondTapIsAFixedJump(){
		Engine.Run (5.6f);
		OnMassive ();
		Input.touchCount = 1;
		Engine.Run (0.02f);
		int boosts = 0;
		for (int i = 0; i < 30; i++) {
			Vector3 v = body.velocity;
			Engine.Run (0.02f);
			// A frame counts as a boost when the outward speed grows by more than 1; in 30 held
			// frames exactly 4 do.
			if (Vector3.Dot (body.velocity - v, (hero.transform.position - planets [2].transform.position).normalized) > 1)
				boosts++;
		}
		Assert.Equal (4, boosts);
		Input.touchCount = 0;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.JUMP, Status);
		Input.touchCount = 1;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.DOUBLE_JUMP, Status);
		// The second press is a double jump whose speed is set to the fixed value, whatever it was
		// before.
		Assert.Equal (Constants.DOUBLE_JUMP_FIX_VELOCITY, body.velocity.magnitude, 3);
	}
}

public class SurfaceTests : LevelTest {

	[Fact]
	public void LosingTheGroundFallsAndLandingsRollThenStand(){
		Engine.Run (5.6f);
		// Lifted off the ground to y 5, the hero is in DOUBLE_JUMP after one frame.
		hero.transform.position = new Vector3 (0, 5, 0);
		Engine.Run (0.02f);
		Assert.Equal (PStatus.DOUBLE_JUMP, Status);
		// Falling from space: a roll of 0.3 s.
		player.Teleport ();
		RunUntil (PStatus.ROLL);
		// A roll after falling from space is still ROLL at 0.28 s and PLANET by 0.32 s; after a
		// jump it ends within 0.06 s.
		Engine.Run (0.28f);
		Assert.Equal (PStatus.ROLL, Status);
		Engine.Run (0.04f);
		Assert.Equal (PStatus.PLANET, Status);
		// After a jump: 0.05 s.
		Tap ();
		RunUntil (PStatus.ROLL);
		Engine.Run (0.06f);
		Assert.Equal (PStatus.PLANET, Status);
	}

	[Fact]
	public void APlatformUnderTheHeroTurnsSolidLandsItAndDroppingOffIsAJump(){
		Engine.Run (5.6f);
		OnMassive ();
		Platform platform = GameObject.FindGameObjectWithTag (Tag.PLATFORM).GetComponent<Platform> ();
		// The platform is not solid until the hero is above it; at y 17.8 it lands within 1 s,
		// then within 2 s walks off into JUMP.
		Assert.False (platform.IsColliderActive ());
		hero.transform.position = new Vector3 (0, 17.8f, 0);
		Engine.Run (0.02f);
		RunUntil (PStatus.PLANET, 1);
		Assert.True (platform.IsColliderActive ());
		RunUntil (PStatus.JUMP, 2);
	}

	[Fact]
	public void AtmospheresAreEnteredFromTheAirAndLeftIntoSpace(){
		Engine.Run (5.6f);
		CameraMovement cam = GameUtils.CameraMScript;
		// At y 10 the hero is in SPACE and unparented; at 13.6 it is in the massive planet's
		// atmosphere, parented to it, with the camera rotating.
		hero.transform.position = new Vector3 (0, 10, 0);
		Engine.Run (0.02f);
		Assert.Equal (PStatus.SPACE, Status);
		Assert.Null (hero.transform.parent);
		hero.transform.position = new Vector3 (0, 13.6f, 0);
		Engine.Run (0.02f);
		Assert.Equal (PStatus.ATMOSPHERE, Status);
		Assert.Same (planets [2].transform, hero.transform.parent);
		Assert.True (player.IsInMassive ());
		Assert.Equal (CameraMovement.Mode.ROTATE, cam.mode);
		hero.transform.position = new Vector3 (0, 10, 0);
		Engine.Run (0.02f);
		Assert.Equal (PStatus.SPACE, Status);
		Assert.Null (hero.transform.parent);
		Assert.False (player.IsInMassive ());
		Assert.Equal (CameraMovement.Mode.FOLLOW, cam.mode);
	}

	[Fact]
	public void AnAtmosphereExitIsIgnoredWhileWalkingAMassivePlanetOrInATransfer(){
		Engine.Run (5.6f);
		OnMassive ();
		SphereCollider atmosphere = planets [2].transform.Find ("Atmosphere").GetComponent<SphereCollider> ();
		// Turning the atmosphere collider off acts as leaving it: ignored while walking, and after
		// Transfer it sets SPACE but keeps the parent.
		atmosphere.enabled = false;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.PLANET, Status);
		atmosphere.enabled = true;
		Engine.Run (0.02f);
		player.Transfer ();
		atmosphere.enabled = false;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.SPACE, Status);
		Assert.Same (planets [2].transform, hero.transform.parent);
	}

	[Fact]
	public void TheMineHitsOnTheMassivePlanetAndTheHeroRecovers(){
		Engine.Run (5.6f);
		OnMassive ();
		int hits = 0;
		// The handler counts hits from the static event, so exactly one mine hit within 8 s is
		// checked, then ROLL at 0.5 s and PLANET by 0.66 s.
		Player.OnHitted += () => hits++;
		RunUntil (PStatus.HIT, 8);
		Assert.Equal (1, hits);
		Engine.Run (0.5f);
		Assert.Equal (PStatus.ROLL, Status);
		Engine.Run (0.16f);
		Assert.Equal (PStatus.PLANET, Status);
	}

	[Fact]
	public void HitsGoThroughKillPWithABlinkAndImmunity(){
		Engine.Run (5.6f);
		int hits = 0;
		Player.OnHitted += () => hits++;
		SpriteRenderer sprite = hero.transform.Find ("PlayerAnimation").GetComponent<SpriteRenderer> ();
		// An asteroid inside the atmosphere is destroyed by the hero, and hits it.
		GameObject asteroid = new GameObject ("Asteroid") { tag = Tag.ASTEROID };
		asteroid.AddComponent<SphereCollider> ();
		asteroid.AddComponent<Rigidbody> ().isKinematic = true;
		asteroid.AddComponent<Asteroid> ();
		asteroid.transform.position = new Vector3 (3, 3, 0);
		Engine.Run (0.02f);
		// Moved against the hero after one frame at (3, 3, 0), the asteroid is destroyed, counts
		// one hit and tints the sprite, while the hero stays PLANET.
		asteroid.transform.position = new Vector3 (0.9f, 3.5f, 0);
		Engine.Run (0.02f);
		Assert.True (asteroid == null);
		Assert.Equal (1, hits);
		Assert.NotEqual (Color.white, sprite.color);
		Assert.Equal (PStatus.PLANET, Status);
		// Immune: a ray holds the hero 1 s and rolls it, with no hit.
		player.HittedByARay ();
		Assert.Equal (1, hits);
		Assert.True (body.isKinematic);
		Engine.Run (1.02f);
		Assert.False (body.isKinematic);
		Assert.Equal (PStatus.ROLL, Status);
		Engine.Run (1.7f);
		Assert.False (player.IsInmune ());
		// With immunity over, this hit counts and sends the hero to SPACE.
		player.Catacroquer ();
		Assert.Equal (2, hits);
		Assert.Equal (PStatus.SPACE, Status);
		Engine.Run (2.8f);
		// Extra-life immunity lasts more than 6.9 s and ends within 7.1 s.
		player.InmuneInExtraLife ();
		Engine.Run (6.9f);
		Assert.True (player.IsInmune ());
		Engine.Run (0.2f);
		Assert.False (player.IsInmune ());
	}
}

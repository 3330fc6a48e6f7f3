using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the example's level in the engine stand-in's frame loop, the way the example does.
/// </summary>
public class PlayerTests {

	protected GameObject hero;
	protected Player player;
	protected Rigidbody body;
	protected GameObject[] planets;

	public PlayerTests(){
		Engine.Clear ();
		Config.LOG = false;
		Config.AD_MOB = true;
		AdUtils.counter = 5;
		AdUtils.JUST_DIED = false;
		SceneManager.LoadScene ("Level1");
		hero = Level.Build ();
		player = hero.GetComponent<Player> ();
		body = hero.GetComponent<Rigidbody> ();
		planets = GameObject.FindGameObjectsWithTag (Tag.PLANET);
	}

	protected PStatus Status { get { return player.GetStatus (); } }

	protected void Tap(){
		Input.touchCount = 1;
		Engine.Run (0.02f);
		Input.touchCount = 0;
		Engine.Run (0.02f);
	}

	protected void RunUntil(PStatus status, float seconds = 3){
		for (float t = 0; t < seconds && Status != status; t += Engine.FRAME)
			Engine.Run (Engine.FRAME);
		Assert.Equal (status, Status);
	}

	// Teleported over the massive planet, the hero falls into its atmosphere and lands there.
	protected void OnMassive(){
		Engine.Run (5.6f);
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
		Assert.True ((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void StartPutsTheHeroOnTheClosestPlanet(){
		PlayerHud hud = GameUtils.PlayerHudScript;
		SpriteRenderer sprite = hero.transform.Find ("PlayerAnimation").GetComponent<SpriteRenderer> ();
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
		Assert.InRange (hud.time, 0.9f, 1.1f);
	}

	[Fact]
	public void OnABossLevelTheHeroWaitsForForceStart(){
		Engine.Clear ();
		SceneManager.LoadScene ("Boss");
		player = Level.Build ().GetComponent<Player> ();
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
		Near (new Vector3 (0, -Constants.GRAVITY_FORCE_PLANET * Engine.FRAME, 0), gravity.force);

		// In space, held still: the first and the massive planet are in range, the third is not.
		player.Teleport ();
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
		Assert.Equal (5 - 5 * Constants.ATM_FRICTION_COEF * Engine.FRAME * Engine.FRAME, body.velocity.x, 2);
	}

	[Fact]
	public void TapsJumpHoldAndFly(){
		Engine.Run (5.6f);
		Input.touchCount = 1;
		Engine.Run (0.02f);
		Assert.Equal (PStatus.JUMP, Status);
		Assert.Equal (Constants.GetJumpForce (false), body.velocity.y, 3);
		// Held: boosts from 0.2 s on outweigh the planet's pull.
		Engine.Run (0.3f);
		Assert.True (body.velocity.y > 8, "held jump: " + body.velocity.y);
		Input.touchCount = 0;
		Engine.Run (0.02f);
		Tap ();
		Assert.Equal (PStatus.ATMOSPHERE, Status);

		player.Teleport ();
		Tap ();
		Assert.Equal (PStatus.SPACE, Status);
	}

	[Fact]
	public void OnAMassivePlanetTheHoldStopsAfterFourBoostsAndTheSecondTapIsAFixedJump(){
		OnMassive ();
		Input.touchCount = 1;
		Engine.Run (0.02f);
		int boosts = 0;
		for (int i = 0; i < 30; i++) {
			Vector3 v = body.velocity;
			Engine.Run (0.02f);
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
		Assert.Equal (Constants.DOUBLE_JUMP_FIX_VELOCITY, body.velocity.magnitude, 3);
	}
}

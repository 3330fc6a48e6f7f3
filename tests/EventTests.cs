/*
 * Drives Player through level events by calling its methods directly, then checks the status,
 * body, sprite, trail, camera and ad counters that follow. Most tests first run 5.6 s, which takes
 * the hero through its start sequence onto planets[0]. AdUtils, Config and GameUtils hold static
 * state, so their values carry from one call to the next within a test.
 */
using Fabric.Answers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EventTests : LevelTest {

	[Fact]
	public void DeathLeavesAHelmetAndARisingSoulAndCountsForTheAds(){
		Engine.Run (5.6f);
		// Tagged PauseButton so that Muerte can find it and hide it.
		GameObject pause = new GameObject ("Pause") { tag = "PauseButton" };
		// A time scale other than 1 shows that death restores the normal rate.
		Time.timeScale = 0.5f;
		player.Muerte ();
		Assert.Equal (PStatus.MUERTE, Status);
		Assert.False (pause.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.True (body.isKinematic);
		// After 1.5 s the hero object is gone and the camera has switched its target to the
		// spawned helmet.
		Engine.Run (1.5f);
		Assert.True (hero == null);
		GameObject helmet = GameObject.Find ("Casco(Clone)"), soul = GameObject.Find ("HemeraAlma(Clone)");
		Assert.Same (helmet, GameUtils.CameraMScript.target);
		// The constructor sets the counter to 5, so this one death leaves 4.
		Assert.Equal (4, AdUtils.counter);
		Engine.Run (15.2f);
		Near (new Vector3 (0, 53.5f, 0), soul.transform.position);
		Near (new Vector3 (0, 3.5f, -10), GameUtils.CameraMScript.transform.position);
	}

	[Fact]
	public void LevelEventsSetTheStatus(){
		Engine.Run (5.6f);
		// A hand-built collision with the first planet is passed in as if physics had reported it.
		Collision planet = new Collision { gameObject = planets [0] };
		player.Transfer ();
		// Right after Transfer the contact leaves the hero in SPACE; the same contact 0.1 s later
		// lands it as ROLL.
		player.NotifyCollision (planet);
		Assert.Equal (PStatus.SPACE, Status);
		Engine.Run (0.1f);
		player.NotifyCollision (planet);
		Assert.Equal (PStatus.ROLL, Status);
		player.Teleport ();
		Assert.Null (hero.transform.parent);
		// Entering the atmosphere trigger both sets ATMOSPHERE and reparents the hero to that
		// planet.
		player.NotifyTrigger (planets [0].transform.Find ("Atmosphere").GetComponent<SphereCollider> ());
		Assert.Equal (PStatus.ATMOSPHERE, Status);
		Assert.Same (planets [0].transform, hero.transform.parent);

		Collision platform = new Collision { gameObject = GameObject.FindGameObjectWithTag (Tag.PLATFORM) };
		player.JumpFree (0.5f);
		// A platform contact straight after a jump keeps JUMP; 0.5 s later it lands as PLANET.
		player.NotifyCollision (platform);
		Assert.Equal (PStatus.JUMP, Status);
		Engine.Run (0.5f);
		player.NotifyCollision (platform);
		Assert.Equal (PStatus.PLANET, Status);

		player.BounceInEnemy ();
		Assert.Equal (PStatus.JUMP, Status);
		player.Pause (true);
		Assert.True (body.isKinematic);
		player.Pause (false);
		Assert.False (body.isKinematic);
		player.ExitLevel ();
		Assert.Equal (PStatus.BAILE, Status);
		// Once ExitLevel has set BAILE, unpausing leaves the body kinematic.
		player.Pause (false);
		Assert.True (body.isKinematic);
		player.WillBeEaten ();
		Assert.Equal (PStatus.STATIC, Status);
		Assert.Null (player.GetPlanet ());
	}

	[Fact]
	public void TheSpriteAndTrailFollowTheStatus(){
		Transform sprite = hero.transform.Find ("PlayerAnimation");
		Animator animator = sprite.GetComponent<Animator> ();
		SphereCollider spriteCollider = sprite.GetComponent<SphereCollider> ();
		TrailRenderer trail = hero.GetComponent<TrailRenderer> ();
		Engine.Run (7.6f);
		// A tap after 7.6 s jumps: animation 3, sprite collider on, sprite mirrored on x.
		Tap ();
		Assert.Equal (3, animator.GetInteger ("animation"));
		Assert.True (spriteCollider.enabled);
		Assert.True (sprite.localScale.x < 0);

		player.Teleport ();
		body.velocity = new Vector3 (3, 4, 0);
		float trailTime = trail.time;
		Engine.Run (0.02f);
		Assert.Equal (1, animator.GetInteger ("animation"));
		Assert.False (spriteCollider.enabled);
		// With velocity (3, 4, 0) one frame turns the sprite's up axis to (0.6, 0.8, 0).
		Near (body.velocity.normalized, sprite.rotation * Vector3.up);
		Assert.True (trail.time > trailTime);

		OnMassive ();
		Engine.Run (0.5f);
		trailTime = trail.time;
		Engine.Run (0.02f);
		Assert.Equal (0, animator.GetInteger ("animation"));
		Near ((hero.transform.position - planets [2].transform.position).normalized, sprite.rotation * Vector3.up);
		Assert.True (trail.time < trailTime);
		Assert.True (sprite.localScale.x > 0);
	}

	[Fact]
	public void EachStatusHasItsAnimationAndTheSpriteColliderIsOffWhenStaticInSpaceOrRolling(){
		Transform sprite = hero.transform.Find ("PlayerAnimation");
		Engine.Run (5.6f);
		// Each event gets one 0.02 s frame before its animation is read; the collider is on only
		// for 3 and 4, from BounceInEnemy and HitRecoverProcess.
		System.Action[] events = {player.BounceInEnemy, player.HittedByARay, player.HitRecoverProcess, player.Teleport, player.ExitLevel, player.Muerte};
		int[] animations = {3, 2, 4, 1, 5, 6};
		for (int i = 0; i < events.Length; i++) {
			events [i] ();
			Engine.Run (0.02f);
			Assert.Equal (animations [i], sprite.GetComponent<Animator> ().GetInteger ("animation"));
			Assert.Equal (animations [i] == 3 || animations [i] == 4, sprite.GetComponent<SphereCollider> ().enabled);
		}
	}

	[Fact]
	public void TheCameraFollowsTheHerosTarget(){
		Engine.Run (5.6f);
		Transform cam = GameUtils.CameraMScript.transform;
		Near (planets [0].transform.position, player.GetTarget ());
		Near (new Vector3 (0, 0, -10), cam.position);
		player.Teleport ();
		Engine.Run (0.02f);
		Near (hero.transform.position, player.GetTarget ());

		OnMassive ();
		Vector3 normal = (hero.transform.position - planets [2].transform.position).normalized;
		// 18 / 1.8 puts the target 10 units out from the massive planet's centre along the hero's
		// normal, then 4 movement vectors ahead.
		Vector3 target = planets [2].transform.position + normal * 18 / 1.8f + player.MovementVector () * 4;
		Near (target, player.GetTarget ());
		Near (target + new Vector3 (0, 0, -10), cam.position);
		Near (normal, cam.rotation * Vector3.up);
	}

	[Fact]
	public void InterstitialsCountDeathsAndAreRefusedWhereAdsAreOff(){
		PlayerPrefs.SetInt ("AdMob", 0);
		Engine.Run (0.02f);
		Assert.False (Config.AD_MOB);
		Config.AD_MOB = true;

		int reports = Answers.events.Count;
		// From 5 the deaths count down 4, 3, 2, 1, 0; the sixth finds 0, resets to frecuency and
		// reports AdMobShow as the first new event.
		for (int i = 0; i < 6; i++) {
			AdUtils.JUST_DIED = true;
			AdUtils.showInterstitialStatic ();
			Assert.Equal (i < 5 ? 4 - i : AdUtils.frecuency, AdUtils.counter);
		}
		Assert.Equal ("AdMobShow", Answers.events [reports]);
		// Shown once: with no ad loaded the next death loads one, and the one after shows it.
		AdUtils.counter = 0;
		AdUtils.JUST_DIED = true;
		AdUtils.showInterstitialStatic ();
		Assert.Equal (0, AdUtils.counter);
		AdUtils.JUST_DIED = true;
		AdUtils.showInterstitialStatic ();
		Assert.Equal (AdUtils.frecuency, AdUtils.counter);

		Config.AD_MOB = false;
		AdUtils.JUST_DIED = true;
		AdUtils.showInterstitialStatic ();
		Assert.False (AdUtils.JUST_DIED);
		Config.AD_MOB = true;
		// In the Menu scene the hero is gone but the AdMobObject exists; a death reported there
		// still clears JUST_DIED.
		SceneManager.LoadScene ("Menu");
		Assert.True (hero == null);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("AdMobObject"));
		AdUtils.JUST_DIED = true;
		AdUtils.showInterstitialStatic ();
		Assert.False (AdUtils.JUST_DIED);
		Assert.Equal (AdUtils.frecuency, AdUtils.counter);
	}
}

/*
 * Extension helpers: nearest-planet lookups over active PLANET-tagged objects, tag matching
 * against a list, and PStatus predicates that sort player statuses into overlapping families.
 * Several predicates are built on others (IsFlying on IsJumping, IsVulnerable on IsStatic), and a
 * final map gives the Animator integer for each status.
 */
using UnityEngine;

public static class Extensions {

	// The closest object tagged PLANET that still exists.
	public static Transform GetClosestPlanet(this Transform transform){
		// Linear scan; with no active PLANET-tagged object the result stays null, so
		// GetClosestPlanetPosition then throws.
		Transform closest = null;
		foreach (GameObject planet in GameObject.FindGameObjectsWithTag (Tag.PLANET)) {
			// The strict less-than keeps the first planet found when distances are equal.
			if (closest == null || (planet.transform.position - transform.position).magnitude < (closest.position - transform.position).magnitude)
				closest = planet.transform;
		}
		return closest;
	}

	public static Vector3 GetClosestPlanetPosition(this Transform transform){
		return transform.GetClosestPlanet ().position;
	}

	public static bool HasTag(this Collision collision, params string[] tags){
		// True if the tag equals any listed one; called with no tags, it is false.
		return System.Array.IndexOf (tags, collision.gameObject.tag) >= 0;
	}

	public static bool HasTag(this Collider collider, params string[] tags){
		return System.Array.IndexOf (tags, collider.gameObject.tag) >= 0;
	}

	public static bool HasParentTag(this Transform transform, string tag){
		return transform.parent != null && transform.parent.gameObject.tag == tag;
	}

	// Size in world units: the scale.
	public static float GetWorldUnits(this Transform transform){
		// Only x is read, so a non-uniform scale gives the x size.
		return transform.localScale.x;
	}

	#region PStatus

	public static bool IsStatic(this PStatus status){
		return status == PStatus.STATIC || status == PStatus.START || status == PStatus.BAILE || status == PStatus.MUERTE;
	}

	public static bool IsInSpace(this PStatus status){
		return status == PStatus.SPACE;
	}

	public static bool IsInPlanet(this PStatus status){
		return status == PStatus.PLANET || status == PStatus.ROLL;
	}

	public static bool IsJumping(this PStatus status){
		return status == PStatus.JUMP || status == PStatus.DOUBLE_JUMP;
	}

	// May enter an atmosphere.
	public static bool IsFlying(this PStatus status){
		return status == PStatus.SPACE || status == PStatus.ATMOSPHERE || status.IsJumping ();
	}

	// A timer will end it.
	public static bool IsInTransition(this PStatus status){
		return status == PStatus.ROLL || status == PStatus.HIT;
	}

	public static bool IsVulnerable(this PStatus status){
		// Example: JUMP is vulnerable; HIT, START and MUERTE are not.
		return !status.IsStatic () && status != PStatus.HIT;
	}

	public static bool IsAffectedByAtmFriction(this PStatus status){
		return status == PStatus.ATMOSPHERE;
	}

	public static bool IsAffectedByMovementForce(this PStatus status, bool massive){
		// On a massive planet ROLL, JUMP and DOUBLE_JUMP also take movement force; elsewhere only
		// PLANET does.
		if (massive)
			return status.IsInPlanet () || status.IsJumping ();
		return status == PStatus.PLANET;
	}

	public static bool IsOverPlanetSurface(this PStatus status, Collision collision, Transform planet){
		// Compares the transform itself, so touching a child of the planet doesn't count.
		return status.IsInPlanet () && collision.transform == planet;
	}

	// The Animator's "animation" value.
	public static int GetAnimation(this PStatus status){
		// Unlisted statuses such as PLANET, STATIC and START give 0.
		switch (status) {
		case PStatus.SPACE:
			return 1;
		case PStatus.ROLL:
			return 2;
		case PStatus.JUMP:
		case PStatus.DOUBLE_JUMP:
		case PStatus.ATMOSPHERE:
			return 3;
		case PStatus.HIT:
			return 4;
		case PStatus.BAILE:
			return 5;
		case PStatus.MUERTE:
			return 6;
		default:
			return 0;
		}
	}

	#endregion
}

/// <summary>
/// Tuning values. The forces are multiplied by deltaTime where they are used.
/// </summary>
public static class Constants {

	public const float ATM_FRICTION_COEF 				= 50;
	public const float MAX_DISTANCE_GRAVITY 			= 40;
	public const float GRAVITY_FORCE 					= 20000;
	public const float DISTANCE_MULTIPLIER 				= 1;
	public const float GRAVITY_FORCE_PLANET 			= 1000;
	public const float DOUBLE_JUMP_FIX_VELOCITY 		= 12;
	public const float FIX_VELOCITY_RECOVER_AFTER_JUMP 	= 6;
	public const float JUMP_HOLD_FORCE 					= 100;
	public const float TRAIL_MIN 						= 0.1f;
	public const float TRAIL_MAX 						= 0.6f;

	/// <summary>
	/// Massive planets give the larger value throughout: here 10 against 6, and 500 against 400 for
	/// the movement force below.
	/// </summary>
	public static float GetMaxVelocityAcelerate(bool massive){
		return massive ? 10 : 6;
	}

	public static float GetMovementForce(bool massive){
		return massive ? 500 : 400;
	}

	// Faster in space.
	public static float GetMaxVelocity(PStatus status, bool massive){
		// Only SPACE gets the cap of 20, whatever the massive flag; every other status gets 12 on
		// a massive planet and 10 elsewhere.
		if (status.IsInSpace ())
			return 20;
		return massive ? 12 : 10;
	}

	public static float GetJumpForce(bool massive){
		return massive ? 12 : 10;
	}

	/// <summary>
	/// The fly force is above the jump force for either kind of planet: 18 against 12 when massive,
	/// 15 against 10 otherwise.
	/// </summary>
	public static float GetFlyForce(bool massive){
		return massive ? 18 : 15;
	}
}

/*
 * Global debug, log and ad switches; TimeNormal resets the time scale to 1.
 */
using UnityEngine;

public static class Config {

	public static bool DEBUG 		= false;
	public static bool LOG 			= false;
	public static bool LOG_DETAIL 	= false;
	public static bool AD_MOB 		= true;

	public static void TimeNormal(){
		Time.timeScale = 1;
	}
}

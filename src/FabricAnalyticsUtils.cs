/*
 * Reports each ad shown as a custom analytics event named AdMobShow.
 */
using Fabric.Answers;

public static class FabricAnalyticsUtils {

	public static void AdMobShow(){
		Answers.LogCustom ("AdMobShow");
	}
}

// Plain stand-in for the analytics service: it records the name of each event reported to it.
using System.Collections.Generic;

namespace Fabric.Answers
{
	public static class Answers
	{
		public static List<string> events = new List<string> ();

		public static void LogCustom (string eventName) { events.Add (eventName); }
	}
}

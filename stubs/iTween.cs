// Plain stand-in for the tween library: MoveTo moves an object linearly to a position over a
// time, after a delay, in the frame loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	private Vector3 from, to;
	private float time, delay, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.to = (Vector3)args ["position"];
		tween.time = (float)args ["time"];
		tween.delay = args.ContainsKey ("delay") ? (float)args ["delay"] : 0;
	}

	void Update ()
	{
		if (elapsed <= delay)
			from = transform.position;
		elapsed += Time.deltaTime;
		if (elapsed <= delay)
			return;
		float t = Mathf.Lerp (0, 1, (elapsed - delay) / time);
		transform.position = from + (to - from) * t;
		enabled = t < 1;
	}
}

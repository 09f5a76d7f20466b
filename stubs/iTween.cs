// Stand-in for the iTween tweening library: Hash and MoveTo of an object's local x or y over a time,
// with the "linear" or "spring" ease, run by the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 from;
	private Vector3 to;
	private float duration;
	private float elapsed;
	private bool spring;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localPosition;
		tween.to = tween.from;
		if(args.Contains("x"))
		{
			tween.to.x = Convert.ToSingle(args["x"]);
		}
		if(args.Contains("y"))
		{
			tween.to.y = Convert.ToSingle(args["y"]);
		}
		tween.duration = Convert.ToSingle(args["time"]);
		tween.spring = "spring".Equals(args["easeType"]);
	}

	void Update()
	{
		if(elapsed >= duration)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / duration, 1f);
		// The spring overshoots the target and settles on it at the end.
		float p = spring ? 1f - (float)(Math.Cos(t * Math.PI * 2.5) * (1f - t) * (1f - t)) : t;
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z);
	}
}

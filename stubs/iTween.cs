// Stand-in for the iTween add-on, not its code: Hash and MoveTo with the keys the scripts pass.
// The object moves to the point over "time" seconds of game time with its easing, then
// "oncomplete" is sent to "oncompletetarget" (the moved object by default). A new MoveTo on an
// object replaces the move running on it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float startTime, duration;
	string easeType, onComplete;
	GameObject onCompleteTarget;
	bool running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		Vector3 p = target.transform.position;
		tween.from = p;
		tween.to = new Vector3(Value(args, "x", p.x), Value(args, "y", p.y), Value(args, "z", p.z));
		tween.startTime = Time.time;
		tween.duration = Value(args, "time", 1);
		tween.easeType = args["easetype"] as string;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.running = true;
	}

	static float Value(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		if (!running)
			return;
		float t = duration > 0 ? Mathf.Clamp01((Time.time - startTime) / duration) : 1;
		float eased = easeType == "easeinquart" ? t * t * t * t : t;
		transform.position = from + (to - from) * eased;
		if (t < 1)
			return;
		running = false;
		if (onComplete != null)
			onCompleteTarget.SendMessage(onComplete);
	}
}

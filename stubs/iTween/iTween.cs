// Stand-in for iTween, the tweening plug-in: only the calls the scripts make, written from them. A tween is a
// component on its object that moves or turns the transform over "time" (1 s when not given) after "delay";
// every easeType takes one plain curve. Not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, MoveBy, RotateBy, Punch }

	Kind kind;
	Vector3 start, amount;
	Quaternion startRotation;
	float time = 1, delay, elapsed;
	bool pingPong, begun;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
		return table;
	}

	/// <summary>To the given x, y and z; an axis not given stays.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args).amount = Axes(args, target.transform.position); }

	/// <summary>Jumps to the given x, y and z, and comes back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 back = target.transform.position;
		target.transform.position = Axes(args, back);
		Add(target, Kind.Move, args).amount = back;
	}

	/// <summary>By x, y and z along the object's own axes.</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, Kind.MoveBy, args).amount = Axes(args, Vector3.zero); }

	/// <summary>By x, y and z in full turns (.25 is a quarter turn) about the object's own axes.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Add(target, Kind.RotateBy, args).amount = Axes(args, Vector3.zero) * 360; }

	/// <summary>Swings by the amount (degrees) and settles back.</summary>
	public static void PunchRotation(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.Punch, Hash("time", time)).amount = amount;
	}

	static iTween Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.pingPong = "pingPong".Equals(args["loopType"]);
		return tween;
	}

	static float Number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	static Vector3 Axes(Hashtable args, Vector3 otherwise)
	{
		return new Vector3(Number(args, "x", otherwise.x), Number(args, "y", otherwise.y), Number(args, "z", otherwise.z));
	}

	void Update()
	{
		if (!begun)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			begun = true;
			start = transform.position;
			startRotation = transform.localRotation;
		}
		elapsed += Time.deltaTime;
		float t = elapsed / time;
		if (pingPong) { t %= 2; if (t > 1) t = 2 - t; }
		t = Mathf.Clamp01(t);
		float eased = 0.5f - 0.5f * (float)Math.Cos(t * Math.PI);
		switch (kind)
		{
		case Kind.Move:
			transform.position = Vector3.Lerp(start, amount, eased);
			break;
		case Kind.MoveBy:
			transform.position = start + transform.rotation * amount * eased;
			break;
		case Kind.RotateBy:
			transform.localRotation = startRotation * Quaternion.Euler(amount * eased);
			break;
		case Kind.Punch:
			transform.localRotation = startRotation * Quaternion.Euler(amount * (Mathf.Sin(t * 4 * Mathf.PI) * (1 - t)));
			break;
		}
		if (!pingPong && elapsed >= time) Destroy(this);
	}
}

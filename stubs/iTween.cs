// Replacement for iTween: MoveTo, ScaleTo and FadeTo move a value in a straight line to the
// given "x", "y", "z" or "alpha" over "time" seconds, starting after "delay".
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Tween(target, args, new[] { "x", "y", "z" }, () => target.transform.position, v => target.transform.position = v);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Tween(target, args, new[] { "x", "y", "z" }, () => target.transform.localScale, v => target.transform.localScale = v);
	}

	/// <summary>
	/// Fades the alpha of the object's renderer colour.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Material material = target.GetComponent<MeshRenderer>().material;
		Tween(target, args, new[] { "alpha" }, () => new Vector3(material.color.a, 0, 0), v => material.color.a = v.x);
	}

	static float Number(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

	static void Tween(GameObject target, Hashtable args, string[] keys, Func<Vector3> get, Action<Vector3> set)
	{
		float begin = Time.time + Number(args, "delay"), time = Number(args, "time");
		Vector3 from = Vector3.zero, to = Vector3.zero;
		bool running = false;
		Engine.tweens.Add((target, () =>
		{
			if (Time.time < begin)
				return true;
			if (!running)
			{
				running = true;
				from = to = get();
				for (int i = 0; i < keys.Length; i++)
				{
					if (args.ContainsKey(keys[i]))
						to[i] = Number(args, keys[i]);
				}
			}
			float done = time > 0 ? (Time.time - begin) / time : 1;
			set(Vector3.Lerp(from, to, done));
			return done < 1;
		}));
	}
}

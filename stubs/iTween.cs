// Stand-in for the iTween tweening library: Hash builds the argument table; ScaleTo and RotateTo
// apply their target at once; FadeTo changes nothing, as no renderer is drawn.
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { easeOutElastic, easeInOutBounce }

	public enum LoopType { loop, pingPong }

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var scale = target.transform.localScale;
		if (args.ContainsKey("x")) scale.x = (float)args["x"];
		if (args.ContainsKey("y")) scale.y = (float)args["y"];
		target.transform.localScale = scale;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		target.transform.localEulerAngles = (Vector3)args["rotation"];
	}

	public static void FadeTo(GameObject target, Hashtable args) { }
}

// Stand-in for the iTween tweening library: a small working replacement of ScaleTo and Hash that
// eases the object's localScale linearly over the frames, once or back and forth.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }
	public enum EaseType { linear }
	Vector3 from, to;
	float time = 1, elapsed;
	LoopType looptype;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Tweens to "scale", or to the current scale with "y" replaced, in "time" seconds (1 by default).</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween old;
		while ((old = target.GetComponent<iTween>()) != null) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = args.ContainsKey("scale") ? (Vector3)args["scale"] : tween.from;
		if (args.ContainsKey("y")) tween.to.y = (float)args["y"];
		if (args.ContainsKey("time")) tween.time = (float)args["time"];
		if (args.ContainsKey("looptype")) tween.looptype = (LoopType)args["looptype"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = looptype == LoopType.pingPong ? Mathf.PingPong(elapsed / time, 1) : Mathf.Clamp(elapsed / time, 0, 1);
		transform.localScale = Vector3.Lerp(from, to, t);
		if (looptype == LoopType.none && t >= 1) Destroy(this);
	}
}

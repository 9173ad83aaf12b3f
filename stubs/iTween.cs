// A small working replacement of the iTween plug-in: ScaleTo only, with the keys scale, time and
// delay. Several tweens on one object run side by side.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// After delay seconds of scaled time, the object's localScale goes in a straight line to scale
	/// over time seconds.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		new iTween { gameObject = target }.StartCoroutine(Scale(target.transform, (Vector3)args["scale"], (float)args["time"], (float)args["delay"]));
	}

	static IEnumerator Scale(Transform target, Vector3 to, float time, float delay) {
		yield return new WaitForSeconds(delay);
		var from = target.localScale;
		var start = Time.time;
		for (var done = 0f; done < 1; ) {
			yield return null;
			done = System.Math.Min(1, (Time.time - start) / time);
			target.localScale = from + (to - from) * done;
		}
	}
}

// Stand-ins for the game's Unity plug-ins, which are not here: iTween (scale tweens), NGUI (labels, grid, child
// copies) and the Android activity that Unity reaches through AndroidJavaClass. Only the members the scripts
// call. The activity's exit dialog and full-screen ad are not rebuilt: the stand-in prints that they show.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) => ScaleTo(target, (Vector3)args["scale"], (float)args["time"]);

	// Brings the scale linearly to its target over that game time.
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => Engine.Run(target, Scale(target.transform, scale, time));

	// The punch itself is not animated: the scale is left as it was, where iTween leaves it once the punch is over.
	public static void PunchScale(GameObject target, Vector3 amount, float time) { }

	static IEnumerator Scale(Transform t, Vector3 to, float time)
	{
		Vector3 from = t.localScale;
		for (float start = Time.time; Time.time < start + time;)
		{
			yield return null;
			float k = (Time.time - start) / time;
			t.localScale = k < 1 ? from + (to - from) * k : to;
		}
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Engine.Copy(prefab, parent.transform);
		go.layer = parent.layer;
		Engine.Wake();
		return go;
	}
}

public class UILabel : MonoBehaviour { public string text = ""; }

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 40;
	// Lays the children out in one column.
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight);
	}
}

public class SpringPanel : MonoBehaviour { }

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string field) where T : new() => new T();
	}

	// The activity (getName, getEmail): the signed-in player comes from the settings PLAYER_NAME and PLAYER_EMAIL.
	public class AndroidJavaObject
	{
		public void Call(string method, params object[] args) =>
			Console.WriteLine("activity: " + (method == "showDialogGame" ? "the exit dialog shows" : method == "showFullAdsNormal" ? "the full-screen ad shows" : method));

		public T Call<T>(string method, params object[] args) =>
			(T)(object)(Environment.GetEnvironmentVariable(method == "getName" ? "PLAYER_NAME" : "PLAYER_EMAIL") ?? "");
	}
}

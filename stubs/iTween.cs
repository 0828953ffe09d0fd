// Replacement for the part of the iTween library that the game uses: MoveTo along a path of
// nodes over a time, sending the oncomplete message to the moved object at the end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine }

	Vector3[] path;
	float time = 1;
	float elapsed;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
		tween.oncomplete = args["oncomplete"] as string;
		target.transform.position = tween.path[0];
	}

	// Linear ease: equal lengths of the path in equal times.
	void Update()
	{
		elapsed += Time.deltaTime;
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		float along = Mathf.Clamp01(elapsed / time) * length;
		for (int i = 1; i < path.Length; i++)
		{
			float piece = Vector3.Distance(path[i - 1], path[i]);
			if (along <= piece || i == path.Length - 1)
			{
				transform.position = Vector3.Lerp(path[i - 1], path[i], piece > 0 ? along / piece : 1);
				break;
			}
			along -= piece;
		}
		if (elapsed < time) return;
		enabled = false;
		if (oncomplete != null) SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}
}

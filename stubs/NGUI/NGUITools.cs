// Stand-in for NGUI's NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
	// Instantiates the prefab under parent with a zeroed local transform, as NGUI does.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent != null ? parent.transform : null);
		if (parent != null)
		{
			Transform t = go.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}
}

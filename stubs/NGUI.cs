// Stand-in for the NGUI interface kit: widgets keep what they would draw, and no frame loop moves
// a spring.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color;
}

public class UISprite : UIWidget
{
	public string spriteName;

	public void MakePixelPerfect() {}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIDraggablePanel : MonoBehaviour {}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength;
	public bool ignoreTimeScale;
	public bool worldSpace;

	/// <summary>
	/// Starts springing the object towards the target.
	/// </summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if(sp == null)
		{
			sp = go.AddComponent<SpringPosition>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

// Stand-in for the NGUI interface kit: labels, sprites, the scroll view and tweens. Nothing is drawn or animated;
// a tween keeps which way it last played.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public float alpha = 1;
	public Color color = new Color(1, 1, 1);
}

// Comes to rest with its first or last item in view: an item is any object under it, placed by its x.
public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative)
	{
		float first = 0, last = 0;
		Items(transform, 0, ref first, ref last);
		Vector3 p = transform.localPosition + relative;
		transform.localPosition = new Vector3(Mathf.Clamp(p.x, -last, -first), p.y, p.z);
	}

	static void Items(Transform t, float x, ref float first, ref float last)
	{
		foreach (Transform child in t.children)
		{
			float itemX = x + child.localPosition.x;
			first = System.Math.Min(first, itemX);
			last = System.Math.Max(last, itemX);
			Items(child, itemX, ref first, ref last);
		}
	}
}

public class UITweener : MonoBehaviour
{
	internal string played = "idle";

	public void ResetToBeginning() { }
	public void Play() { PlayForward(); }
	public void PlayForward() { played = "forward"; }
	public void PlayReverse() { played = "reverse"; }
}

public class TweenAlpha : UITweener { }

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }

public class TweenColor : UITweener { }

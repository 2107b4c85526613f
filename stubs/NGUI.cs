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

public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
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

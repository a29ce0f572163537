// Small replacements for the GUI kit's tweens (not that kit), written from their callers: while
// enabled, each moves its object from `from` to `to` over `duration` seconds of scaled time; while
// disabled it holds where it is.
using UnityEngine;

public abstract class Tweener : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float factor;

	protected void Update ()
	{
		factor = Mathf.Clamp01 (factor + Time.deltaTime / duration);
		Apply (Vector3.Lerp (from, to, factor));
	}

	protected abstract void Apply (Vector3 value);
}

public class TweenScale : Tweener
{
	protected override void Apply (Vector3 value) { transform.localScale = value; }
}

public class TweenRotation : Tweener
{
	protected override void Apply (Vector3 value) { transform.eulerAngles = value; }
}

public class TweenPosition : Tweener
{
	protected override void Apply (Vector3 value) { transform.position = value; }
}

// Stand-in for the NGUI toolkit: widgets keep their text, texture, colour and size; buttons keep their
// click delegates; grids lay their children out; tweens play over their duration in game time (a
// duration of 0 ends at once) and then call their onFinished delegates. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class UIRect : MonoBehaviour, IMadeOnDemand { }

public class UIWidget : UIRect
{
	public Color mColor = Color.white;
	public int mDepth, mWidth = 100, mHeight = 100;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
}

public class UIBasicSprite : UIWidget { }

public class UILabel : UIWidget
{
	public string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	/// <summary>
	/// Empty body, unlike NGUI, which fits the widget's BoxCollider to the label.
	/// </summary>
	public void ResizeCollider() { }
}

public class UITexture : UIBasicSprite
{
	public Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UISprite : UIBasicSprite
{
	public string mSpriteName = "";
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UIPanel : UIRect
{
	public float mAlpha = 1f;
	public Vector2 mClipOffset;
	public float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public abstract class UIWidgetContainer : MonoBehaviour, IMadeOnDemand { }

public class UIButtonColor : UIWidgetContainer
{
	public Color mDefaultColor = Color.white;
	public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool mIsEnabled = true;
	public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }
}

/// <summary>Lays its active children out in one column, cellHeight apart.</summary>
public class UIGrid : UIWidgetContainer
{
	public float cellHeight = 100f;
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}

public class UIScrollView : MonoBehaviour, IMadeOnDemand
{
	/// <summary>
	/// Empty body, unlike NGUI, which moves the scrolled content back to its starting place.
	/// </summary>
	public void ResetPosition() { }
}

public class UIProgressBar : UIWidgetContainer
{
	public float mValue, mAlpha = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
	public float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UISlider : UIProgressBar { }
public class UIScrollBar : UISlider { }

/// <summary>Plays nowhere: it records the clip and that it played.</summary>
public class UIPlaySound : MonoBehaviour, IMadeOnDemand
{
	public AudioClip audioClip;
	public int playCount;
	public void Play() { playCount++; }
}

public class UIEventTrigger : MonoBehaviour, IMadeOnDemand
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public UnityEngine.Object obj;
		object mValue;
		public object value { get { return mValue ?? obj; } set { mValue = value; } }
	}

	Callback callback;
	MonoBehaviour target;
	string methodName;
	Parameter[] mParameters;

	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		var m = findMethod();
		int n = m == null ? 0 : m.GetParameters().Length;
		mParameters = Enumerable.Range(0, n).Select(i => new Parameter()).ToArray();
	}

	public Parameter[] parameters { get { return mParameters ?? new Parameter[0]; } }

	MethodInfo findMethod()
	{
		return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName);
	}

	internal EventDelegate copyWith(Func<object, object> map)
	{
		var c = (EventDelegate)MemberwiseClone();
		if (target != null) c.target = (MonoBehaviour)map(target);
		if (callback != null && callback.Target is MonoBehaviour mb)
			c.callback = (Callback)Delegate.CreateDelegate(typeof(Callback), map(mb), callback.Method);
		if (mParameters != null)
			c.mParameters = mParameters.Select(p => { var q = new Parameter { obj = (UnityEngine.Object)map(p.obj) }; if (!ReferenceEquals(p.value, p.obj)) q.value = map(p.value); return q; }).ToArray();
		return c;
	}

	public void Execute()
	{
		if (callback != null) { callback(); return; }
		var m = findMethod();
		if (m == null) return;
		var args = m.GetParameters().Select((p, i) => i < parameters.Length ? convert(parameters[i].value, p.ParameterType) : null).ToArray();
		m.Invoke(target, args);
	}

	static object convert(object v, Type t)
	{
		if (v == null || t.IsInstanceOfType(v)) return v;
		if (v is GameObject go && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
		if (v is Component c && t == typeof(GameObject)) return c.gameObject;
		return Convert.ChangeType(v, t);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (var d in list.ToList()) d.Execute();
	}
}

/// <summary>Plays between its two ends over duration seconds of game time while enabled.</summary>
public abstract class UITweener : MonoBehaviour, IMadeOnDemand
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float mFactor;
	public float mDirection = 1f;

	public void SetOnFinished(EventDelegate.Callback del) { onFinished = new List<EventDelegate> { new EventDelegate(del) }; }

	public void PlayForward() { play(true); }
	public void PlayReverse() { play(false); }
	void play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0 ? 1f : 0f;
		sample();
	}

	void Update()
	{
		float step = duration > 0 ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;
		bool finished = false;
		if (style == Style.Once)
		{
			if (mFactor >= 1f || mFactor <= 0f) { mFactor = Mathf.Clamp01(mFactor); finished = true; }
		}
		else if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= 1f;
			if (mFactor < 0f) mFactor += 1f;
		}
		else if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			mDirection = -mDirection;
		}
		sample();
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	void sample() { onSample(mFactor); }
	protected abstract void onSample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void onSample(float f)
	{
		float v = Mathf.Lerp(from, to, f);
		foreach (var w in gameObject.GetComponents<UIWidget>()) w.alpha = v;
		foreach (var p in gameObject.GetComponents<UIPanel>()) p.alpha = v;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void onSample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void onSample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void onSample(float f) { var v = Vector3.Lerp(from, to, f); transform.localRotation = Quaternion.Euler(v.x, v.y, v.z); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void onSample(float f)
	{
		foreach (var w in gameObject.GetComponents<UIWidget>()) w.color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	/// <summary>A copy of prefab under parent, as NGUI does it.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		// Unlike NGUI, the copy does not take the parent's layer and keeps its own local rotation;
		// only its position and scale are reset.
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}
}

// Stand-in for the UIToolkit plug-in's UIAnimation, written from the game's calls: one running tween
// of a UI object's property. Tweens advance on game time (Time.deltaTime, so they stop while
// Time.timeScale is 0) from the frame after they start, driven by a hidden runner object that
// survives scene loads; each ends exactly on its target. A new tween of the same property of the
// same object replaces the one running (colour and alpha count as one property).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimation
{
	static readonly List<UIAnimation> running = new List<UIAnimation>();
	static UIAnimationRunner runner;

	readonly UIObject target;
	readonly string property;
	readonly float duration;
	readonly Func<float, float> ease;
	readonly Action<float> apply;
	readonly int startFrame;
	float elapsed;

	UIAnimation(UIObject target, string property, float duration, Func<float, float> ease, Action<float> apply)
	{
		this.target = target;
		this.property = property;
		this.duration = duration;
		this.ease = ease;
		this.apply = apply;
		startFrame = Time.frameCount;
	}

	// Starts a tween: apply gets the eased fraction each frame, and exactly 1 at the end.
	internal static UIAnimation Start(UIObject target, string property, float duration, Func<float, float> ease, Action<float> apply)
	{
		Cancel(target, property);
		UIAnimation animation = new UIAnimation(target, property, duration, ease, apply);
		if (duration <= 0f)
		{
			apply(1f);
			return animation;
		}
		running.Add(animation);
		EnsureRunner();
		return animation;
	}

	internal static void Cancel(UIObject target, string property)
	{
		running.RemoveAll(a => a.target == target && a.property == property);
	}

	internal static float Lerp(float from, float to, float t)
	{
		return t == 1f ? to : from + (to - from) * t;
	}

	static void EnsureRunner()
	{
		if (runner != null) return;
		GameObject go = new GameObject("UIToolkit animations");
		UnityEngine.Object.DontDestroyOnLoad(go);
		runner = go.AddComponent<UIAnimationRunner>();
	}

	internal static void StepAll(float deltaTime)
	{
		foreach (UIAnimation animation in running.ToArray())
		{
			if (!running.Contains(animation) || animation.startFrame == Time.frameCount) continue;
			if (!animation.target.Alive())
			{
				running.Remove(animation);
				continue;
			}
			animation.elapsed += deltaTime;
			if (animation.elapsed >= animation.duration - 1e-4f)
			{
				running.Remove(animation);
				animation.apply(1f);
			}
			else
			{
				float t = animation.elapsed / animation.duration;
				animation.apply(animation.ease != null ? animation.ease(t) : t);
			}
		}
	}
}

// The hidden object whose Update advances the tweens.
internal sealed class UIAnimationRunner : MonoBehaviour
{
	void Update()
	{
		UIAnimation.StepAll(Time.deltaTime);
	}
}

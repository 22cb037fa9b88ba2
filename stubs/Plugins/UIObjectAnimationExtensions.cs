// Stand-in for the UIToolkit plug-in's animation extension methods, written from the game's calls:
// tweens of alpha, colour, position, scale and rotation over duration seconds of game time, shaped
// by an easing function (see Easing). The FromTo forms set the start value at once.
using System;
using UnityEngine;

public static class UIObjectAnimationExtensions
{
	public static UIAnimation alphaTo(this UIObject sprite, float duration, float target, Func<float, float> ease)
	{
		return alphaFromTo(sprite, duration, sprite.color.a, target, ease);
	}

	public static UIAnimation alphaFromTo(this UIObject sprite, float duration, float start, float target, Func<float, float> ease)
	{
		SetAlpha(sprite, start);
		return UIAnimation.Start(sprite, "color", duration, ease, delegate(float t)
		{
			SetAlpha(sprite, UIAnimation.Lerp(start, target, t));
		});
	}

	public static UIAnimation colorTo(this UIObject sprite, float duration, Color target, Func<float, float> ease)
	{
		return colorFromTo(sprite, duration, sprite.color, target, ease);
	}

	public static UIAnimation colorFromTo(this UIObject sprite, float duration, Color start, Color target, Func<float, float> ease)
	{
		sprite.color = start;
		return UIAnimation.Start(sprite, "color", duration, ease, delegate(float t)
		{
			sprite.color = new Color(UIAnimation.Lerp(start.r, target.r, t), UIAnimation.Lerp(start.g, target.g, t),
				UIAnimation.Lerp(start.b, target.b, t), UIAnimation.Lerp(start.a, target.a, t));
		});
	}

	public static UIAnimation positionTo(this UIObject sprite, float duration, Vector3 target, Func<float, float> ease)
	{
		return positionFromTo(sprite, duration, sprite.position, target, ease);
	}

	public static UIAnimation positionFromTo(this UIObject sprite, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		sprite.position = start;
		return UIAnimation.Start(sprite, "position", duration, ease, delegate(float t)
		{
			sprite.position = LerpVector(start, target, t);
		});
	}

	public static UIAnimation scaleTo(this UIObject sprite, float duration, Vector3 target, Func<float, float> ease)
	{
		return scaleFromTo(sprite, duration, sprite.scale, target, ease);
	}

	public static UIAnimation scaleFromTo(this UIObject sprite, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		sprite.scale = start;
		return UIAnimation.Start(sprite, "scale", duration, ease, delegate(float t)
		{
			sprite.scale = LerpVector(start, target, t);
		});
	}

	public static UIAnimation eulerAnglesFromTo(this UIObject sprite, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		sprite.eulerAngles = start;
		return UIAnimation.Start(sprite, "eulerAngles", duration, ease, delegate(float t)
		{
			sprite.eulerAngles = LerpVector(start, target, t);
		});
	}

	static void SetAlpha(UIObject sprite, float alpha)
	{
		Color c = sprite.color;
		c.a = alpha;
		sprite.color = c;
	}

	static Vector3 LerpVector(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(UIAnimation.Lerp(a.x, b.x, t), UIAnimation.Lerp(a.y, b.y, t), UIAnimation.Lerp(a.z, b.z, t));
	}
}

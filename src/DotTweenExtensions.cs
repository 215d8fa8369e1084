/*
 * Tweens a button's image and its child Text to the same color with one duration, ease and delay.
 * The shorter overloads default to linear ease and zero delay. Only the image tween is returned,
 * so the text tween is not controlled through it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class DotTweenExtensions {
	public static Tween DOColorFull(this Button button, Color endValue, float duration){
		return DOColorFull (button, endValue, duration, Ease.Linear);	
	}
	public static Tween DOColorFull(this Button button, Color endValue, float duration, Ease ease){
		return DOColorFull (button, endValue, duration, ease, 0f);	
	}
	public static Tween DOColorFull(this Button button, Color endValue, float duration, Ease ease, float delay){
		button.GetComponentInChildren<Text> ().DOColor (endValue,duration).SetDelay(delay).SetEase(ease);
		return button.image.DOColor (endValue,duration).SetDelay(delay).SetEase(ease);
	}
}

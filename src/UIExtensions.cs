/*
 * SetOpacity takes no arguments and has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class UIExtensions {
	public static void SetOpacity()
	{
		
	}
}

/*
 * Shuffles a list in place: each step swaps a random index below n into slot n−1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SystemExtensions {
	
	public static void Shuffle<T>(this IList<T> list)  
	{
		int n = list.Count;
		while (n > 1) 
		{
			int k = (Random.Range(0, n) % n);
			n--;
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}

using System;
using UnityEngine;
using System.Collections.Generic;

namespace Lean
{
	// This class allows you to pool classes (objects that don't derive from Component) efficiently
	public static class LeanClassPool<T>
		where T : class
	{
		/// <summary>
		/// Instances that are waiting to be reused. The cache is empty until Despawn adds to it.
		/// </summary>
		static List<T> cache = new List<T>();

		/// This method tries to spawn a cached instance of this type.
		/// If it fails to do so then it will return null.
		public static T Spawn()
		{
			return Spawn(null, null);
		}

		public static T Spawn(Action<T> onSpawn)
		{
			return Spawn(null, onSpawn);
		}

		public static T Spawn(Predicate<T> match)
		{
			return Spawn(match, null);
		}

		public static T Spawn(Predicate<T> match, Action<T> onSpawn)
		{
			// Without a match the last cached instance is taken, so reuse is last in, first out.
			// With a match the first one matching is taken. An empty cache or no match gives -1.
			var index = match != null ? cache.FindIndex(match) : cache.Count - 1;

			if (index >= 0)
			{
				var instance = cache[index];

				cache.RemoveAt(index);

				// onSpawn runs only for reused instances, after removal from the cache.
				if (onSpawn != null) onSpawn(instance);

				return instance;
			}

			return null;
		}

		/// This method puts the specified instance into the cache, allowing you to reuse it later with Spawn().
		public static void Despawn(T instance)
		{
			Despawn(instance, null);
		}

		public static void Despawn(T instance, Action<T> onDespawn)
		{
			// A null instance is ignored and never enters the cache.
			if (instance != null)
			{
				if (onDespawn != null) onDespawn(instance);

				cache.Add(instance);
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

// This example shows you how make a simple spawner
// It also demonstrates object pooling
public class SimplePooling : MonoBehaviour
{
	// The prefab we want to spawn
	public GameObject Prefab;

	// These are the objects we've spawned
	private List<GameObject> clones = new List<GameObject>();

	// This method spawns our prefab
	public void SpawnPrefab()
	{
		// Get a random point inside a circle with a radius of 6
		var position = Random.insideUnitCircle * 6.0f;

		// Spawn or reuse a clone
		var clone = Lean.LeanPool.Spawn(Prefab, position, Quaternion.identity);

		// Add it to the end of our clones array
		clones.Add(clone);
	}

	// This method despawns just one of our clones
	public void DespawnPrefab()
	{
		// Make sure we have one to despawn
		if (clones.Count > 0)
		{
			// Get the last index inside our clones list
			var index = clones.Count - 1;

			// Get the last clone
			var clone = clones[index];

			// Remove it from the list
			clones.RemoveAt(index);

			// Despawn it
			Lean.LeanPool.Despawn(clone);
		}
	}
}

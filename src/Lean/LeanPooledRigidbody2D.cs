using UnityEngine;

namespace Lean
{
	// This component resets its Rigidbody2D's velocity when it gets despawned by a pool
	[RequireComponent(typeof(Rigidbody2D))]
	public class LeanPooledRigidbody2D : MonoBehaviour
	{
		// This will be called in response to a LeanPool
		protected virtual void OnSpawn()
		{
		}

		// This will be called in response to a LeanPool
		protected virtual void OnDespawn()
		{
			// Clears any motion left from the previous use, so a reused clone does not start with
			// old velocity or spin.
			var body = GetComponent<Rigidbody2D>();

			body.velocity        = Vector2.zero;
			body.angularVelocity = 0.0f;
		}
	}
}

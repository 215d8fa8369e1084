using UnityEngine;

namespace Lean
{
	// This component resets its Rigidbody's velocity when it gets despawned by a pool
	[RequireComponent(typeof(Rigidbody))]
	public class LeanPooledRigidbody : MonoBehaviour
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
			var body = GetComponent<Rigidbody>();

			body.velocity        = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
	}
}

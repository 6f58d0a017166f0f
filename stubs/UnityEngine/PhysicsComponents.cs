// Stand-in for Unity's Collider, BoxCollider, Rigidbody and Collision (UnityEngine), for running the game's scripts outside the engine.
// The stand-in gives colliders and rigidbodies their state, not a simulation.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}
}

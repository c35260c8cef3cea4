// Stand-in for the Unity engine (not Unity): the plainest 2D physics, bodies that move and turn,
// axis-aligned box colliders and the trigger events that the scripts rely on.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		// Degrees a second.
		public float angularVelocity;
		public float gravityScale = 1f;

		public Vector2 position => transform.position;

		// The mass is 1, so the force changes the velocity over one physics step.
		public void AddForce(Vector2 force) => velocity += force * Physics2D.step;
	}

	// An axis-aligned box of the given size around the object's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public static class Physics2D
	{
		internal const float step = 0.02f;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
			{
				body.velocity += new Vector2(0f, -9.81f * body.gravityScale * step);
				body.transform.position += (Vector3)(body.velocity * step);
				body.transform.rotation = Quaternion.Euler(0f, 0f, body.angularVelocity * step) * body.transform.rotation;
			}
			List<Collider2D> colliders = Engine.Active<Collider2D>().ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!ReferenceEquals(a.gameObject, b.gameObject) && a.Overlaps(b))
					{
						now.Add(a.id < b.id ? (a, b) : (b, a));
					}
				}
			}
			List<(Collider2D, Collider2D)> fresh = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;
			foreach ((Collider2D a, Collider2D b) in fresh)
			{
				Trigger(a, b);
				Trigger(b, a);
			}
		}

		// A pair is new again once it has separated or either side was deactivated.
		internal static void Forget() =>
			touching.RemoveWhere(pair => !Live(pair.Item1) || !Live(pair.Item2));

		static bool Live(Collider2D collider) => !collider.destroyed && collider.gameObject.activeInHierarchy;

		static void Trigger(Collider2D self, Collider2D other)
		{
			foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (Live(self) && Live(other))
				{
					behaviour.Send("OnTriggerEnter2D", other);
				}
			}
		}
	}
}

// Stand-in for UnityEngine.Rigidbody2D, ForceMode2D and RigidbodyConstraints2D (Unity engine, not available here).
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezePosition = 3,
		FreezeRotation = 4,
		FreezeAll = 7
	}

	// Values are stored only: no step integrates them. An impulse changes the velocity at once, as
	// it would at the next step; a continuous force or torque needs a step and so does nothing.
	public class Rigidbody2D : Component
	{
		Vector2 m_Velocity;
		bool sleeping;

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; sleeping = false; }
		}

		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float inertia { get; set; } = 1f;
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;
		public RigidbodyConstraints2D constraints { get; set; }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void MovePosition(Vector2 position)
		{
			this.position = position;
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse && !isKinematic && mass > 0f)
				velocity = velocity + force * (1f / mass);
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
		}

		public void AddTorque(float torque)
		{
		}

		public void Sleep()
		{
			sleeping = true;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}
	}
}

// Stand-in for Unity's engine (UnityEngine): the character controller on a floor at y = 0, rigid bodies,
// axis-aligned box colliders and ray casts, with only the members that the game's scripts call.
namespace UnityEngine
{
	//------------------------------------------------------------
	public enum ForceMode
	{
		Impulse,
	}

	//------------------------------------------------------------
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }

		//------------------------------------------------------------
		public void Move(Vector3 motion)
		{
			Vector3 position = transform.position + motion;
			// Only the floor stops motion here: colliders are passed through, unlike Unity's
			// controller, which collides with them.
			isGrounded = position.y <= 0.0f;
			if(isGrounded) position.y = 0.0f;
			transform.position = position;
		}
	}

	//------------------------------------------------------------
	// A body of mass 1: an impulse changes the velocity by itself
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		//------------------------------------------------------------
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force;
		}

		//------------------------------------------------------------
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque;
		}

		//------------------------------------------------------------
		internal void step(float deltaTime)
		{
			if(useGravity) velocity.y -= 9.81f * deltaTime;
			transform.position += velocity * deltaTime;
			// Spin never slows here, unlike Unity, whose bodies have an angular drag of 0.05 by
			// default.
			float angle = angularVelocity.magnitude * deltaTime * Mathf.Rad2Deg;
			if(angle > 0.0f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	//------------------------------------------------------------
	public class Collider : Component
	{
		public bool enabled = true;
	}

	//------------------------------------------------------------
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	//------------------------------------------------------------
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	//------------------------------------------------------------
	public static class Physics
	{
		//------------------------------------------------------------
		// The nearest enabled box of an active object along the ray, leaving out boxes that the ray starts in
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float nearest = maxDistance;
			foreach(BoxCollider box in Engine.activeComponents<BoxCollider>())
			{
				if(!box.enabled) continue;
				// Box bounds ignore the object's rotation and scale, unlike Unity, where a box
				// collider turns and scales with its transform.
				Vector3 min = box.transform.position + box.center - box.size * 0.5f;
				Vector3 max = min + box.size;
				float enter = 0.0f, exit = nearest;
				bool inside = true;
				for(int i = 0; i < 3 && enter <= exit; i++)
				{
					inside &= origin[i] >= min[i] && origin[i] <= max[i];
					if(Mathf.Abs(dir[i]) < 1e-8f)
					{
						if(origin[i] < min[i] || origin[i] > max[i]) exit = -1.0f;
						continue;
					}
					float t1 = (min[i] - origin[i]) / dir[i];
					float t2 = (max[i] - origin[i]) / dir[i];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if(inside || enter > exit) continue;
				nearest = enter;
				hitInfo.collider = box;
				hitInfo.point = origin + dir * enter;
			}
			return hitInfo.collider != null;
		}
	}

	//------------------------------------------------------------
	public class AudioSource : Component
	{
	}
}

// Stand-in for Unity's engine (UnityEngine): objects, components, the transform hierarchy and the frame loop,
// with only the members that the game's scripts, the host and the EZEffects stand-in call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	//------------------------------------------------------------
	public class Object
	{
		public string name { get; set; }
		internal bool mDestroyed;

		//------------------------------------------------------------
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.mDestroyed;
		}

		//------------------------------------------------------------
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here: any other Object fails this cast, unlike
			// Unity, which also clones a component together with its object.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = GameObject.cloneHierarchy(source, null, clones);
			clone.name = source.name + "(Clone)";
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach(KeyValuePair<Object, Object> pair in clones)
			{
				if(pair.Key is Transform) continue;
				foreach(FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(pair.Key);
					Object inside;
					if(value is Object && clones.TryGetValue((Object)value, out inside)) value = inside;
					// Public fields are copied by reference, so a list or array field ends up
					// shared between original and clone, unlike Unity, which gives the clone its
					// own copy of serialized collections.
					field.SetValue(pair.Value, value);
				}
			}
			foreach(Object copy in clones.Values)
			{
				MonoBehaviour behaviour = copy as MonoBehaviour;
				if(behaviour != null && behaviour.gameObject.activeInHierarchy) behaviour.awake();
			}
			return clone;
		}

		//------------------------------------------------------------
		public static void Destroy(Object obj)
		{
			// Only GameObjects are removed at the end of the frame; a component passed here is
			// ignored, unlike Unity, which removes just that component.
			Engine.mPendingDestroys.Add(obj);
		}
	}

	//------------------------------------------------------------
	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		//------------------------------------------------------------
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			mComponents.Add(transform);
			Engine.mObjects.Add(this);
		}

		//------------------------------------------------------------
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		//------------------------------------------------------------
		public T AddComponent<T>() where T : Component, new()
		{
			// Awake for the new behaviour waits for the next runFrame, unlike Unity, which calls
			// it inside AddComponent on an active object.
			T component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			return component;
		}

		//------------------------------------------------------------
		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in mComponents)
			{
				if(component is T) return (T)component;
			}
			return null;
		}

		//------------------------------------------------------------
		public void SendMessage(string methodName, object value)
		{
			foreach(Component component in mComponents.ToArray())
			{
				if(component is MonoBehaviour) ((MonoBehaviour)component).call(methodName, value);
			}
		}

		//------------------------------------------------------------
		internal static GameObject cloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject clone = new GameObject(source.name);
			clone.activeSelf = source.activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clones[source] = clone;
			clones[source.transform] = clone.transform;
			foreach(Component component in source.mComponents)
			{
				if(component is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType());
				copy.gameObject = clone;
				clone.mComponents.Add(copy);
				clones[component] = copy;
			}
			foreach(Transform child in source.transform) cloneHierarchy(child.gameObject, clone.transform, clones);
			return clone;
		}
	}

	//------------------------------------------------------------
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		//------------------------------------------------------------
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	//------------------------------------------------------------
	public class MonoBehaviour : Component
	{
		bool mAwake;
		internal bool mStarted;

		//------------------------------------------------------------
		internal void awake()
		{
			if(mAwake) return;
			mAwake = true;
			call("Awake");
		}

		//------------------------------------------------------------
		internal void call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// An exception thrown by a script's method escapes unwrapped and ends the frame,
			// unlike Unity, which logs it and goes on with the other scripts.
			if(method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	//------------------------------------------------------------
	public class ScriptableObject : Object
	{
	}

	//------------------------------------------------------------
	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		//------------------------------------------------------------
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if(mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if(mParent != null) mParent.mChildren.Add(this);
			}
		}

		//------------------------------------------------------------
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		//------------------------------------------------------------
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		//------------------------------------------------------------
		// Setting forward turns about the world up, as Quaternion.LookRotation does
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set
			{
				Vector3 dir = value.normalized;
				float yaw = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
				float pitch = -Mathf.Asin(dir.y) * Mathf.Rad2Deg;
				rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.right);
			}
		}

		//------------------------------------------------------------
		public Vector3 right { get { return rotation * Vector3.right; } }

		//------------------------------------------------------------
		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		//------------------------------------------------------------
		public IEnumerator GetEnumerator()
		{
			return mChildren.ToArray().GetEnumerator();
		}
	}

	//------------------------------------------------------------
	// The frame loop that Unity runs, called by the host
	public static class Engine
	{
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<Object> mPendingDestroys = new List<Object>();

		//------------------------------------------------------------
		public static void reset()
		{
			mObjects.Clear();
			mPendingDestroys.Clear();
			Input.reset();
			GUI.mKeyboardControl = -1;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}

		//------------------------------------------------------------
		public static void runFrame()
		{
			foreach(MonoBehaviour behaviour in activeComponents<MonoBehaviour>()) behaviour.awake();
			foreach(MonoBehaviour behaviour in activeComponents<MonoBehaviour>())
			{
				if(behaviour.mStarted || !behaviour.gameObject.activeInHierarchy) continue;
				behaviour.mStarted = true;
				behaviour.call("Start");
			}
			foreach(MonoBehaviour behaviour in activeComponents<MonoBehaviour>())
			{
				if(behaviour.mStarted && behaviour.gameObject.activeInHierarchy) behaviour.call("Update");
			}
			GUI.beginFrame();
			foreach(MonoBehaviour behaviour in activeComponents<MonoBehaviour>())
			{
				if(behaviour.mStarted && behaviour.gameObject.activeInHierarchy) behaviour.call("OnGUI");
			}
			// Bodies move once per frame by deltaTime, after Update and OnGUI, unlike Unity, which
			// steps physics on a fixed timestep before Update.
			foreach(Rigidbody body in activeComponents<Rigidbody>()) body.step(Time.deltaTime);
			foreach(Object obj in mPendingDestroys.ToArray()) destroy(obj as GameObject);
			mPendingDestroys.Clear();
			Input.endFrame();
		}

		//------------------------------------------------------------
		internal static List<T> activeComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach(GameObject go in mObjects.ToArray())
			{
				if(!go.activeInHierarchy) continue;
				foreach(Component component in go.mComponents)
				{
					if(component is T) list.Add((T)component);
				}
			}
			return list;
		}

		//------------------------------------------------------------
		static void destroy(GameObject go)
		{
			if(go == null || go.mDestroyed) return;
			foreach(Transform child in go.transform) destroy(child.gameObject);
			go.mDestroyed = true;
			foreach(Component component in go.mComponents) component.mDestroyed = true;
			go.transform.parent = null;
			mObjects.Remove(go);
		}
	}
}

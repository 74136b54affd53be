// Stand-in for the Unity engine's player loop: the host calls Run to advance frames of a fixed 0.02 s,
// and Reset to load an empty scene. Messages reach scripts by name, private methods too, as in Unity.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Routine> routines = new List<Routine>();
		static int frameCount;
		static GameObject mouseTarget;
		static bool mouseWasHeld;

		public static void Reset()
		{
			GameObject.all.Clear();
			routines.Clear();
			frameCount = 0;
			Time.time = 0;
			mouseTarget = null;
			mouseWasHeld = false;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Input.mousePosition = Vector3.zero;
			Input.mouseButton = false;
			Input.axes.Clear();
			PlayerPrefs.DeleteAll();
		}

		public static void Run(int frames)
		{
			for (int f = 0; f < frames; f++)
			{
				frameCount++;
				Time.time = frameCount * Time.deltaTime;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.started && Live(mb))
					{
						mb.started = true;
						Call(mb, "Start");
					}
				}
				Each("FixedUpdate");
				Physics.Step();
				Mouse();
				Each("Update");
				Resume();
				Camera.current = Camera.main;
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.GetComponent<Renderer>() != null && Live(mb))
						Call(mb, "OnWillRenderObject");
				Camera.current = null;
				GUI.drawn.Clear();
				// Called once per frame here; Unity calls OnGUI several times a frame, once per
				// GUI event.
				Each("OnGUI");
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return System.Array.FindAll(Object.FindObjectsOfType<MonoBehaviour>(), Live);
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Call(mb, message);
		}

		/// <summary>
		/// Only OnMouseDown and OnMouseDrag are sent here; Unity also sends OnMouseUp, OnMouseEnter
		/// and the other mouse messages, which never arrive.
		/// </summary>
		static void Mouse()
		{
			if (Input.mouseButton && !mouseWasHeld)
			{
				RaycastHit hit;
				Camera camera = Camera.main;
				mouseTarget = camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) ? hit.collider.gameObject : null;
				if (mouseTarget != null)
					Send(mouseTarget, "OnMouseDown", null, false);
			}
			else if (Input.mouseButton && mouseTarget != null)
				Send(mouseTarget, "OnMouseDrag", null, false);
			mouseWasHeld = Input.mouseButton;
		}

		static MethodInfo Method(System.Type type, string name)
		{
			MethodInfo m;
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		internal static bool Call(MonoBehaviour mb, string name, object value = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value, bool children)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					received |= Call((MonoBehaviour)c, name, value);
			if (children)
				foreach (Transform child in go.transform.children.ToArray())
					received |= Send(child.gameObject, name, value, true);
			return received;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name)
		{
			Routine r = new Routine { owner = owner, body = (IEnumerator)Method(owner.GetType(), name).Invoke(owner, null) };
			if (Advance(r))
				routines.Add(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		static bool Advance(Routine r)
		{
			if (!r.body.MoveNext())
				return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds resumes on the next frame here,
			// including a nested coroutine or WaitForEndOfFrame; Unity waits for what such a value
			// names.
			r.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frameCount;
			return true;
		}

		static void Resume()
		{
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frameCount && Time.time + 0.0001f >= r.wakeAt && !Advance(r))
					routines.Remove(r);
		}
	}
}

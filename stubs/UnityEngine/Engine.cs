// Stand-in for Unity's player loop, scene loading, messages and coroutines; the host drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public Object owner;
			public IEnumerator body;
			public string name;
			public AsyncOperation waiting;
			public bool done;
		}

		/// <summary>
		/// Each Step advances time by this fixed 0.02 s, so one second of input is 50 frames,
		/// whereas Unity's frame time varies with the frame rate.
		/// </summary>
		public const float deltaTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static double time;
		private static int loading;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static AsyncOperation pendingLoad;
		private static int pendingIndex;

		#region Host
		// Adds a scene in build order; build creates its objects as the scene file would hold them.
		public static void Register(string sceneName, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(sceneName, build));
		}

		// A prefab: a GameObject outside every scene, to be instantiated.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.asset = true;
			return prefab;
		}

		public static void Reset()
		{
			foreach(GameObject go in objects.ToList())
			{
				if(!go.destroyed && go.transform.parent == null)
				{
					Destroy(go);
				}
			}
			objects.Clear();
			routines.Clear();
			scenes.Clear();
			pendingLoad = null;
			time = 0;
			PlayerPrefs.DeleteAll();
			Input.Reset();
			GUI.shown.Clear();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			Prime31.Chartboost.cached.Clear();
			Prime31.IAP.products.Clear();
		}

		public static void Step()
		{
			time += deltaTime;
			// A LoadSceneAsync request is finished whole at the start of the next Step, with
			// isDone set only then; in Unity an async load can take several frames.
			if(pendingLoad != null)
			{
				AsyncOperation operation = pendingLoad;
				pendingLoad = null;
				Load(pendingIndex);
				operation.isDone = true;
			}
			foreach(MonoBehaviour behaviour in Behaviours())
			{
				if(Live(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			}
			Broadcast("Update");
			foreach(Routine routine in routines.ToList())
			{
				if(routine.owner == null)
				{
					routine.done = true;
				}
				if(!routine.done)
				{
					Advance(routine);
				}
			}
			routines.RemoveAll(routine => routine.done);
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			Input.EndFrame();
		}
		#endregion

		#region Scenes
		// The live, active objects of the loaded scenes, oldest first.
		public static IEnumerable<GameObject> Scene()
		{
			return objects.Where(go => !go.destroyed && !go.transform.root.gameObject.asset && go.activeInHierarchy).ToList();
		}

		internal static int IndexOf(string sceneName)
		{
			return scenes.FindIndex(scene => scene.Key == sceneName);
		}

		internal static void Load(int index)
		{
			foreach(GameObject go in objects.ToList())
			{
				if(!go.destroyed && go.transform.parent == null && !go.asset && !go.persistent)
				{
					Destroy(go);
				}
			}
			loading++;
			scenes[index].Value();
			loading--;
			foreach(GameObject go in objects.ToList())
			{
				Wake(go);
			}
			foreach(GameObject go in Scene())
			{
				go.SendMessage("OnLevelWasLoaded", index);
			}
		}

		internal static AsyncOperation LoadLater(int index)
		{
			pendingLoad = new AsyncOperation();
			pendingIndex = index;
			return pendingLoad;
		}
		#endregion

		#region Objects
		// Awake for each behaviour of an active object in a scene, once, after the object is built.
		internal static void Wake(GameObject go)
		{
			if(loading > 0 || go.destroyed || go.transform.root.gameObject.asset || !go.activeInHierarchy)
			{
				return;
			}
			foreach(MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				if(!behaviour.awoken && behaviour.Alive)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake", null);
				}
			}
			foreach(Transform child in go.transform.children.ToList())
			{
				Wake(child.gameObject);
			}
		}

		// Copies the whole hierarchy; references inside the copy point into the copy.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			foreach(Component component in map.Values.OfType<Component>())
			{
				Remap(component, map);
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Wake(clone);
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component component in source.components.Where(c => !(c is Transform)))
			{
				Component twin = (Component)component.Copy();
				twin.gameObject = copy;
				if(twin is MonoBehaviour behaviour)
				{
					behaviour.awoken = behaviour.started = false;
				}
				twin.OnCloned();
				copy.components.Add(twin);
				map[component] = twin;
			}
			foreach(Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for(Type type = component.GetType(); type != null; type = type.BaseType)
			{
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if(value is Object reference && map.TryGetValue(reference, out Object twin))
					{
						field.SetValue(component, twin);
					}
					else if(value is Object[] references && references.Any(r => !ReferenceEquals(r, null) && map.ContainsKey(r)))
					{
						Object[] copy = (Object[])references.Clone();
						for(int i = 0; i < copy.Length; i++)
						{
							if(!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out twin))
							{
								copy[i] = twin;
							}
						}
						field.SetValue(component, copy);
					}
				}
			}
		}

		/// <summary>
		/// Destruction takes effect at once: children go first, OnDestroy runs only for awoken
		/// behaviours, and the object leaves objects immediately, whereas Unity delays destruction
		/// to the end of the frame.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if(obj == null)
			{
				return;
			}
			if(obj is GameObject go)
			{
				foreach(Transform child in go.transform.children.ToList())
				{
					Destroy(child.gameObject);
				}
				foreach(Component component in go.components)
				{
					Finish(component);
				}
				go.destroyed = true;
				if(!ReferenceEquals(go.transform.parent, null))
				{
					go.transform.parent.children.Remove(go.transform);
				}
				objects.Remove(go);
			}
			else
			{
				Component component = (Component)obj;
				component.gameObject.components.Remove(component);
				Finish(component);
			}
		}

		private static void Finish(Component component)
		{
			if(component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.destroyed)
			{
				Call(behaviour, "OnDestroy", null);
			}
			component.destroyed = true;
		}
		#endregion

		#region Messages and coroutines
		private static List<MonoBehaviour> Behaviours()
		{
			return Scene().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		private static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.Alive && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static void Broadcast(string methodName)
		{
			foreach(MonoBehaviour behaviour in Behaviours())
			{
				if(Live(behaviour) && behaviour.started)
				{
					Call(behaviour, methodName, null);
				}
			}
		}

		// Calls a message on one behaviour, private methods too, as Unity does; a missing method is skipped.
		internal static void Call(MonoBehaviour behaviour, string methodName, object value)
		{
			Type type = behaviour.GetType();
			if(!methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for(Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
				}
				methods[(type, methodName)] = method;
			}
			if(method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 1 ? new object[] {value} : null);
			}
			catch(TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void StartCoroutine(Object owner, IEnumerator body, string name, bool now)
		{
			Routine routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			if(now)
			{
				Advance(routine);
			}
		}

		internal static void Cancel(Object owner, string name)
		{
			foreach(Routine routine in routines.Where(r => ReferenceEquals(r.owner, owner) && r.name == name))
			{
				routine.done = true;
			}
		}

		private static void Advance(Routine routine)
		{
			if(routine.waiting != null && !routine.waiting.isDone)
			{
				return;
			}
			routine.done = !routine.body.MoveNext();
			// Only a yielded AsyncOperation makes the routine wait; any other value resumes it on
			// the next Step, whereas Unity also waits out other yield instructions such as
			// WaitForSeconds.
			routine.waiting = routine.done ? null : routine.body.Current as AsyncOperation;
		}

		// Runs action after delay seconds, then every rate seconds when rate is above 0.
		internal static IEnumerator After(float delay, float rate, Action action)
		{
			double at = time + delay;
			while(true)
			{
				while(time + 1e-4 < at)
				{
					yield return null;
				}
				action();
				if(rate <= 0f)
				{
					yield break;
				}
				at += rate;
			}
		}
		#endregion
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Debug.Log("open url: " + url);
		}

		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			// Loading happens immediately inside the call, while Unity finishes LoadScene in the
			// next frame; an unregistered name gives index -1, and the list indexer throws where
			// Unity only logs an error.
			Engine.Load(Engine.IndexOf(sceneName));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return Engine.LoadLater(Engine.IndexOf(sceneName));
		}
	}
}

// Stand-in for the eeGames widget library: a stack of UI screens, each instantiated from its prefab under the persistent canvas.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace eeGames.Widget
{
	public enum WidgetName
	{
		BasketballDefaultMenu,
		BasketballMainMenu,
		BasketballModeSelection,
		BasketballPlayerSelection,
		BasketballLoadingPanel,
		BasketballInGame
	}

	public class Widget : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}
	}

	public class WidgetManager : MonoBehaviour
	{
		public static WidgetManager Instance { get; private set; }

		// The prefabs, each named after its WidgetName.
		public GameObject[] widgets;

		private readonly List<GameObject> stack = new List<GameObject>();

		void Awake()
		{
			if(Instance == null)
			{
				Instance = this;
			}
		}

		public void Push(WidgetName widgetName, params bool[] options)
		{
			GameObject widget = Instantiate(widgets.First(prefab => prefab.name == widgetName.ToString()));
			widget.transform.parent = transform;
			stack.Add(widget);
		}

		public void Pop()
		{
			Destroy(stack[stack.Count - 1]);
			stack.RemoveAt(stack.Count - 1);
		}

		public void UnWindStack()
		{
			foreach(GameObject widget in stack)
			{
				Destroy(widget);
			}
			stack.Clear();
		}
	}
}

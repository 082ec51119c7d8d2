// Stand-in for TouchScript's gestures: a flick recognised from the mouse input that the host sets.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
		public enum GestureState
		{
			Possible,
			Ended,
			Failed
		}

		public GestureState State { get; protected set; }
	}

	// A press and release within half a second, at least 20 pixels apart.
	public class FlickGesture : Gesture
	{
		private const float maxTime = 0.5f;
		private const float minDistance = 20f;

		private Vector3 startPosition;
		private float startTime;

		public event EventHandler<EventArgs> Flicked;

		public Vector2 ScreenFlickVector { get; private set; }

		void Update()
		{
			if(Input.GetMouseButtonDown(0))
			{
				startPosition = Input.mousePosition;
				startTime = Time.time;
				State = GestureState.Possible;
			}
			if(Input.GetMouseButtonUp(0))
			{
				Vector3 drag = Input.mousePosition - startPosition;
				if(Time.time - startTime > maxTime || drag.magnitude < minDistance)
				{
					State = GestureState.Failed;
					return;
				}
				ScreenFlickVector = new Vector2(drag.x, drag.y);
				State = GestureState.Ended;
				if(Flicked != null)
				{
					Flicked(this, EventArgs.Empty);
				}
			}
		}
	}
}

// Stand-in for the FingerGestures plug-in: taps are detected from Input's touches each frame
// (a touch that ends within 20 pixels of where it began); TBDragOrbit is only switched on and off.
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down
	}

	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);

	public static event FingerTapEventHandler OnFingerTap;

	const float tapDistance = 20f;
	static readonly Dictionary<int, Vector2> starts = new Dictionary<int, Vector2>();

	static FingerGestures()
	{
		Engine.frameStarted += DetectTaps;
	}

	static void DetectTaps()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began)
			{
				starts[touch.fingerId] = touch.position;
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				Vector2 start;
				bool began = starts.TryGetValue(touch.fingerId, out start);
				starts.Remove(touch.fingerId);
				if (began && touch.phase == TouchPhase.Ended && (touch.position - start).magnitude <= tapDistance)
				{
					Debug.Log("FingerGestures: tap by finger " + touch.fingerId + " at " + touch.position);
					if (OnFingerTap != null)
					{
						OnFingerTap(touch.fingerId, touch.position, 1);
					}
				}
			}
		}
	}
}

public class TBDragOrbit : MonoBehaviour
{
}

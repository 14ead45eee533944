// Stand-in for EasyTouch: static gesture events that the host raises for tap and swipe commands.
using UnityEngine;

public class EasyTouch
{
	public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }

	public delegate void SimpleTapHandler(Gesture gesture);
	public delegate void LongTapStartHandler(Gesture gesture);
	public delegate void LongTapEndHandler(Gesture gesture);
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);

	public static event SimpleTapHandler On_SimpleTap;
	public static event LongTapStartHandler On_LongTapStart;
	public static event LongTapEndHandler On_LongTapEnd;
	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;
	public static event TouchUpHandler On_TouchUp;

	/// <summary>
	/// These events fire only when the host calls the Raise methods; the stub reads no touch input,
	/// unlike EasyTouch, which raises them from its own gesture detection.
	/// </summary>
	internal static void RaiseSimpleTap(Gesture g) { if (On_SimpleTap != null) On_SimpleTap(g); }
	internal static void RaiseLongTapStart(Gesture g) { if (On_LongTapStart != null) On_LongTapStart(g); }
	internal static void RaiseLongTapEnd(Gesture g) { if (On_LongTapEnd != null) On_LongTapEnd(g); }
	internal static void RaiseSwipeStart(Gesture g) { if (On_SwipeStart != null) On_SwipeStart(g); }
	internal static void RaiseSwipe(Gesture g) { if (On_Swipe != null) On_Swipe(g); }
	internal static void RaiseSwipeEnd(Gesture g) { if (On_SwipeEnd != null) On_SwipeEnd(g); }
	internal static void RaiseTouchUp(Gesture g) { if (On_TouchUp != null) On_TouchUp(g); }
}

public class Gesture
{
	public int touchCount = 1;
	public Vector2 position;
	public Vector2 startPosition;
	public EasyTouch.SwipeDirection swipe;
}

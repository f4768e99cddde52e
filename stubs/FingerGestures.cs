// Stand-in for the FingerGestures add-on: the finger events the scripts listen to. The device's
// part, raising them, is the host's (Raise* below).
using UnityEngine;

public class FingerGestures
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerMoveEventHandler OnFingerMoveBegin;
    public static event FingerMoveEventHandler OnFingerMove;
    public static event FingerMoveEventHandler OnFingerMoveEnd;

    public static readonly FingerGestures Instance = new FingerGestures();

    public int MaxFingers { get { return 5; } }

    public static void RaiseFingerDown(int finger, Vector2 position) { if (OnFingerDown != null) OnFingerDown(finger, position); }
    public static void RaiseFingerUp(int finger, Vector2 position, float held) { if (OnFingerUp != null) OnFingerUp(finger, position, held); }
    public static void RaiseFingerMoveBegin(int finger, Vector2 position) { if (OnFingerMoveBegin != null) OnFingerMoveBegin(finger, position); }
    public static void RaiseFingerMove(int finger, Vector2 position) { if (OnFingerMove != null) OnFingerMove(finger, position); }
    public static void RaiseFingerMoveEnd(int finger, Vector2 position) { if (OnFingerMoveEnd != null) OnFingerMoveEnd(finger, position); }
}

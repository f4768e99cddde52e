/*
 * Turns FingerGestures events into slide directions while the component is enabled. A finger going
 * down records where it started. Move events are ignored until the offset from that point passes a
 * threshold; then the larger axis picks the direction. The direction is stored until TakeSlide
 * reads and clears it, and later moves are ignored until the next down or up event.
 */
using UnityEngine;

/// <summary>
/// 手势输入：一次按下最多产生一个滑动方向，角色控制从这里取走
/// </summary>
public class TestFingerEvent : MonoBehaviour
{
    public enum SlideDirection { None, Left, Right, Up, Down };

    // 灵敏度为1时需要滑动的像素距离，灵敏度越高需要的距离越短
    public float SlideDistance = 80f;

    Vector2 BeginPos = Vector2.zero;
    bool IsSlided = false;
    SlideDirection m_Slide = SlideDirection.None;

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // 滑动距离从手指按下的位置算起
        BeginPos = fingerPos;
        IsSlided = false;
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        IsSlided = false;
    }

    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        if (IsSlided)
            return;
        Vector2 move = fingerPos - BeginPos;
        // With SlideDistance 80 and a sensitivity of 2, a 40-pixel move is enough, and a move of
        // (30, 50) then counts as Up; equal axes fall to the vertical branch.
        if (move.magnitude < SlideDistance / GlobalVariables.SensitivityValue)
            return;
        // 水平和垂直方向取移动较大的一个
        if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
            m_Slide = move.x < 0 ? SlideDirection.Left : SlideDirection.Right;
        else
            m_Slide = move.y < 0 ? SlideDirection.Down : SlideDirection.Up;
        // 抬起手指之前不再产生新的滑动
        IsSlided = true;
    }

    /// <summary>
    /// 取走最近一次滑动的方向，没有滑动时为None
    /// </summary>
    public SlideDirection TakeSlide()
    {
        // Reading clears the stored direction, so each slide is returned by one call only and
        // later calls give None until the next slide.
        SlideDirection slide = m_Slide;
        m_Slide = SlideDirection.None;
        return slide;
    }

    void OnEnable()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
    }
}

/*
 * Eases the camera each frame, after all Updates have run, toward a point behind and above the
 * target, keeping its current height while a jump is flagged, and aims it at the target.
 */
using UnityEngine;

/// <summary>
/// 摄像机平滑跟随主角：停在主角身后上方，朝向主角
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;//跟随的目标
    public float distance = 6.0f;//在目标身后的距离
    public float height = 3.0f;//在目标上方的高度
    public float damping = 5.0f;//平滑系数
    [HideInInspector]
    public bool isJump = false;//主角跳跃时摄像机保持高度

    void LateUpdate()
    {
        if (!target)
            return;
        Vector3 wantedPosition = target.position - target.forward * distance + Vector3.up * height;
        if (isJump)
        {
            wantedPosition.y = transform.position.y;
        }
        // Damping 5 at 60 fps closes 5/60, about 8%, of the gap each frame, and Lerp clamps any
        // factor above 1, so a long frame snaps the camera into place.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);
    }
}

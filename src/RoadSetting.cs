using UnityEngine;

/// <summary>
/// Road setting.
/// 道路设置
/// </summary>
public class RoadSetting : MonoBehaviour
{
    /// <summary>
    /// Side of this piece where the next piece joins.
    /// </summary>
    public RoadDirection thisRoadDirection;//方向
    public bool IsUsing = false;//使用中かどうか
    /// <summary>
    /// Side length of the square piece; used as the join distance.
    /// </summary>
    public int RoadSize = 88;//サイズ(正方形)
}

/// <summary>
/// 道路的方向：下一段道路接在前方、左侧还是右侧
/// </summary>
public enum RoadDirection
{
    Forward,
    Left,
    Right
}

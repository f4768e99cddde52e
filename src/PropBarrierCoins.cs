/*
 * Maps barrier and prop enum values to prefabs assigned in the inspector. For a value with no
 * case, or for an unassigned field, the lookup returns null, so callers must check the result
 * before instantiating.
 */
using UnityEngine;

public class PropBarrierCoins : MonoBehaviour {
    public GameObject Prefab_Coins10;
    public GameObject Prefab_JumpCoins10;
    public GameObject Prefab_Protect;
    public GameObject Prefab_Rockect;
    public GameObject Prefab_Time;
    public GameObject Prefab_Magnet;
    public GameObject Prefab_Barrier;
    public GameObject Prefab_Dog;
    public GameObject Prefab_Candy;
    public GameObject Prefab_Cars;
    public GameObject Prefab_Fish;
    public GameObject Prefab_Polices;
    public GameObject Prefab_Wupo;
    public GameObject Prefab_LeftBarrier;
    public GameObject Prefab_RightBarrier;

    /// <summary>
    /// Nine barrier values are mapped. Barrier_Granny returns Prefab_Wupo, Barrier_Sort returns
    /// Prefab_Barrier, and Barrier_Police returns Prefab_Polices.
    /// </summary>
    public GameObject GetBarrierItem(BarrierNames barrierNames)
    {
        GameObject ret = null;
        switch (barrierNames)
        {
            case BarrierNames.Barrier_Candy:
                ret = Prefab_Candy;
                break;
            case BarrierNames.Barrier_Cars:
                ret = Prefab_Cars;
                break;
            case BarrierNames.Barrier_Dog:
                ret = Prefab_Dog;
                break;
            case BarrierNames.Barrier_Fish:
                ret = Prefab_Fish;
                break;
            case BarrierNames.Barrier_Granny:
                ret = Prefab_Wupo;
                break;
            case BarrierNames.Barrier_Left:
                ret = Prefab_LeftBarrier;
                break;
            case BarrierNames.Barrier_Police:
                ret = Prefab_Polices;
                break;
            case BarrierNames.Barrier_Right:
                ret = Prefab_RightBarrier;
                break;
            case BarrierNames.Barrier_Sort:
                ret = Prefab_Barrier;
                break;
            // Any other BarrierNames value falls through here and returns null.
            default:
                break;
        }
        return ret;
    }

    /// <summary>
    /// The four PropType cases return the Protect, Rockect, Time and Magnet prefabs, in the order
    /// they are listed; anything else yields null.
    /// </summary>
    public GameObject GetPropItem(PropType propType)
    {
        GameObject ret = null;
        switch (propType)
        {
            case PropType.保护罩:
                ret = Prefab_Protect;
                break;
            case PropType.火箭:
                ret = Prefab_Rockect;
                break;
            case PropType.沙漏:
                ret = Prefab_Time;
                break;
            case PropType.吸铁石:
                ret = Prefab_Magnet;
                break;
            default:
                break;
        }
        return ret;
    }
}

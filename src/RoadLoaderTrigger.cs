/*
 * Requests the next road piece each time a collider enters this trigger, choosing the piece's prop
 * type from a shared counter that cycles through 1 to 25.
 */
using UnityEngine;

/// <summary>
/// Road loader trigger.
/// 道路生成触发器
/// </summary>
public class RoadLoaderTrigger : MonoBehaviour 
{
    /// <summary>
    /// Found by object name in Start, so a scene object called RoadManager must exist before any
    /// loader trigger fires.
    /// </summary>
    private  RoadManager m_RoadManager;//道路生成器变量

    //开始
    void Start()
    {
        m_RoadManager = GameObject.Find("RoadManager").GetComponent<RoadManager>();//插入ロードマネージャー变量
    }

    //进入
    void OnTriggerEnter(Collider other)
    {
        // The counter lives on the GameManager, so every loader trigger advances the same
        // sequence.
        m_RoadManager.m_GameManager.BarrierCount++;//カウントを増やす

        // Wraps 26 back to 1, so the 25-step schedule repeats; the 26th trigger entry behaves like
        // the first.
        if (m_RoadManager.m_GameManager.BarrierCount> 25)//如果超过25则回到1
        {
            m_RoadManager.m_GameManager.BarrierCount = 1;
        }

        // Each count maps to a type passed to SetNextRoad; a count outside 1 to 25 matches no case
        // and places no road.
        switch (m_RoadManager.m_GameManager.BarrierCount)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                m_RoadManager.SetNextRoad(0);
                break;
            case 6:
                m_RoadManager.SetNextRoad(-1);
                break;

            case 7:
            case 8:
            case 9:
            case 10:
                m_RoadManager.SetNextRoad(1);
                break;
            case 11:
                m_RoadManager.SetNextRoad(-1);
                break;

            case 12:
            case 13:
            case 14:
            case 15:
                m_RoadManager.SetNextRoad(2);
                break;
            case 16:
                m_RoadManager.SetNextRoad(-1);
                break;
            case 17:

            case 18:
                m_RoadManager.SetNextRoad(3);
                break;
            case 19:
            case 20:
                m_RoadManager.SetNextRoad(4);
                break;
            case 21:
                m_RoadManager.SetNextRoad(3);
                break;
            case 22:
                m_RoadManager.SetNextRoad(4);
                break;
            case 23:
                m_RoadManager.SetNextRoad(-1);
                break;
            case 24:
                m_RoadManager.SetNextRoad(5);
                break;
            case 25:
                m_RoadManager.SetNextRoad(0);
                break;
        }
    }
}

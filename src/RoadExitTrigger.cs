using UnityEngine;
using System.Collections;

/// <summary>
/// Road exit trigger.
/// </summary>
public class RoadExitTrigger : MonoBehaviour
{
	private RoadManager m_RoadManager;//ロードマネージャー変数を追加
	
	/// <summary>
	/// 初始化
	/// </summary>
	void Start () {
		
		// An active object named RoadManager must exist at Start, or later trigger entries fail.
		m_RoadManager = GameObject.Find("RoadManager").GetComponent<RoadManager>();//ロードマネージャー変数を追加
	
	}
	
	/// <summary>
	/// 进入
	/// </summary>
	void OnTriggerEnter (Collider other) {
		
		m_RoadManager.m_GameManager.PlayerVarManager.Lap++;//圈数加一
		m_RoadManager.m_GameManager.GUIManager.LapText.text = m_RoadManager.m_GameManager.PlayerVarManager.Lap.ToString();//更新圈数的显示
		m_RoadManager.m_GameManager.GUIManager.LapObject.SetActiveRecursively(true);//显示圈数的标签
		// Each entry starts its own one-second timer that hides the label.
		StartCoroutine(LapLabel());//协程处理GUI的显示和隐藏
		m_RoadManager.m_GameManager.GameAudioManager.PlayVectorySound();//播放音效
	}
	
	/// <summary>
	/// 处理协程
	/// </summary>
	public IEnumerator LapLabel()
	{
		yield return new WaitForSeconds(1.0f);
        	m_RoadManager.m_GameManager.GUIManager.LapObject.SetActiveRecursively(false);
		
	}
}

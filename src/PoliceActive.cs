/*
 * Each frame, while the GameManager on the main camera reports a player that is alive, this plays
 * the object's animation once the player comes within Distance units. The isPlaying check stops it
 * from restarting mid-play.
 */
using UnityEngine;

public class PoliceActive : MonoBehaviour {
    private GameManager m_GameManager;
    public float Distance = 15f;
    private Vector3 m_TargetPos;
	// Use this for initialization
	void Start () {
        m_GameManager = Camera.main.GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (m_GameManager.Player != null && m_GameManager.Player.GetComponent<CharacterControl>().IsAlive())
        {
            m_TargetPos = m_GameManager.Player.transform.position - transform.position;
            if (m_TargetPos.magnitude < this.Distance && !gameObject.animation.isPlaying)
            {
                gameObject.animation.Play();
            }
        }
	}
}

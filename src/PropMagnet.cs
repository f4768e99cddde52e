/*
 * When an object carrying CharacterControl touches this trigger, it calls EatMagnet and destroys
 * this pickup; other colliders are ignored.
 */
using UnityEngine;

public class PropMagnet : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterControl control = other.gameObject.GetComponent<CharacterControl>();
		if (control != null)
		{
			control.EatMagnet();
			GameObject.Destroy(this.gameObject);
		}
	}
}

/*
 * When an object carrying CharacterControl touches this trigger, it calls EatProtection and
 * destroys this pickup.
 */
using UnityEngine;

public class PropProtect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterControl control = other.gameObject.GetComponent<CharacterControl>();
		if(control != null)
		{
			control.EatProtection();
			GameObject.Destroy(this.gameObject);
		}
	}
}

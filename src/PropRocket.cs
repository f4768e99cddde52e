/*
 * When an object carrying CharacterControl touches this trigger, it calls EatRocket and destroys
 * this pickup.
 */
using UnityEngine;

public class PropRocket : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterControl control = other.gameObject.GetComponent<CharacterControl>();
		if(control != null)
		{
			control.EatRocket();
			GameObject.Destroy(this.gameObject);
		}
	}
}

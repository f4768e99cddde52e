/*
 * When an object carrying CharacterControl touches this trigger, it calls EatTimeFunnel and
 * destroys this pickup.
 */
using UnityEngine;

public class PropTime : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterControl control = other.gameObject.GetComponent<CharacterControl>();
		if(control != null)
		{
			control.EatTimeFunnel();
			GameObject.Destroy(this.gameObject);
		}
	}
}

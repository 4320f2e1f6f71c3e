/*
 * Sets the rigidbody's centre of mass from com at start, and plays GameController's crash sound
 * when a Box-tagged collider touches an untagged one.
 */
using UnityEngine;

public class CenterOfmass : MonoBehaviour {
	public Transform com;	// Reference to the COM
	
	void Start () {
		rigidbody.centerOfMass = com.transform.localPosition;
		
	}
	
	void Update () {
		
	}
	void OnCollisionEnter(Collision collision)
	{
		ContactPoint[] contact = collision.contacts;
		if (contact[0].thisCollider.tag == "Box" && contact[0].otherCollider.tag == "Untagged") {
			GameObject.Find("Main Camera").GetComponent<GameController>().CrashSoundPlay();
		}
	}
	
}

/*
 * Each frame turns this object to face target, copying its own height into the look point so that
 * it only turns about the vertical axis.
 */
using UnityEngine;

public class ArrowLook : MonoBehaviour {
	Vector3 parkingPosition;
	public Transform target;
	Vector3 pos;
	void Start () {
	
	}
	void Update () {
		pos = target.position;
		pos.y = transform.position.y;
		transform.LookAt (pos);
	}
}

/*
 * Measures how long this vehicle stays inside a trigger, and finishes parking once a radial image
 * has filled. Without parkingStand, the body is frozen and the main camera is told the level is
 * won. With parkingStand, the vehicle snaps to ExcavatorPosition, the ground and arrow are hidden,
 * and the dumper is released with its Parking or MixtureParking script turned on, chosen by
 * unloading.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorParking : MonoBehaviour {
	public bool IsGameOver;
	public Image parkingimage;
	RaycastHit hit;
	bool onParking;
	public bool parked;
	public bool parkingStand;
	public GameObject parkingGround;
	public GameObject ExcavatorPosition;
	public GameObject arrow;
	public GameObject dumper;
	public bool unloading;
	void Start () {
		onParking = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameController.IsGameOver && !GameController.IsGamePaused) {
			if (!parked && !parkingStand) {
				if (onParking) {
					parkingimage.fillAmount = Mathf.Clamp (parkingimage.fillAmount, 0, 1);
					
					// The fill grows by 0.01 per frame, so a full stay takes about 100 frames;
					// leaving the trigger resets it to 0 on the next frame.
					parkingimage.fillAmount = parkingimage.fillAmount + 0.01F;
					parkingimage.gameObject.SetActive (true);
					if (Mathf.Approximately (parkingimage.fillAmount, 1)) {
						parked = true;
						rigidbody.isKinematic = true;
						parkingimage.gameObject.SetActive (false);
						GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 1);
					}
				}	else {
					parkingimage.fillAmount = 0;
				}
			}
		}
		if (!GameController.IsGameOver && !GameController.IsGamePaused) {
			if (!parked && parkingStand) {
				if (onParking) {
					parkingimage.fillAmount = Mathf.Clamp (parkingimage.fillAmount, 0, 1);
					
					parkingimage.fillAmount = parkingimage.fillAmount + 0.01F;
					parkingimage.gameObject.SetActive (true);
					if (Mathf.Approximately (parkingimage.fillAmount, 1)) {
						parked = true;
						parkingimage.gameObject.SetActive (false);
						arrow.SetActive(false);
						transform.position = ExcavatorPosition.transform.position;
						transform.rotation = ExcavatorPosition.transform.rotation;
						parkingGround.SetActive (false);
						if(!unloading)
						{
						dumper.GetComponent<Parking> ().enabled = true;
						}
						else
						{
							dumper.GetComponent<MixtureParking>().enabled = true;
						}
						dumper.GetComponent<Rigidbody> ().isKinematic = false;
					}
				}	else {
					parkingimage.fillAmount = 0;
				}
			}
		}
	}
	/// <summary>
	/// Any collider staying in the trigger sets the flag, and any collider leaving clears it; which
	/// collider it is makes no difference.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		onParking=true;
	}
	void OnTriggerExit(Collider other)
	{
		onParking=false;
	}
}

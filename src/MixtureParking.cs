/*
 * Detects when a mixer truck has settled on ground tagged "parking" and then plays its unloading
 * sequence. While the truck is unparked and play is running, a downward ray drives a UI fill
 * image. When the image is full, the truck is frozen and parked is set. After that, each frame
 * tilts mixtureUnit and spins the drum. Once the tilt passes -23 degrees, the truck snaps to
 * finalPosition, concrete starts falling, and missionCompleted reports game-over code 1 to the
 * main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class MixtureParking : MonoBehaviour {

	public bool IsGameOver;
	public Image parkingimage;
	RaycastHit hit;
	bool onParking;
	public bool parked;
	public bool Gameover;
	float rotaionValue;
	public GameObject mixtureUnit,concreteFall,rotatingDrum,innerCam;
	bool missionComplete;
	public GameObject finalPosition;
	// Use this for initialization
	void Start () 
	{
		onParking = false;
		missionComplete = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Steps 0.25 degrees per frame rather than per second: from 0 it takes 93 frames to reach
		// -23.25 and leave this branch.
		if(rotaionValue>=-23 && parked)
		{
			// Switches back to the main camera once, on the first unloading frame.
			if(innerCam.activeSelf)
			{
				GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
				innerCam.SetActive(false);
			}
			rotaionValue-=0.25f;
			mixtureUnit.transform.localEulerAngles = new Vector3(rotaionValue,0,0);
			rotatingDrum.transform.Rotate(0,0,1.5f);
		}
		else if(parked)
		{
			this.transform.position = finalPosition.transform.position;
			this.transform.rotation = finalPosition.transform.rotation;
			rotatingDrum.transform.Rotate(0,0,1.5f);
			concreteFall.SetActive(true);
			// Rescheduled on every frame in this branch; the missionComplete flag lets only the
			// first call send the message.
			Invoke("missionCompleted",4);

		}
		if (!GameController.IsGameOver && !GameController.IsGamePaused && !parked)
		{
			// A raycast that hits nothing within 15 units leaves onParking at its previous value.
			if(Physics.Raycast(this.transform.position,-Vector3.up,out hit,15) )
			{
				if(hit.collider.gameObject.tag=="parking")
				{
					onParking = true;
				}
				else
				{
					onParking = false;
				}
			}
			
			if(onParking)
			{
				parkingimage.fillAmount = Mathf.Clamp(parkingimage.fillAmount,0,1);
				// From 0, about 100 frames on the parking spot fill the image; leaving the spot
				// resets it to 0.
				parkingimage.fillAmount += 0.01f;
				parkingimage.gameObject.SetActive(true);
				if(Mathf.Approximately(parkingimage.fillAmount,1))
				{
					parked = true;
					// Kinematic stops physics from moving the truck during unloading.
					rigidbody.isKinematic = true;
					parkingimage.gameObject.SetActive(false);
				}
			}
			else
			{
				parkingimage.fillAmount = 0;
			}

		}
	}
	void missionCompleted()
	{
		if(!missionComplete)
		{
			missionComplete = true;
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",1);
			
		}
	}
}

/*
 * Fills a UI image while the vehicle stays over ground tagged "parking", using a 25-unit downward
 * ray. Once the image is full, it freezes the rigidbody and sets parked, which stops all further
 * checks. It then reports the Gameover flag and its own type once to the GameManager on the main
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking : MonoBehaviour {

	public bool IsGameOver;
	public Image parkingimage;
	RaycastHit hit;
	bool onParking;
	public bool parked;
	public bool Gameover;
	
	// Use this for initialization
	void Start () 
	{
		onParking = false;

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!GameController.IsGameOver && !GameController.IsGamePaused && !parked)
		{
	
			// A miss within 25 units keeps the last hit result in onParking.
			if(Physics.Raycast(this.transform.position,-Vector3.up,out hit,25) )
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
				// Grows 0.01 per frame, so about 100 consecutive frames on the spot are needed;
				// any frame off it resets to 0.
				parkingimage.fillAmount += 0.01f;
				parkingimage.gameObject.SetActive(true);
				if(Mathf.Approximately(parkingimage.fillAmount,1))
				{
					parked = true;
					rigidbody.isKinematic = true;
					parkingimage.gameObject.SetActive(false);
					GameObject.Find("Main Camera").GetComponent<GameManager>().Receivemessage(Gameover,typeof(Parking));
				}
			}
			else
			{
				parkingimage.fillAmount = 0;
			}

		}
	}

}

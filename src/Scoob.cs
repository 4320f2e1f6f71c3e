/*
 * Runs a scoop's load and dump cycle from trigger contacts. The dig flag alternates between empty
 * and loaded. Touching Dirt or Sand while empty loads the scoop, shows the sand storm and counts
 * one dig. Touching DumperDirt while loaded empties the scoop and raises the dumper's dirt pile.
 * When the dig count equals totaltimes at a dump, the scoop reports to GameManager, freezes its
 * root body and stops all its sounds.
 */
using UnityEngine;

public class Scoob : MonoBehaviour {
	public GameObject sandinhand;
	public GameObject dirtinhand;
	public GameObject SandStorm;
	public bool dig;
	public Transform dirtinDumper;
	public int totaltimes;
	int counter;
	public bool gameover;
	/// <summary>
	/// Target y scale of the dumper pile; it grows 0.016 per dump, giving 0.017, then 0.033, then
	/// 0.049.
	/// </summary>
	float scale = 0.017f;

	// Use this for initialization
	void Start () 
	{
		counter = 0;
	}

	void OnTriggerEnter (Collider col) 
	{
		if(col.collider.tag == "DumperDirt" && dig )
		{
			// Hides whichever load is shown, sand if active and otherwise dirt.
			if(sandinhand.activeSelf)
			{
				sandinhand.SetActive(false);
			}
			else
			{
				dirtinhand.SetActive(false);
			}
			if(!dirtinDumper.gameObject.activeSelf)
			{
				dirtinDumper.gameObject.SetActive(true);
			}
			iTween.ScaleTo(dirtinDumper.gameObject,iTween.Hash("y",scale));
			scale +=0.016f;
			SandStorm.SetActive(false);
			dig = false;
			SendMessage();
		}
		if(col.collider.tag == "Dirt" && !dig )
		{
			dirtinhand.SetActive(true);
			SandStorm.SetActive(true);
			dig = true;
			counter++;
		}
		if(col.collider.tag == "Sand" && !dig )
		{
			sandinhand.SetActive(true);
			SandStorm.SetActive(true);
			dig = true;
			counter++;
		}
	
	}
	void SendMessage()
	{
		// Equality is checked only at dump time, while counter rises only at pickup, so the report
		// comes on the dump that follows the last pickup.
		if(counter == totaltimes)
		{
			GameObject.Find("Main Camera").GetComponent<GameManager>().Receivemessage(gameover,typeof(Scoob));	
			transform.root.rigidbody.isKinematic = true;
			AudioSource[] sounds = transform.root.GetComponentsInChildren<AudioSource>();
			foreach(AudioSource sound in sounds)
			{
				sound.audio.Stop();
			}
		}
	}
}

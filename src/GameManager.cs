/*
 * Switches control between the dumper and the excavator as parking scripts report in, and ends the
 * level when told the job is done.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	//arrow yellow --excuvator
	//red -- ground
	public GameObject Excuvator;
	public GameObject Dumper;
	public GameObject ExcuvatorControls;
	public GameObject DumperControls;
	public GameObject excuvatorparking;
	public GameObject dumperparking;
	public Transform[] Targets;
	public GameObject[] arrows;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A true gameover ends the level through GameController and stops both vehicles' audio.
	/// Otherwise, t names the reporting script: Parking turns on the excavator controls and parking
	/// and points the camera at Targets[0], while Scoob turns on the dumper side, swaps the arrows
	/// and points the camera at Targets[1]. Any other type does nothing.
	/// </summary>
	public void Receivemessage(bool gameover, System.Type t)
	{
		if (gameover) {
			transform.GetComponent<GameController>().GameOverMessage(1);
			Dumper.GetComponent<AudioSource>().audio.Stop();
			Excuvator.GetComponent<AudioSource>().audio.Stop();
		} else {
			if (t == typeof(Parking)) {
				DumperControls.SetActive (false);
				ExcuvatorControls.SetActive (true);
				excuvatorparking.SetActive (true);
				dumperparking.SetActive (false);
				transform.GetComponent<SmoothFollow> ().SetTarget (Targets [0].transform);
			}
			if (t == typeof(Scoob)) {
				DumperControls.SetActive (true);
				ExcuvatorControls.SetActive (false);
				excuvatorparking.SetActive (false);
				dumperparking.SetActive (true);
				arrows[0].SetActive(false);
				arrows[1].SetActive(true);
				transform.GetComponent<SmoothFollow> ().SetTarget (Targets [1].transform);
			}
		}
	}
}

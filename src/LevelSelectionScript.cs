using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour {
	
	public Transform[] Levels;
	RaycastHit hit;
	int CurrentlevelNumber;
	int unlocklevel;
	[HideInInspector]
	public int i;
	public Transform[] locks;
	public GameObject BackButton;
	public AudioClip touch;
	public GameObject Loading;
	int selectedLevel;
	// Use this for initialization
	void Start () {
		// At least one level is always unlocked.
		if (PlayerPrefs.GetInt ("levels", 0) == 0) {
			PlayerPrefs.SetInt("levels",1);
		}
		unlocklevel = PlayerPrefs.GetInt ("levels");

		SetLock ();
		selectedLevel = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void CheckLevelIslocked(int level)
	{
		GetComponent<AudioSource> ().PlayOneShot (touch);
		selectedLevel = level;
	}
	public void SetLock()
	{
		// Shows a lock on every button from index unlocklevel up, e.g. with 3 unlocked, locks 3
		// and above are shown.
		for (int level = unlocklevel;level < locks.Length; level++) {
			locks[level].gameObject.SetActive(true);
				}
	}



	public void selectLevel()
	{
		// selectedLevel is the button index, and its scene is index + 2, the first gameplay scene.
		// The load waits 2.5 seconds while the loading screen shows.
		if (selectedLevel < unlocklevel) {
			PlayerPrefs.SetInt ("level", selectedLevel + 2);
			PlayerPrefs.Save ();
			Loading.SetActive(true);
			if(Application.platform == RuntimePlatform.Android)
			{
			AdmobAd.Instance().LoadInterstitialAd(false);
			}
			Invoke("loadLevel",2.5f);
		}


	}
	//back to main scene
	public void backButton()
	{
		GetComponent<AudioSource> ().PlayOneShot (touch);
			Application.LoadLevel (Application.loadedLevel - 1);
	}
	void loadLevel()
	{
		Application.LoadLevel (selectedLevel + 2);
	}
}

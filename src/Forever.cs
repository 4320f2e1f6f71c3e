using UnityEngine;

public class Forever : MonoBehaviour {
	public static Forever forever;
	// Use this for initialization
	void Start () {
		// Keeps the first instance across scene loads and destroys any later copy.
		if (forever == null) {
			forever =  FindObjectOfType(typeof(Forever)) as Forever;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy (gameObject);		
		}
	}

	// Update is called once per frame
	void Update () {
		// Removes itself in every scene above index 1 except 12.
		if (Application.loadedLevel > 1 && Application.loadedLevel!=12) {
			Destroy(gameObject);
		}
	}

}

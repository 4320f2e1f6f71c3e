/*
 * Counts elapsed level time from Time.timeSinceLevelLoad, minus any time spent paused, and shows
 * the time left. Update subtracts the rounded elapsed seconds from this level's limit in
 * GameController.TimerPerlevel, indexed by loadedLevel - 2. It writes the result as "minutes :
 * seconds" to TimerText and saves the elapsed seconds in PlayerPrefs. When Toggle reports that
 * timeDelay has passed and the game is not over, it sends game-over code 3 to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private bool isStarted = false;
	private bool isPaused = false;
	private float timeDelay;
	GameObject TimerDispaly;
	float secondsLeft;

	public void reset()
	{	
		this.isStarted = false;
		this.start_paused_seconds = 0;
		this.paused_seconds = 0;
		this.isPaused = false;
		this.start = Time.timeSinceLevelLoad;
		this.startTime = 0;
	}

	public void Start()
	{
		TimerDispaly = GameObject.Find("TimerText");
		this.reset();
		this.startTime = 0;
		this.start = Time.timeSinceLevelLoad;
		this.isStarted = true;
		this.isPaused = false;
	}

	void Update()
	{
		secondsLeft =    GameController.TimerPerlevel[Application.loadedLevel -2 ] - Mathf.RoundToInt ((float)seconds);
		int minutes = (int)secondsLeft / 60;
		// Not zero-padded: a limit of 120 with 55 seconds elapsed leaves 65 and shows "1 : 5".
		int time = (int)secondsLeft % 60;
		TimerDispaly.GetComponent<Text> ().text = minutes.ToString () +" : "+ time.ToString ();
		PlayerPrefs.SetInt ("Seconds", Mathf.RoundToInt((float)seconds));

		
		
		if (Toggle() && !GameController.IsGameOver)
		{
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",3);
			PlayerPrefs.SetInt ("Seconds", Mathf.RoundToInt((float)seconds));
		}
	}

	public void pause()
	{
		this.start_paused_seconds = Time.timeSinceLevelLoad;
		this.isPaused = true;
	}

	public void resume()
	{
		this.isPaused = false;
		// Adds the length of the pause: pausing at 30 and resuming at 42 adds 12 seconds.
		this.paused_seconds = this.paused_seconds + (Time.timeSinceLevelLoad - this.start_paused_seconds);
	}

	public void SetTimeDuration(float t)
	{
		this.timeDelay = t;
	}

	public void Increment(float t)
	{
		// Moving start forward lowers the elapsed time; if start passes the current time, the
		// timer resets to now.
		start += t;

		if (start > Time.timeSinceLevelLoad)
		{
			this.reset();
		}
	}
	
	public void Decrement(float t)
	{
		start -= t;

		// Moving start back adds elapsed time, but a negative start resets the timer.
		if (start < 0)
		{
			this.reset();
		}
	}

	public int GetElapsedTime()
	{
		if (!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
		}
		
		// While paused, this returns the value frozen by the last unpaused call.
		return (int) seconds;
	}

	public float GetElapsedSeconds()
	{
		if (!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
		}
		return (float) seconds;
	}
	
	// Returns true if the specified time has elapsed
	public bool Toggle()
	{
		if (!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		
			if ((seconds - this.startTime) >= this.timeDelay)
			{
				// Rearms from the current time, so with a delay of 10 it fires at 10, then at 20.
				// timeDelay stays 0 until SetTimeDuration is called, and until then every unpaused
				// call returns true.
				this.startTime = seconds;
				return true;
			}
			
			return false;
		}
		
		return false;
	}
}

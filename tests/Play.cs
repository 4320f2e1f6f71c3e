using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's moves that the tests share.</summary>
public static class Play
{
	/// <summary>A fresh start in scene level, built by build (the example's scenes by default).</summary>
	public static void Load(int level, Action<int> build = null)
	{
		Player.Reset ();
		MainMenuScene.IsgameStarted = false;
		Player.Scenes = build ?? Scenes.Build;
		Application.LoadLevel (level);
		Player.Frame (0);
	}

	/// <summary>A fresh start in the example's first level, as scene level.</summary>
	public static GameController Level(int level = 2)
	{
		Load (level, n => Scenes.FirstLevel ());
		return Find<GameController> ("Main Camera");
	}

	public static void Frames(float seconds, float step = 0.1f)
	{
		for (int i = (int)Math.Round (seconds / step); i > 0; i--) {
			Player.Frame (step);
		}
	}

	public static void Click(string button)
	{
		Player.mousePosition = GameObject.Find (button).transform.position;
		Player.mouseDown = true;
		Player.Frame (0.1f);
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static string Text(string name)
	{
		return Find<Text> (name).text;
	}
}

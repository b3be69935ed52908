using System.Collections.Generic;
using com.aquiris.gui;
using com.aquiris.motion.tween;
using UnityEngine;

/// <summary>
/// Shared set-up: the arena that example/ builds, driven through the host's own commands, with what
/// the log and the hosting page received.
/// </summary>
public static class Play
{
	public static readonly List<string> log = new List<string>();

	/// <summary>A fresh arena on the title screen, the engine's and the game's statics back as at launch.</summary>
	public static void Arena()
	{
		GUIManager.ClearStage();
		ByteTween.CancelAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Random.seed = 1;
		foreach(string button in new string[] { "attack_1", "attack_2", "fire_attack", "jump" })
			Input.SetButton(button, false);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		log.Clear();
		Program.Start(log.Add);
	}

	/// <summary>Through the title, instructions and story screens, as a player clicks them.</summary>
	public static void InGame()
	{
		Arena();
		ClickDrawn("bt_play_normal");
		Wait(1.5f);
		ClickDrawn("bt_continue_normal");
		Wait(1.5f);
		ClickDrawn("bt_play_normal_history");
		Wait(1.5f);
	}

	public static void Wait(float p_seconds)
	{
		Program.Run(p_seconds);
	}

	public static void Do(string p_command)
	{
		Program.Command(p_command, log.Add);
	}

	/// <summary>Clicks the middle of what the GUI drew last frame under that name.</summary>
	public static void ClickDrawn(string p_what)
	{
		GUIDrawn drawn = GUI.drawn.Find(d => d.what == p_what);
		Do("click " + (drawn.rect.x + drawn.rect.width / 2) + " " + (drawn.rect.y + drawn.rect.height / 2));
	}

	public static bool Drawn(string p_what)
	{
		return GUI.drawn.Exists(d => d.what == p_what && d.alpha > 0);
	}

	public static Hero hero
	{
		get { return ActionEngine.instance.environment.hero; }
	}

	public static List<Robot1> Robots()
	{
		List<Robot1> robots = new List<Robot1>();
		foreach(Robot1 robot in Object.FindObjectsOfType(typeof(Robot1)))
			robots.Add(robot);
		return robots;
	}

	/// <summary>The live object of that name in the scene, or null.</summary>
	public static GameObject Spawned(string p_name)
	{
		foreach(Transform transform in Object.FindObjectsOfType(typeof(Transform)))
		{
			if(transform.name == p_name)
				return transform.gameObject;
		}
		return null;
	}

	/// <summary>How many times the clip was heard.</summary>
	public static int Heard(string p_clip)
	{
		return log.FindAll(l => l == "sound: " + p_clip).Count;
	}

	public static bool Logged(string p_start)
	{
		return log.Exists(l => l.StartsWith(p_start));
	}
}

/*
 * Runs the arena as a console program: Main sends each input line to Command until input ends or a
 * command returns false. Start sets the screen to 900 by 500 and routes the log, page calls and
 * played sounds to one output action. It then registers Arena.Build as level 0, loads it and steps
 * one frame. Commands either change input state and advance frames or print the scene: drawn GUI,
 * HUD renderers, positions and a status line. All of these act on the global Runtime, Input and
 * scene state.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It sets the screen, prints the log and what the hosting page
/// receives, builds the arena as level 0 and runs it at 60 frames a second on typed commands.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start(Console.WriteLine);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(!Command(line, Console.WriteLine))
				break;
		}
	}

	/// <summary>Sets the host up and loads the arena; the tests start the same way.</summary>
	public static void Start(Action<string> p_output)
	{
		Screen.width = 900;
		Screen.height = 500;
		Debug.sink = p_output;
		// Each page call prints as its name and arguments joined by commas, for example "page:
		// f(1, 2)".
		Application.externalCallHandler = delegate(string p_name, object[] p_args)
		{
			p_output("page: " + p_name + "(" + string.Join(", ", p_args) + ")");
		};
		AudioSource.playHandler = delegate(AudioClip p_clip)
		{
			p_output("sound: " + p_clip.name);
		};
		Runtime.SetLevel(0, Arena.Build);
		Runtime.LoadLevel(0);
		// One frame right after loading, so the level's objects run their first update before any
		// command arrives.
		Runtime.Frame();
	}

	public static void Run(float p_seconds)
	{
		// Rounds seconds to whole frames: if fixedDeltaTime is 1/60, 0.5 seconds gives 30 frames.
		// Zero or negative seconds run none.
		int frames = Mathf.RoundToInt(p_seconds / Time.fixedDeltaTime);
		for(int i = 0; i < frames; i++)
			Runtime.Frame();
	}

	/// <summary>Runs one typed command; false ends the run.</summary>
	public static bool Command(string p_line, Action<string> p_output)
	{
		// Splits on spaces and drops empties, so extra spacing is harmless and a blank line does
		// nothing.
		string[] word = p_line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(word.Length == 0)
			return true;
		try
		{
			switch(word[0])
			{
				case "wait":
					Run(Number(word[1]));
				break;
				case "press":
					// The button is held for exactly one frame. The release comes with no frame
					// after it, so the next command's frame sees it up.
					Input.SetButton(word[1], true);
					Runtime.Frame();
					Input.SetButton(word[1], false);
				break;
				case "hold":
					Input.SetButton(word[1], true);
					Run(Number(word[2]));
					Input.SetButton(word[1], false);
				break;
				// These only change state without stepping a frame; a later wait makes time pass.
				case "down":
				case "up":
					if(word[1] == "mouse")
						Input.SetMouseButton(0, word[0] == "down");
					else
						Input.SetButton(word[1], word[0] == "down");
				break;
				case "axis":
					Input.SetAxis(word[1], Number(word[2]));
				break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
					Runtime.Frame();
				break;
				case "move":
					Mouse(Number(word[1]), Number(word[2]));
					Runtime.Frame();
				break;
				// Two frames: one with the button down at the position, then one with it released.
				case "click":
					Mouse(Number(word[1]), Number(word[2]));
					Input.SetMouseButton(0, true);
					Runtime.Frame();
					Input.SetMouseButton(0, false);
					Runtime.Frame();
				break;
				case "screen":
					foreach(GUIDrawn drawn in GUI.drawn)
						p_output(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0},{2:0} size {3:0}x{4:0} alpha {5:0.##}", drawn.what, drawn.rect.x, drawn.rect.y, drawn.rect.width, drawn.rect.height, drawn.alpha));
					foreach(Camera camera in Camera.allCameras)
						HUD(camera, p_output);
				break;
				case "status":
					p_output(Status());
				break;
				case "where":
					Where(p_output);
				break;
				case "quit":
					return false;
				default:
					p_output("unknown command: " + word[0]);
				break;
			}
		}
		catch(Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			p_output("bad command: " + p_line);
		}
		return true;
	}

	private static float Number(string p_text)
	{
		// The invariant culture means "0.5" always parses with a dot, whatever the machine's
		// locale.
		return float.Parse(p_text, CultureInfo.InvariantCulture);
	}

	/// <summary>Screen pixels from the top left, as the player sees them.</summary>
	private static void Mouse(float p_x, float p_y)
	{
		// Flips y from top-left to bottom-left: y = 100 on the 500-high screen becomes 400.
		Input.mousePosition = new Vector3(p_x, Screen.height - p_y, 0);
	}

	/// <summary>What the camera draws: each active renderer on its layers, with what the HUD scripts set on it.</summary>
	private static void HUD(Camera p_camera, Action<string> p_output)
	{
		foreach(Renderer renderer in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
		{
			// Skips disabled renderers and any whose layer bit is missing from the camera's mask.
			// A renderer on layer 10 passes only for the GUI camera.
			if(!renderer.enabled || ((1 << renderer.gameObject.layer) & p_camera.cullingMask) == 0)
				continue;
			Material material = renderer.sharedMaterial;
			Transform transform = renderer.transform;
			Vector3 place = p_camera.WorldToScreenPoint(transform.position);
			Vector3 scale = transform.localScale;
			Vector3 rotation = transform.localEulerAngles;
			// y is flipped back to top-left like Mouse. The three-section angle format prints
			// values that round to zero as "0", never "-0".
			p_output(string.Format(CultureInfo.InvariantCulture, "{0} ({1}) at {2:0},{3:0} alpha {4:0.##} ratio {5:0.##} scale {6:0.##},{7:0.##},{8:0.##} rotation {9:0;-0;0},{10:0;-0;0},{11:0;-0;0}",
				material.mainTexture == null ? "none" : material.mainTexture.name, renderer.name, place.x, Screen.height - place.y, material.color.a, material.GetFloat("_Ratio"),
				scale.x, scale.y, scale.z, rotation.x, rotation.y, rotation.z));
		}
	}

	/// <summary>The hero and each enemy on the ground plane, one line each.</summary>
	private static void Where(Action<string> p_output)
	{
		// Prints only x and z, the ground-plane coordinates, at one decimal place.
		Vector3 hero = ActionEngine.instance.environment.hero.transform.position;
		p_output(string.Format(CultureInfo.InvariantCulture, "hero at {0:0.#},{1:0.#}", hero.x, hero.z));
		foreach(BasicEnemy enemy in UnityEngine.Object.FindObjectsOfType(typeof(BasicEnemy)))
		{
			Vector3 place = enemy.transform.position;
			p_output(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.#},{2:0.#} {3}", enemy.name, place.x, place.z, enemy.intention));
		}
	}

	public static string Status()
	{
		ActionEngine engine = ActionEngine.instance;
		Hero hero = engine.environment.hero;
		int alive = 0;
		string boss = "none";
		// Counts enemies that are not the boss and not DEAD. The boss is reported by its intention
		// instead, and stays "none" if no Agregor is found.
		foreach(BasicEnemy enemy in UnityEngine.Object.FindObjectsOfType(typeof(BasicEnemy)))
		{
			if(enemy is Agregor)
				boss = enemy.intention.ToString();
			else if(enemy.intention != EnemyActions.DEAD)
				alive++;
		}
		return string.Format(CultureInfo.InvariantCulture, "state {0} score {1} energy {2:0.##} action {3} level {4} special {5:0.##} kills {6} enemies {7} boss {8}",
			engine.gameState, engine.scoreManager.score, hero.energy, hero.currentAction, hero.level, hero.specialBar,
			LevelManager.instance.totalKilledEnemies, alive, boss);
	}
}

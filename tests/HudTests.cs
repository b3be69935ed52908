/*
 * Drives a fresh arena through the host's commands (press, axis, click, screen) and
 * `Runtime.Frame` or `Play.Wait`, then checks the HUD through material properties, the GUI's draw
 * list and the lines logged for the hosting page. The helpers read a `GUI3DElement`'s shader
 * `_Ratio` and `_MainTex` name, and the y of a drawn element. `Recovering` and `StrongBlowChain`
 * step the hero's attack behavior frame by frame to find which follow-up a buffered chain opens.
 * Each test first calls `Play.Arena` or `Play.InGame`, which reset time scale, volume, random seed
 * and input before starting the program.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena's HUD, help panel, HUD buttons, page stats and ambient explosions, played through the
/// host's commands; then the rules of the HUD classes they rest on.
/// </summary>
public class HudTests
{
	/// <summary>
	/// A page call is matched as this prefix plus "id, value)", for example STAT + "201, 5)".
	/// </summary>
	private const string STAT = "page: AchievementUnityComm.doUnityStat(";

	private static float Ratio(GUI3DElement p_element)
	{
		// A digit is shown as a ratio in tenths, so 0.3 shows the digit 3.
		return p_element.renderer.material.GetFloat("_Ratio");
	}

	private static string Texture(GUI3DElement p_element)
	{
		Texture texture = p_element.renderer.material.GetTexture("_MainTex");
		// Null when no texture is bound, so a missing texture fails the name comparison instead of
		// throwing.
		return texture == null ? null : texture.name;
	}

	private static float DrawnY(string p_what)
	{
		// Takes the first entry drawn last frame under that name.
		return GUI.drawn.Find(d => d.what == p_what).rect.y;
	}

	/// <summary>Runs frames until the attack playing p_clip is in its recovery phase; false if it never is.</summary>
	private static bool Recovering(string p_clip)
	{
		// The 30-frame cap makes a chain that never reaches recovery return false instead of
		// running forever.
		for(int i = 0; i < 30; i++)
		{
			Runtime.Frame();
			HeroAttack attack = Play.hero.currentBehavior as HeroAttack;
			// The clip name is checked so that an earlier attack's recovery does not count.
			if(attack != null && attack.animationClip.name == p_clip && attack.currentState == HeroAttackState.POST_HIT)
				return true;
		}
		return false;
	}

	/// <summary>attack_1, attack_1 (buffered), attack_2, attack_1: true when the last opens the level-1 strong blow.</summary>
	private static bool StrongBlowChain()
	{
		Play.Do("press attack_1");
		// This press lands while the first attack plays and is buffered into attack_b.
		Play.Do("press attack_1");
		if(!Recovering("attack_b"))
			return false;
		Play.Do("press attack_2");
		if(!Recovering("attack_c"))
			return false;
		Play.Do("press attack_1");
		// Read right after the press, with no frame run, so only the attack the press started
		// counts.
		return Play.hero.currentBehavior.animationClip.name == "attack_d";
	}

	[Fact]
	public void ScoreDigitsComboCounterFromTwoHitsAndComboEndASecondAfterTheLastHit()
	{
		Play.InGame();
		ActionEngine engine = ActionEngine.instance;
		HitsMenu hits = engine.hits;
		bool single = false, killed = false;
		float lastHit = 0;
		int count = 0;
		// Swings until a five-hit combo; every frame the counter is hidden below two hits and reads
		// the combo from two, and a kill scores the combo count with its own hit. The badges are
		// checked on HitsMenu itself below.
		for(int swing = 0; swing < 20 && (count < 5 || !killed); swing++)
		{
			Play.Do("press attack_1");
			for(int frame = 0; frame < 24; frame++)
			{
				// Kills and score are captured before the frame so that a kill within this frame
				// can be credited.
				int kills = LevelManager.instance.totalKilledEnemies, before = engine.scoreManager.score;
				Runtime.Frame();
				// Only frames where the combo rose by exactly one with the kill are checked, so
				// the score gain must equal the new combo count.
				if(LevelManager.instance.totalKilledEnemies == kills + 1 && engine.comboManager.count == count + 1)
				{
					killed = true;
					Assert.Equal(before + engine.comboManager.count, engine.scoreManager.score);
				}
				if(engine.comboManager.count > count)
					lastHit = Time.time;
				count = engine.comboManager.count;
				single |= count == 1;
				// The units digit is visible only from two hits, so a lone hit shows no counter.
				Assert.Equal(count >= 2 ? 1 : 0, hits._unidadePoints.alpha);
				if(count >= 2)
				{
					// For count 12 the units ratio is 0.2 and the tens ratio is 0.1, compared to
					// four decimal places.
					Assert.Equal(count % 10 * 0.1f, Ratio(hits._unidadePoints), 4);
					Assert.Equal(count / 10 % 10 * 0.1f, Ratio(hits._dezenaPoints), 4);
				}
			}
		}
		Assert.True(single && killed);
		Assert.True(count >= 5);

		int score = engine.scoreManager.score;
		Assert.True(score > 0);
		// The five score digits, as the host's screen lists them.
		Play.Do("screen");
		// `unit` runs 10000, 1000, 100, 10, 1; for score 3456 the second digit is 3, drawn at
		// 180,30 with ratio 0.3.
		for(int i = 0, unit = 10000; i < 5; i++, unit /= 10)
			Assert.True(Play.Logged(string.Format(System.Globalization.CultureInfo.InvariantCulture, "hud_numbers (Points{0}) at {1},30 alpha 1 ratio {2:0.#} ", i + 1, 160 + 20 * i, score / unit % 10 * 0.1f)));

		// At 0.95 s after the last hit the combo must still stand; the 0.1 s wait below crosses
		// the one-second mark.
		while(Time.time < lastHit + 0.95f)
			Runtime.Frame();
		Assert.Equal(1, hits._unidadePoints.alpha);
		Assert.False(Play.Logged(STAT + "201, " + count + ")"));
		Play.Wait(0.1f);
		Assert.Equal(0, hits._unidadePoints.alpha);
		Assert.Equal(0, engine.comboManager.count);
		Assert.True(Play.Logged(STAT + "201, " + count + ")"));
	}

	[Fact]
	public void LevelUpShowsDigitBannerHighlightNextPointsAndOpensTheStrongBlow()
	{
		Play.InGame();
		AvatarMenu avatar = ActionEngine.instance.avatarMenu;
		// Away from the robots, at level 0, the chain stops short of the level-1 strong blow.
		Play.Do("axis Vertical -1");
		Play.Wait(1);
		Play.Do("axis Vertical 0");
		Assert.False(StrongBlowChain());
		Assert.Equal(0, Play.hero.level);
		Assert.Equal(0, avatar.levelRatio);
		Assert.Equal("bt_help_normal", Texture(avatar._buttonInterrogation));
		Assert.False(Play.Drawn("combo_unlocked"));

		Play.Do("axis Vertical 1");
		Play.Wait(0.3f);
		Play.Do("axis Vertical 0");
		for(int swing = 0; swing < 20 && Play.hero.level == 0; swing++)
		{
			Play.Do("press attack_1");
			Play.Wait(0.3f);
		}
		Assert.Equal(1, Play.hero.level);
		// `levelRatio` moves toward the new level over time, so it is read after a wait.
		Play.Wait(0.4f);
		Assert.Equal(1, avatar.levelRatio);
		Assert.True(Play.Drawn("combo_unlocked") && Play.Drawn("combo01"));
		Assert.Equal("bt_help_new_level_normal", Texture(avatar._buttonInterrogation));
		Assert.True(StrongBlowChain());

		// The help panel tells the points of the next level, 15; opening it clears the highlight.
		Play.Do("click 760 30");
		Assert.True(Play.Drawn("15"));
		Assert.Equal("bt_help_normal", Texture(avatar._buttonInterrogation));
	}

	[Fact]
	public void HelpButtonPausesAndOpensThePanelArrowsScrollTabsSwitchCloseResumes()
	{
		Play.InGame();
		Play.Do("click 760 30");
		// The pause is checked as near zero, not exactly zero.
		Assert.True(Time.timeScale < 0.001f);
		Play.Wait(1.5f);
		Assert.True(Play.Drawn("janela_dinamica_background") && Play.Drawn("lista_combos"));

		Play.ClickDrawn("janela_dinamica_bt_instructions");
		Play.Wait(1);
		Assert.True(Play.Drawn("instructions_img"));
		Assert.False(Play.Drawn("lista_combos") || Play.Drawn("janela_dinamica_button_down_normal"));
		Play.ClickDrawn("janela_dinamica_bt_moves_list");
		Play.Wait(1);
		Assert.True(Play.Drawn("lista_combos"));
		Assert.False(Play.Drawn("instructions_img"));

		// The slider knob marks the list's place: 112 plus 160 px over the 1180 px list, the top at 20.
		Assert.Equal(112 + 20 / 1180f * 160, DrawnY("janela_dinamica_slider"), 1);
		Play.ClickDrawn("janela_dinamica_button_down_normal");
		Play.Wait(0.5f);
		Assert.Equal(112 + 166 / 1180f * 160, DrawnY("janela_dinamica_slider"), 1);
		// Held a second: one step on the press, then one each 0.45 s.
		Play.Do("move 520 330");
		Play.Do("down mouse");
		Play.Wait(1);
		Play.Do("up mouse");
		Play.Wait(0.5f);
		Assert.Equal(112 + 433 / 1180f * 160, DrawnY("janela_dinamica_slider"), 1);
		Play.ClickDrawn("janela_dinamica_button_up_normal");
		Play.Wait(0.5f);
		Assert.Equal(112 + 343 / 1180f * 160, DrawnY("janela_dinamica_slider"), 1);
		Assert.True(Time.timeScale < 0.001f);

		Play.ClickDrawn("janela_dinamica_button_fechar_normal");
		Play.Wait(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Drawn("janela_dinamica_background"));
	}

	[Fact]
	public void SoundButtonTogglesAllSoundOnlyInGame()
	{
		Play.Arena();
		// On the title screen this click leaves the volume unchanged.
		Play.Do("click 800 30");
		Assert.Equal(1, AudioListener.volume);

		Play.InGame();
		Play.Do("click 800 30");
		Assert.Equal(0, AudioListener.volume);
		Play.Do("click 800 30");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void StatsOfAShortGameReachThePage()
	{
		Play.InGame();
		for(int swing = 0; swing < 20 && Play.hero.level == 0; swing++)
		{
			Play.Do("press attack_1");
			Play.Wait(0.3f);
		}
		// Then the hero stands until the robots beat him.
		for(int i = 0; i < 60 && ActionEngine.instance.gameState == GameStates.IN_GAME; i++)
			Play.Wait(1);

		// The loop above ends either on the game ending or after 60 s; this fails if the robots
		// never ended it.
		Assert.Equal(GameStates.END, ActionEngine.instance.gameState);
		List<string> page = Play.log.FindAll(l => l.StartsWith("page: "));
		Assert.Contains(STAT + "202, 1)", page);
		// One 202 line must carry the final kill count.
		Assert.Contains(STAT + "202, " + LevelManager.instance.totalKilledEnemies + ")", page);
		Assert.Contains(STAT + "200, 0)", page);
		Assert.Contains(page, l => l.StartsWith(STAT + "201, "));
		// The final score line must be followed directly by the game-ended call.
		int over = page.IndexOf(STAT + "205, " + ActionEngine.instance.scoreManager.score + ")");
		Assert.True(over >= 0);
		Assert.Equal("page: AchievementUnityComm.doUnityGameEnded()", page[over + 1]);
	}

	[Fact]
	public void AmbientExplosionsEveryEightyToHundredTwentyPercentOfTenSecondsWithAShake()
	{
		Play.InGame();
		float start = Time.time;
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		List<float> times = new List<float>();
		// The 2400-frame cap bounds the search if fewer than three explosions come.
		for(int frame = 0; frame < 60 * 40 && times.Count < 3; frame++)
		{
			int before = Play.Heard("explosion");
			float roll = camera.eulerAngles.z;
			Runtime.Frame();
			if(Play.Heard("explosion") > before)
			{
				times.Add(Time.time);
				// The camera's roll must change by 0.1 to 1 degree in the explosion's frame;
				// comparing rotated up vectors avoids the wrap-around at 360.
				Assert.InRange(Vector3.Angle(Quaternion.Euler(0, 0, roll) * Vector3.up, Quaternion.Euler(0, 0, camera.eulerAngles.z) * Vector3.up), 0.1f, 1);
			}
		}
		Assert.Equal(3, times.Count);
		// The first comes 10 s after the arena was built, which Play.InGame did 4.6 s before the start.
		Assert.InRange(times[0] - start, 5.35f, 5.45f);
		float first = times[1] - times[0], second = times[2] - times[1];
		// Gaps must fall within 8 to 12 s, with 0.01 s slack.
		Assert.InRange(first, 7.99f, 12.01f);
		Assert.InRange(second, 7.99f, 12.01f);
		// Two equal gaps would suggest a fixed delay, not a random one.
		Assert.NotEqual(first, second, 2);
	}

	[Fact]
	public void ExitAndFullScreenClicksAreLogged()
	{
		Play.Arena();
		Play.Do("click 880 30");
		Assert.True(Play.Logged("ButtonExit"));
		// The exit click must not also log a full-screen click.
		Assert.False(Play.Logged("ButtonFullScreen"));
		Play.Do("click 840 30");
		Assert.True(Play.Logged("ButtonFullScreen"));
	}

	[Fact]
	public void HitsMenu_BadgesOnlyOnTheExactStepTo15_20_30_40()
	{
		Play.Arena();
		HitsMenu hits = ActionEngine.instance.hits;
		// Each pair is a from/to step; 39→41 skips 40, so the badge stays hit_state_30 from the
		// step before, and 40→15 leaves hit_state_40 shown.
		int[,] steps = { { 14, 15 }, { 18, 20 }, { 19, 20 }, { 28, 30 }, { 29, 30 }, { 39, 41 }, { 39, 40 }, { 40, 15 } };
		string[] badge = { "hit_state_15", "hit_state_15", "hit_state_20", "hit_state_20", "hit_state_30", "hit_state_30", "hit_state_40", "hit_state_40" };
		for(int i = 0; i < badge.Length; i++)
		{
			hits.SetPoints(steps[i, 0]);
			hits.SetPoints(steps[i, 1]);
			Assert.Equal(badge[i], Texture(hits._hitStatesSprites));
		}
	}

	[Fact]
	public void AvatarMenu_SetLevelHeldToZeroToThirteen()
	{
		Play.Arena();
		AvatarMenu avatar = ActionEngine.instance.avatarMenu;
		// 20 is held to 13; the panel's level changes at once, while `levelRatio` reaches it only
		// after the wait.
		avatar.SetLevel(20);
		Assert.Equal(13, GUIManager.painelCentral.level);
		Play.Wait(4);
		Assert.Equal(13, avatar.levelRatio);
		avatar.SetLevel(-3);
		Play.Wait(0.1f);
		Assert.Equal(0, GUIManager.painelCentral.level);
		Assert.Equal(0, avatar.levelRatio);
	}

	[Fact]
	public void ComboUnlocked_ShowIgnoresLevelsOutsideOneToThirteen()
	{
		Play.Arena();
		// Levels 0 and 14 both draw nothing.
		GUIManager.comboUnlocked.Show(0, 5);
		GUIManager.comboUnlocked.Show(14, 5);
		Play.Wait(0.5f);
		Assert.False(Play.Drawn("combo_unlocked"));
		GUIManager.comboUnlocked.Show(13, 5);
		Play.Wait(0.5f);
		Assert.True(Play.Drawn("combo_unlocked") && Play.Drawn("combo13"));
	}

	[Fact]
	public void ComboManager_EndsTheComboOnlyAfterAFullSecondWithoutHits()
	{
		Play.Arena();
		ComboManager combo = ActionEngine.instance.comboManager;
		// Hits come at 0 and 0.6 s, so the combo ends at 1.6 s; it still reads 2 at 1.55 s, then 0
		// at 1.65 s, with the page given the count 2.
		combo.Hit();
		Play.Wait(0.6f);
		combo.Hit();
		Play.Wait(0.95f);
		Assert.Equal(2, combo.count);
		Play.Wait(0.1f);
		Assert.Equal(0, combo.count);
		Assert.True(Play.Logged(STAT + "201, 2)"));
	}
}

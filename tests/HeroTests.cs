using System;
using UnityEngine;
using Xunit;

public class HeroTests
{
	/// <summary>
	/// In game, with the robots there holding their attacks (Surround waits attackDelay before each
	/// one), so that no robot hit breaks the hero's move under test.
	/// </summary>
	private static Hero InGameUnhurt()
	{
		Play.InGame();
		foreach(Robot1 robot in Play.Robots())
			robot.attackDelay = float.MaxValue;
		return Play.hero;
	}

	/// <summary>
	/// For the rule tests: the arena in play with no robots, the state set straight to IN_GAME so
	/// the level manager never starts spawning.
	/// </summary>
	private static Hero Alone()
	{
		Play.Arena();
		ActionEngine.instance.gameState = GameStates.IN_GAME;
		return Play.hero;
	}

	/// <summary>Set-up: the arena camera told to look from the hero's left, so its right is world -z.</summary>
	private static void CameraOnTheLeft()
	{
		ActionEngine.instance.gamePlayCamera.offSet = new Vector3(-10, 8, 0);
	}

	private static string Move(Hero p_hero)
	{
		return p_hero.currentBehavior.animationClip.name;
	}

	[Fact]
	public void AxesRunTheHeroRelativeToTheCameraThatFollowsOnlyInGame()
	{
		Play.Arena();
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		Vector3 titleView = camera.position;
		CameraOnTheLeft();
		Play.Wait(1);
		Assert.Equal(titleView, camera.position);

		// Into the game as Play.InGame goes.
		Play.ClickDrawn("bt_play_normal");
		Play.Wait(1.5f);
		Play.ClickDrawn("bt_continue_normal");
		Play.Wait(1.5f);
		Play.ClickDrawn("bt_play_normal_history");
		Play.Wait(1.5f);
		foreach(Robot1 robot in Play.Robots())
			robot.attackDelay = float.MaxValue;
		Play.Wait(1);
		Hero hero = Play.hero;
		Assert.Equal(HeroAction.IDLE, hero.currentAction);
		Assert.True(Vector3.Distance(new Vector3(-10, 8, 0), camera.position) < 0.1f);

		Input.SetAxis("Horizontal", 1);
		Play.Wait(0.5f);
		Assert.Equal(HeroAction.RUN, hero.currentAction);
		Assert.True(hero.transform.position.z < -2.5f);
		Assert.True(Mathf.Abs(hero.transform.position.x) < 0.2f);
		Assert.True(hero.transform.forward.z < -0.9f);
		Assert.True(camera.position.z < -1);
		Input.SetAxis("Horizontal", 0);
		Play.Wait(0.1f);
		Vector3 stop = hero.transform.position;
		Play.Wait(0.2f);
		Assert.Equal(HeroAction.IDLE, hero.currentAction);
		Assert.Equal(stop, hero.transform.position);
	}

	[Fact]
	public void JumpLiftsTheHeroThroughTheAirToALanding()
	{
		Hero hero = InGameUnhurt();
		Play.Do("press jump");
		Assert.Equal(HeroAction.JUMP, hero.currentAction);
		string actions = "JUMP";
		float top = 0;
		for(int i = 0; i < 90; i++)
		{
			Play.Wait(1 / 60f);
			top = Mathf.Max(top, hero.transform.position.y);
			if(!actions.EndsWith(hero.currentAction.ToString()))
				actions += " " + hero.currentAction;
		}
		Assert.Equal("JUMP IN_AIR LAND IDLE", actions);
		Assert.InRange(top, 1.8f, 2.3f);
		Assert.Equal(0, hero.transform.position.y, 3);
		Assert.Equal(1, Play.Heard("land"));
	}

	[Fact]
	public void AttacksChainAndHitEachRobotOnceInTheHitWindow()
	{
		Hero hero = InGameUnhurt();
		FollowCamera camera = ActionEngine.instance.gamePlayCamera;
		GameObject hitBox = hero.transform.Find("HitBox").gameObject;
		Play.Wait(1);
		Robot1 ahead = Play.Robots()[0], behind = Play.Robots()[1];
		// Set-up: one robot put behind the hero, out of the hit box's reach; the score raised to the
		// first level target, 5, for level 1, which opens attack_c's exit to the strong blow.
		behind.transform.position = new Vector3(0, 0, -2.5f);
		ActionEngine.instance.scoreManager.score = 5;
		Assert.Equal(0, camera.transform.eulerAngles.z);

		Play.Do("press attack_1");
		Assert.Equal(0.8f, camera.zoomFactor);
		Assert.False(hitBox.active);
		Play.Wait(0.1f);
		Play.Do("press attack_1");
		Assert.Equal("attack_a", Move(hero));
		Assert.True(hitBox.active);
		Assert.Equal(0.65f, ahead.energy, 3);
		Assert.Equal(1f, behind.energy);
		Assert.NotNull(Play.Spawned("HitEffect(Clone)"));
		Assert.Equal(1, Play.Heard("attack"));
		Assert.NotEqual(0, Vector3.Angle(Vector3.up, Quaternion.Euler(0, 0, camera.transform.eulerAngles.z) * Vector3.up), 1);

		Play.Wait(0.1f);
		Assert.Equal("attack_b", Move(hero));
		Assert.Equal(1f, camera.zoomFactor);
		Assert.False(hitBox.active);
		Play.Wait(0.17f);
		Assert.Equal(HeroAttackState.POST_HIT, ((HeroAttack)hero.currentBehavior).currentState);
		Assert.Equal(0.3f, ahead.energy, 3);
		Assert.Equal(2, Play.Heard("attack"));
		Play.Do("press attack_2");
		Assert.Equal("attack_c", Move(hero));

		Play.Wait(0.25f);
		Assert.Equal(HeroAttackState.POST_HIT, ((HeroAttack)hero.currentBehavior).currentState);
		Assert.Equal(1, LevelManager.instance.totalKilledEnemies);
		Assert.Equal(1f, behind.energy);
		Play.Do("press attack_1");
		Assert.Equal("StrongBlow4_lv_4", hero.currentBehavior.name);
		Assert.True(Play.Logged("page: AchievementUnityComm.doUnityStat(204, 1)"));

		// The chain again to the strong blow counts a second level-six combo.
		Play.Wait(1);
		Play.Do("press attack_1");
		Play.Wait(0.1f);
		Play.Do("press attack_1");
		Play.Wait(0.27f);
		Play.Do("press attack_2");
		Play.Wait(0.25f);
		Play.Do("press attack_1");
		Assert.Equal("StrongBlow4_lv_4", hero.currentBehavior.name);
		Assert.True(Play.Logged("page: AchievementUnityComm.doUnityStat(204, 2)"));
	}

	[Fact]
	public void FireBallAimsAtTheRobotInFrontDamagesItAndIsCounted()
	{
		Hero hero = InGameUnhurt();
		Play.Wait(0.5f);
		Robot1 ahead = Play.Robots()[0], aside = Play.Robots()[1];
		// Set-up: one robot ahead to the right, the other nearer but 72 degrees off to the left.
		ahead.transform.position = new Vector3(3, 0, 5);
		aside.transform.position = new Vector3(-3, 0, 1);
		Play.Do("press fire_attack");
		Play.Wait(0.12f);
		FireBall ball = (FireBall)Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(FireBall)));
		Assert.True(Vector3.Angle(new Vector3(3, 0, 5), ball.direction) < 1);
		Play.Wait(0.5f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(FireBall)));
		Assert.Equal(0.65f, ahead.energy, 3);
		Assert.Equal(1f, aside.energy);
		Assert.Equal(1, LevelManager.instance.fireBallTotalKilledEnemies);
		Assert.Contains("page: AchievementUnityComm.doUnityStat(203, 1)", Play.log);
	}

	[Fact]
	public void HeldButtonFiresItsSpecialAttackOnAFullBar()
	{
		Hero hero = InGameUnhurt();
		Play.Wait(1);
		// Set-up: a full special bar, which takes 20 kills at 5% each.
		hero.specialBar = 1;
		// attack_1 held through attack_a and on into attack_b, started by attack_2: over 0.5 s held
		// while attacking.
		Play.Do("down attack_1");
		Play.Wait(0.35f);
		Play.Do("press attack_2");
		Play.Wait(0.25f);
		Play.Do("up attack_1");
		Assert.Same(hero._specialAttacks[Buttons.ATTACK_1].attack, hero.currentBehavior);
		Assert.Equal(0, hero.specialBar);
		Play.Wait(0.1f);
		Assert.NotNull(Play.Spawned("SpecialEffect(Clone)"));
	}

	[Fact]
	public void DoubleTapDodgesThatWayAsTheCameraSeesIt()
	{
		Hero hero = InGameUnhurt();
		CameraOnTheLeft();
		Play.Wait(2);
		Vector3 start = hero.transform.position;
		Play.Do("key RightArrow");
		Assert.Equal(HeroAction.IDLE, hero.currentAction);
		Play.Do("key RightArrow");
		Assert.Equal(HeroAction.EVADE, hero.currentAction);
		Play.Wait(0.1f);
		Assert.True(hero.transform.position.z < start.z - 0.5f);
		Assert.True(Mathf.Abs(hero.transform.position.x - start.x) < 0.1f);
		Play.Wait(0.3f);
		Assert.Equal(HeroAction.IDLE, hero.currentAction);
	}

	[Fact]
	public void HeroDamageCountsOnlyWhenOpenToHitsAndKillsAtZero()
	{
		Hero hero = Alone();
		foreach(HeroAction action in new HeroAction[] { HeroAction.HIT, HeroAction.EVADE, HeroAction.DEAD })
		{
			hero.ChangeAction(action);
			hero.Damage(0.2f);
			Assert.Equal(1f, hero.energy);
			Assert.Equal(action, hero.currentAction);
		}
		foreach(HeroAction action in new HeroAction[] { HeroAction.IDLE, HeroAction.RUN, HeroAction.JUMP, HeroAction.ATTACK })
		{
			float before = hero.energy;
			hero.ChangeAction(action);
			hero.Damage(0.2f);
			Assert.Equal(before - 0.2f, hero.energy, 3);
			Assert.Equal(HeroAction.HIT, hero.currentAction);
		}
		Assert.Equal(GameStates.IN_GAME, ActionEngine.instance.gameState);
		hero.ChangeAction(HeroAction.IDLE);
		hero.Damage(0.5f);
		Assert.Equal(0f, hero.energy);
		Assert.Equal(GameStates.END, ActionEngine.instance.gameState);
		Play.Wait(1 / 60f);
		Assert.Equal(HeroAction.DEAD, hero.currentAction);
	}

	[Fact]
	public void KeyComboCountsASecondTapOnlyWithinTheDelay()
	{
		Runtime.SetLevel(0, delegate { });
		Runtime.LoadLevel(0);
		Time.timeScale = 1;
		KeyCombo combo = new KeyCombo(KeyCode.LeftArrow, 2, 0.2f);
		Func<int, bool> tapAfter = delegate(int p_frames)
		{
			for(int i = 0; i < p_frames; i++)
			{
				combo.Update();
				Runtime.Frame();
			}
			Input.PressKey(KeyCode.LeftArrow);
			bool done = combo.Update();
			Runtime.Frame();
			return done;
		};
		// 0.15 s apart: a double tap.
		Assert.False(tapAfter(0));
		Assert.True(tapAfter(8));
		// 0.22 s apart: too slow, and the count starts over.
		Assert.False(tapAfter(30));
		Assert.False(tapAfter(12));
		Assert.False(tapAfter(2));
		Assert.True(tapAfter(2));
	}

	[Fact]
	public void HeroAttackTakesAnExitOnlyInItsPhaseBufferedOrAtOnce()
	{
		Hero hero = Alone();
		// attack_a's BUFFER exit listens in PRE_HIT and the hit window: pressed in POST_HIT, too late.
		Play.Do("press attack_1");
		Play.Wait(0.2f);
		Play.Do("press attack_1");
		Assert.Equal("attack_a", Move(hero));
		Play.Wait(0.2f);
		Assert.Equal(HeroAction.IDLE, hero.currentAction);

		// attack_b's INSTANT exit listens in POST_HIT only: pressed in PRE_HIT, too early.
		Play.Do("press attack_2");
		Play.Do("press attack_2");
		Assert.Equal("attack_b", Move(hero));
		Play.Wait(0.4f);
		Assert.Equal(HeroAction.IDLE, hero.currentAction);

		// Set-up: attack_a's exit made INSTANT; it cuts in at once, even in PRE_HIT.
		((HeroAttack)hero._attacks[Buttons.ATTACK_1].attack).exitMoves[0].type = CancelationType.INSTANT;
		Play.Do("press attack_1");
		Play.Do("press attack_1");
		Assert.Equal("attack_b", Move(hero));
	}

	[Fact]
	public void HeroAttackExitMoveStaysClosedBelowItsLevel()
	{
		Hero hero = Alone();
		// Set-up: attack_a's exit to attack_b gated at level 1.
		((HeroAttack)hero._attacks[Buttons.ATTACK_1].attack).exitMoves[0].availableAtLevel = 1;
		Play.Do("press attack_1");
		Play.Do("press attack_1");
		Play.Wait(0.3f);
		Assert.Equal(HeroAction.IDLE, hero.currentAction);

		// Set-up: the score of the first level target, 5.
		ActionEngine.instance.scoreManager.score = 5;
		Play.Wait(1 / 60f);
		Assert.Equal(1, hero.level);
		Play.Do("press attack_1");
		Play.Do("press attack_1");
		Play.Wait(0.3f);
		Assert.Equal("attack_b", Move(hero));
	}
}

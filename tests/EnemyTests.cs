using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	#region Helpers
	/// <summary>Runs frames until the condition holds, for at most the given seconds; whether it held.</summary>
	private static bool Until(Func<bool> p_condition, float p_seconds)
	{
		for(int i = 0; i < p_seconds * 60 && !p_condition(); i++)
			Runtime.Frame();
		return p_condition();
	}

	/// <summary>Swings attack_1 every 0.7 s until the kills reach the count, for at most 40 swings.</summary>
	private static void SwingUntilKills(int p_kills)
	{
		for(int i = 0; i < 40 && LevelManager.instance.totalKilledEnemies < p_kills; i++)
		{
			Play.Do("press attack_1");
			Play.Wait(0.7f);
		}
		Assert.True(LevelManager.instance.totalKilledEnemies >= p_kills);
	}

	private static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T))[0];
	}

	private static int Count<T>()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;
	}

	/// <summary>A robot of the type spawned at the point, its own AI kept off so the test drives it.</summary>
	private static BasicEnemy Idle(EnemyType p_type, Vector3 p_position)
	{
		BasicEnemy robot = LevelManager.instance.spawnPoints[0].Spawn(p_type);
		Transform body = ((Component)robot).transform;
		robot.enabled = false;
		body.position = p_position;
		body.rotation = Quaternion.LookRotation(-p_position);
		return robot;
	}
	#endregion

	#region Through the arena
	[Fact]
	public void LevelSpawnsItsTypesAtFreePointsAndTheNextStartsOnKills()
	{
		Play.InGame();
		LevelManager manager = LevelManager.instance;
		List<Robot1> known = Play.Robots();
		Assert.Equal(2, known.Count);
		Assert.All(known, r => Assert.Equal(EnemyType.ROBOT_1, r.type));

		// Each robot that appears stands at a spawn point that was free before this frame; the swings
		// go on until three kills, then four seconds more of the next level.
		int respawns = 0, after = 0;
		for(int frame = 0; frame < 60 * 30 && after < 60 * 4; frame++)
		{
			Input.SetButton("attack_1", manager.totalKilledEnemies < 3 && frame % 40 == 0);
			List<EnemySpawnPoint> free = new List<EnemySpawnPoint>(manager.spawnPoints).FindAll(p => !p.spawning);
			Runtime.Frame();
			foreach(Robot1 robot in Play.Robots())
			{
				if(known.Contains(robot))
					continue;
				Assert.Contains(free, p => p.transform.position == ((Component)robot).transform.position && p.spawning);
				known.Add(robot);
				respawns++;
			}
			if(manager.totalKilledEnemies < 3)
				Assert.Equal(0, manager.currentLevel);
			else
				after++;
		}
		Input.SetButton("attack_1", false);
		Assert.True(respawns > 4);
		Assert.Equal(1, manager.currentLevel);
		List<EnemyType> types = Play.Robots().ConvertAll(r => r.type);
		foreach(EnemyType type in new EnemyType[] { EnemyType.ROBOT_1, EnemyType.ROBOT_2, EnemyType.ROBOT_3, EnemyType.ROBOT_4 })
			Assert.Contains(type, types);
	}

	[Fact]
	public void RobotsChaseAcrossTheNavAreasWanderSurroundAndStrike()
	{
		Play.InGame();
		Hero hero = Play.hero;
		Environment environment = ActionEngine.instance.environment;
		List<NavArea> start = Play.Robots().ConvertAll(r => r.currentArea);

		// A long run in a wide square outpaces the robots until their chase runs out.
		string[] legs = { "Horizontal 1", "Vertical 1", "Horizontal -1", "Vertical -1" };
		bool wandered = false;
		for(int leg = 0; leg < 12 && !wandered; leg++)
		{
			Play.Do("axis Horizontal 0");
			Play.Do("axis Vertical 0");
			Play.Do("axis " + legs[leg % 4]);
			wandered = Until(() => Play.Robots().Exists(r => r.intention == EnemyActions.WANDER), leg == 0 ? 1.5f : 3);
		}
		Play.Do("axis Horizontal 0");
		Play.Do("axis Vertical 0");
		Assert.True(wandered);
		NavArea heroArea = environment.currentHeroArea;
		Assert.DoesNotContain(heroArea, start);

		float energy = hero.energy;
		Assert.True(Until(() => Play.Robots().Exists(r => r.intention == EnemyActions.SURROUND && r.currentArea == heroArea && r.insideAttackArea), 10));
		Assert.True(Until(() => hero.energy < energy, 5));
		Assert.Contains(Play.Robots(), r => r.intention == EnemyActions.ATTACK);

		// With the hero put behind the obstacle (3 wide, at x -10 z 10) a robot comes round it, never into it.
		hero.transform.position = new Vector3(-13, 0, 7);
		Func<Robot1, Vector3> at = r => ((Component)r).transform.position;
		bool inside = false;
		Assert.True(Until(() =>
		{
			inside |= Play.Robots().Exists(r => Mathf.Abs(at(r).x + 10) < 1.5f && Mathf.Abs(at(r).z - 10) < 1.5f);
			return Play.Robots().Exists(r => Vector3.Distance(at(r), hero.transform.position) < 2.6f);
		}, 8));
		Assert.False(inside);
	}

	[Fact]
	public void AHitPushesBackAndTheKillFallsIntoARagdollScoredAndFillingTheBar()
	{
		Play.InGame();
		Hero hero = Play.hero;
		Play.Wait(1);
		Play.Do("press attack_1");
		Robot1 robot = null;
		Assert.True(Until(() => (robot = Play.Robots().Find(r => r.intention == EnemyActions.HIT)) != null, 1));
		Assert.Equal(0.65f, robot.energy, 3);
		float distance = robot.distanceToTarget;
		Play.Wait(0.3f);
		Assert.True(robot.distanceToTarget > distance + 0.3f);

		SwingUntilKills(1);
		Assert.True(Count<Ragdoll>() > 0);
		Assert.True(ActionEngine.instance.scoreManager.score > 0);
		Assert.Equal(0.05f * LevelManager.instance.totalKilledEnemies, hero.specialBar, 3);
		Assert.True(Play.Logged("page: AchievementUnityComm.doUnityStat(202, 1)"));
		Assert.Equal(0, Count<LifePowerUp>());

		// Left to the robots' hits until low, the hero's next kills may leave a life power-up.
		Assert.True(Until(() => hero.energy < 0.4f, 20));
		for(int i = 0; i < 20 && Count<LifePowerUp>() == 0; i++)
		{
			Play.Do("press attack_1");
			Play.Wait(0.7f);
		}
		Assert.True(Count<LifePowerUp>() > 0);
	}

	[Fact]
	public void EnemyHitsLowerTheHeroOnTheHudUntilTheGameOverScreenShowsTheScore()
	{
		Play.InGame();
		Hero hero = Play.hero;
		AvatarMenu avatar = ActionEngine.instance.avatarMenu;
		SwingUntilKills(1);
		float energy = hero.energy;
		Assert.True(Until(() => hero.currentAction == HeroAction.HIT, 10));
		Assert.True(hero.energy < energy);
		Play.Wait(0.6f);
		Quaternion shown = Quaternion.Euler(34 - (1 - hero.energy) * 180, 270, 90);
		Assert.True(Vector3.Angle(shown * Vector3.forward, avatar._spriteArcoSlider.transform.forward) < 1);
		Assert.True(Vector3.Angle(shown * Vector3.forward, avatar._spriteArcoSliderNewLife.transform.forward) < 1);

		Assert.True(Until(() => ActionEngine.instance.gameState == GameStates.END, 40));
		Assert.Equal(0, hero.energy);
		Assert.Equal(HeroAction.DEAD, hero.currentAction);
		Play.Wait(3);
		int score = ActionEngine.instance.scoreManager.score;
		Assert.True(score > 0);
		Assert.True(Play.Drawn(string.Format("{0:00000}", score)));
		Assert.True(Play.Drawn("game_over_text"));
		Assert.Equal("trilha_game_over", ActionEngine.instance.trilhas.clip.name);
		Assert.True(ActionEngine.instance.trilhas.isPlaying);
	}

	[Fact]
	public void TryAgainReloadsTheArenaStraightIntoTheGame()
	{
		Play.InGame();
		Hero before = Play.hero;
		Assert.True(Until(() => ActionEngine.instance.gameState == GameStates.END, 40));
		Play.Wait(3);
		Play.ClickDrawn("bt_try_again_normal");
		Play.Wait(1);

		Assert.NotSame(before, Play.hero);
		Assert.Equal(GameStates.IN_GAME, ActionEngine.instance.gameState);
		Assert.Equal(1, Play.hero.energy);
		Assert.Equal(0, ActionEngine.instance.scoreManager.score);
		Assert.False(Play.Drawn("tInicial_background"));
		Assert.False(Play.Drawn("bt_try_again_normal"));
		Assert.True(LevelManager.instance.enabled);
		Assert.NotEmpty(Play.Robots());
		// The reloaded game ends as the first did, on a fresh game-over screen.
		Assert.True(Until(() => ActionEngine.instance.gameState == GameStates.END, 40));
		Play.Wait(3);
		Assert.True(Play.Drawn("bt_try_again_normal"));
	}

	[Fact]
	public void AgreggorDropsInAtThirtyFiveKillsFightsAndLeavesAtEnergyTwo()
	{
		Play.InGame();
		ActionEngine engine = ActionEngine.instance;
		Agregor boss = Find<Agregor>();
		Assert.Equal(EnemyActions.WAIT, boss.intention);
		// 35 kills take minutes: the count the boss waits on is set as they would leave it.
		LevelManager.instance.totalKilledEnemies = 35;
		float roll = 0;
		Until(() =>
		{
			roll = Mathf.Max(roll, Vector3.Angle(Vector3.up, Quaternion.Euler(0, 0, engine.gamePlayCamera.transform.eulerAngles.z) * Vector3.up));
			return boss.intention == EnemyActions.CHASE;
		}, 4);
		Assert.Equal(EnemyActions.CHASE, boss.intention);
		Assert.True(roll > 0.55f);
		Assert.True(Play.Drawn("text_get_ready"));
		Assert.Equal(0.7f, engine.chefaoTrack.audio.volume, 2);
		Assert.Equal(0, engine.gamePlayTrack.audio.volume, 2);

		// The fight from full energy, as the robots' blows before it fall at random: the A-B-C chain over
		// and over; the boss's own hit box landing on the hero counts as his strike.
		Hero hero = Play.hero;
		hero.energy = 1;
		GameObject melee = ((EnemyAttack)boss.attacks[0]).hitBoxes[0].gameObject;
		bool laughed = false, barShown = false;
		int strikes = 0;
		float left = 0;
		for(int frame = 0; frame < 60 * 40 && boss.intention != EnemyActions.GO_OUT; frame++)
		{
			float energy = hero.energy;
			left = boss.energy;
			int beat = frame % 53;
			Input.SetButton("attack_1", beat == 0 || beat == 6 || beat == 34);
			Input.SetButton("attack_2", beat == 22);
			Runtime.Frame();
			if(melee.active && hero.energy < energy)
				strikes++;
			laughed |= boss.audio.isPlaying && boss.audio.clip.name == "risada";
			if(!barShown && boss.energy < 6)
			{
				// A pause in the swings lets the bar settle: empty share (10 - energy) / 8 of its full scale.
				Input.SetButton("attack_1", false);
				Play.Wait(1.2f);
				Assert.Equal((10 - boss.energy) / 8 * 0.1926956f, boss.lifeBar.lifeTextureTransform.localScale.x, 3);
				barShown = true;
			}
		}
		Input.SetButton("attack_1", false);
		Assert.True(barShown);
		Assert.Equal(EnemyActions.GO_OUT, boss.intention);
		Assert.InRange(left, 2.01f, 2.35f);
		Assert.True(strikes > 1);
		Assert.True(hero.energy > 0);
		Assert.Equal(GameStates.IN_GAME, engine.gameState);
		Assert.True(laughed);
		Assert.Equal(1, Count<LifePowerUp>());
		Play.Wait(1.2f);
		Assert.True(Play.Drawn("text_aggregor_was_defeated"));
		Assert.Equal(0.5f, engine.gamePlayTrack.audio.volume, 2);
		Assert.Equal(0, engine.chefaoTrack.audio.volume, 2);
		Assert.True(Play.Logged("page: AchievementUnityComm.doUnityStat(100, 1)"));
		Play.Wait(2);
		Assert.Equal(EnemyActions.WAIT, boss.intention);
	}

	[Fact]
	public void TouchingALifePowerUpRestoresTheHero()
	{
		Play.InGame();
		Hero hero = Play.hero;
		Assert.True(Until(() => hero.energy < 0.4f, 20));
		for(int i = 0; i < 20 && Count<LifePowerUp>() == 0; i++)
		{
			Play.Do("press attack_1");
			Play.Wait(0.7f);
		}
		LifePowerUp powerUp = Find<LifePowerUp>();
		Assert.NotNull(powerUp);
		float energy = hero.energy;
		// The hero is run into it, steered each frame along the camera's axes.
		Until(() =>
		{
			Vector3 way = powerUp.transform.position - hero.transform.position;
			Input.SetAxis("Horizontal", Mathf.Clamp(way.x, -1, 1));
			Input.SetAxis("Vertical", Mathf.Clamp(way.z, -1, 1));
			return powerUp == null;
		}, 3);
		Play.Do("axis Horizontal 0");
		Play.Do("axis Vertical 0");
		Assert.True(powerUp == null);
		Assert.Equal(Mathf.Min(1, energy + 0.5f), hero.energy, 2);
	}
	#endregion

	#region Rules
	[Fact]
	public void LevelEnemyHasDiedScoresOneTheComboCountOrTwentyForTheBoss()
	{
		Play.InGame();
		Level level = LevelManager.instance.levels[0];
		ComboManager combo = ActionEngine.instance.comboManager;
		ScoreManager score = ActionEngine.instance.scoreManager;
		combo.count = 0;
		level.EnemyHasDied(EnemyType.ROBOT_1);
		Assert.Equal(1, score.score);
		combo.count = 4;
		level.EnemyHasDied(EnemyType.ROBOT_2);
		Assert.Equal(5, score.score);
		level.EnemyHasDied(EnemyType.AGREGOR);
		Assert.Equal(25, score.score);
		combo.count = 0;
		level.EnemyHasDied(EnemyType.AGREGOR);
		Assert.Equal(45, score.score);
		Assert.Equal(4, LevelManager.instance.totalKilledEnemies);
		Assert.Equal(0.2f, Play.hero.specialBar, 3);
	}

	[Fact]
	public void AgregorIgnoresHitWhileAttackingLeavingAlreadyHitOrWithinSevenSecondsOfTheLast()
	{
		Play.Arena();
		Agregor boss = Find<Agregor>();
		EnemyBehavior recoil = boss._behaviors[EnemyActions.HIT];
		boss.ChangeIntention(EnemyActions.HIT);
		Assert.Equal(EnemyActions.WAIT, boss.intention);
		Play.Wait(7.5f);
		boss.ChangeIntention(EnemyActions.ATTACK);
		boss.ChangeIntention(EnemyActions.HIT);
		Assert.Equal(EnemyActions.ATTACK, boss.intention);
		boss.ChangeIntention(EnemyActions.GO_OUT);
		boss.ChangeIntention(EnemyActions.HIT);
		Assert.Equal(EnemyActions.GO_OUT, boss.intention);
		boss.ChangeIntention(EnemyActions.WAIT);
		boss.ChangeIntention(EnemyActions.HIT);
		Assert.Equal(EnemyActions.HIT, boss.intention);
		Assert.True(recoil.enabled);

		// The recoil is held (its behaviour paused) past the 7 s window, so only "already hit" stands.
		recoil.enabled = false;
		Play.Wait(7.5f);
		boss.ChangeIntention(EnemyActions.HIT);
		Assert.False(recoil.enabled);
	}

	[Fact]
	public void AgregorMeleeAttackBacksIntoItsStrikeBandFromAHeroTooClose()
	{
		Play.Arena();
		Agregor boss = Find<Agregor>();
		Transform body = ((Component)boss).transform;
		GameObject melee = ((EnemyAttack)boss.attacks[0]).hitBoxes[0].gameObject;
		// Set-up: the boss 1.5 from the hero, nearer than his band of 1.8 to 2.2, free to move as his
		// arrival leaves him, and told to attack.
		body.position = Play.hero.transform.position + new Vector3(0, 0, 1.5f);
		boss.isKinematic = false;
		Runtime.Frame();
		boss.ChangeIntention(EnemyActions.ATTACK);
		Assert.True(Until(() => melee.active, 3));
		Assert.InRange(boss.distanceToTarget, 1.8f, 2.2f);
	}

	[Fact]
	public void ChaseOfAHeroWhereNoPathLeadsWalksOnAndRunsOut()
	{
		Play.InGame();
		List<Robot1> robots = Play.Robots();
		Assert.All(robots, r => Assert.Equal(EnemyActions.CHASE, r.intention));
		List<Vector3> from = robots.ConvertAll(r => ((Component)r).transform.position);
		// Set-up: the hero put on the floor's corner, outside every nav area (they end at 18).
		Play.hero.transform.position = new Vector3(19, 0, -19);
		Play.Wait(1);
		Assert.Null(ActionEngine.instance.environment.currentHeroArea);
		Assert.All(robots, r => Assert.True(Vector3.Distance(from[robots.IndexOf(r)], ((Component)r).transform.position) > 1));
		Assert.True(Until(() => robots.TrueForAll(r => r.intention != EnemyActions.CHASE), 9));
	}

	[Fact]
	public void BasicEnemyDamageOnceDeadIsIgnoredSoTheDeathIsReportedOnce()
	{
		Play.InGame();
		Robot1 robot = Play.Robots()[0];
		robot.Damage(1);
		robot.Damage(1);
		Assert.Equal(EnemyActions.DEAD, robot.intention);
		Assert.Equal(0, robot.energy);
		Assert.Equal(1, LevelManager.instance.totalKilledEnemies);
		Assert.Single(Play.log.FindAll(l => l.StartsWith("page: AchievementUnityComm.doUnityStat(202,")));
		Play.Wait(0.1f);
		Assert.Equal(1, Count<Ragdoll>());
	}

	[Fact]
	public void EnemyHitBoxHitsTheHeroOncePerSwingAndWhileHeAttacksOnlyAsAComboStopper()
	{
		Play.Arena();
		Hero hero = Play.hero;
		EnemyAttack melee = (EnemyAttack)Idle(EnemyType.ROBOT_1, new Vector3(0, 0, 2)).attacks[0];
		EnemyAttack stopper = (EnemyAttack)Idle(EnemyType.ROBOT_4, new Vector3(0, 0, -2)).attacks[0];
		Assert.False(melee.comboStopper);
		Assert.True(stopper.comboStopper);
		EnemyHitBox box = melee.hitBoxes[0], stopperBox = stopper.hitBoxes[0];
		box.currentAttack = melee;
		stopperBox.currentAttack = stopper;
		Runtime.Frame();

		box.gameObject.SetActiveRecursively(true);
		Play.Wait(1);
		Assert.Equal(0.9f, hero.energy, 3);
		// Out of the box and back in while it stays out: no second hit.
		hero.transform.position = new Vector3(5, 0, 0);
		Play.Wait(0.1f);
		hero.transform.position = Vector3.zero;
		Play.Wait(0.1f);
		Assert.Equal(0.9f, hero.energy, 3);
		box.gameObject.SetActiveRecursively(false);
		Runtime.Frame();
		box.gameObject.SetActiveRecursively(true);
		Play.Wait(1);
		Assert.Equal(0.8f, hero.energy, 3);

		// While the hero attacks only the combo stopper lands.
		box.gameObject.SetActiveRecursively(false);
		hero.currentAction = HeroAction.ATTACK;
		Runtime.Frame();
		box.gameObject.SetActiveRecursively(true);
		Runtime.Frame();
		Assert.Equal(0.8f, hero.energy, 3);
		stopperBox.gameObject.SetActiveRecursively(true);
		Runtime.Frame();
		Assert.Equal(0.7f, hero.energy, 3);
	}

	[Fact]
	public void EnemyMovingAttackLungesForwardThenBacksOff()
	{
		Play.Arena();
		BasicEnemy robot = LevelManager.instance.spawnPoints[0].Spawn(EnemyType.ROBOT_2);
		Transform body = ((Component)robot).transform;
		body.position = new Vector3(0, 0, 4);
		Runtime.Frame();
		robot.ChangeIntention(EnemyActions.ATTACK);
		Assert.IsType<EnemyMovingAttack>(robot.attacks[0]);
		Vector3 start = body.position;
		Play.Wait(0.25f);
		float lunge = start.z - body.position.z;
		Assert.True(lunge > 0.5f);
		Assert.True(Until(() => robot.intention != EnemyActions.ATTACK, 1));
		Assert.True(start.z - body.position.z < lunge - 0.2f);
	}

	[Fact]
	public void ProjectileAttackThrowsOneGrenadeThatExplodesOnTheHero()
	{
		Play.Arena();
		Hero hero = Play.hero;
		BasicEnemy robot = LevelManager.instance.spawnPoints[0].Spawn(EnemyType.ROBOT_3);
		((Component)robot).transform.position = new Vector3(0, 0, 4);
		Runtime.Frame();
		robot.ChangeIntention(EnemyActions.ATTACK);
		Assert.IsType<ProjectileAttack>(robot.attacks[0]);
		Assert.True(Until(() => Count<Grenade>() == 1, 0.2f));
		Assert.True(Until(() => robot.intention != EnemyActions.ATTACK, 1));
		Assert.Equal(1, Count<Grenade>());
		Assert.Equal(1, hero.energy);
		// It explodes where the hero stood when it was thrown, and hurts him.
		Assert.True(Until(() => Count<Grenade>() == 0, 1.5f));
		Play.Wait(0.1f);
		Assert.Equal(0.9f, hero.energy, 3);
		Assert.True(Vector3.Distance(Play.Spawned("Grenade(Clone)").transform.position, hero.transform.position) < 1);
	}

	[Fact]
	public void PathSolverSteersForTheObstacleExitNearestTheGoal()
	{
		Play.Arena();
		PathSolver solver = ((Chase)LevelManager.instance.spawnPoints[0].prefabs[0].GetComponent<Robot1>().behaviors[0]).pathSolver;
		Transform walker = new GameObject("Walker").transform;
		walker.position = new Vector3(-10, 0, 5);
		Vector3 origin = walker.position + Vector3.up * 0.3f;
		// The obstacle at (-10, 1, 10) stands between; its exits are 3 out on each diagonal.
		Vector3 goal = new Vector3(-12, 0, 16);
		Assert.True(Vector3.Angle(new Vector3(-13, 0, 13) - origin, solver.Solve(walker, goal).direction) < 1);
		goal = new Vector3(0, 0, 5);
		Assert.True(Vector3.Angle(goal - origin, solver.Solve(walker, goal).direction) < 1);

		// A wall without exits ahead of a walker facing +z, the goal behind it at the probes' height.
		walker.position = Vector3.zero;
		goal = new Vector3(0, 0.3f, 10);
		GameObject wall = new GameObject("Wall");
		wall.layer = Arena.OBSTACLE_LAYER;
		BoxCollider box = wall.AddComponent<BoxCollider>();
		// Only the right probe (1, 0, 1) meets it, on its face toward the walker: the goal direction
		// bends by that probe's reflection, (1, 0, -1), weighted by tan 135 degrees, to straight right.
		box.center = new Vector3(1.25f, 1, 1.5f);
		box.size = new Vector3(3.5f, 2, 1);
		Assert.True(Vector3.Angle(Vector3.right, solver.Solve(walker, goal).direction) < 1);
		// Both probes blocked after a call with the left one blocked alone: it sidesteps right, to the
		// side that was clear.
		box.center = new Vector3(-1.25f, 1, 1.5f);
		solver.Solve(walker, goal);
		box.center = new Vector3(0, 1, 1.5f);
		box.size = new Vector3(10, 2, 1);
		Assert.True(Vector3.Angle(Vector3.right, solver.Solve(walker, goal).direction) < 1);
	}
	#endregion
}

/*
 * Builds level 0 in code, one object at a time: the floor, GUI manager, both cameras, the hero
 * with his attack tree, the navigation grid, the environment, the enemy prefabs with their levels
 * and spawn points, the boss, the action engine and the HUD. It ends by handing every texture made
 * along the way to the GUI manager. Two name-keyed caches, reset at the start of Build, are shared
 * by all helpers. Clips must be registered through Clip before HeroState or EnemyState look them
 * up. Objects are created in the order their later references need.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds level 0, the arena, in code as the scene would hold it: the objects, their components and
/// the inspector values the scripts read, with blank placeholder art. Plays the host's part only.
/// </summary>
public static class Arena
{
	/// <summary>
	/// Layer numbers become masks by shifting, as in 1 &lt;&lt; NAV_LAYER = 256 and 1 &lt;&lt;
	/// HUD_LAYER = 1024. The HUD layer is the only one the GUI camera draws and the only one the
	/// main camera leaves out.
	/// </summary>
	public const int NAV_LAYER = 8;
	public const int OBSTACLE_LAYER = 9;
	public const int HUD_LAYER = 10;
	public const int FLOOR_LAYER = 11;

	/// <summary>
	/// One texture per name, filled by Texture. It is null until Build creates it, so calling
	/// Texture before Build throws NullReferenceException.
	/// </summary>
	private static Dictionary<string, Texture2D> _textures;
	/// <summary>
	/// One clip per name. HeroState, EnemyState and the surround and boss setups index it directly,
	/// so an unregistered name throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<string, AnimationClip> _clips;

	#region Placeholder art
	/// <summary>
	/// Returns the cached texture for the name, or makes one sized by the first matching name test.
	/// For example, "janela_dinamica_background" matches "background" and gets 900x500 before the
	/// button tests run. "bt_play_normal" gets 160x48, "janela_dinamica_bt_instructions" gets 32x32
	/// through "_bt_", and anything unmatched gets 128x64.
	/// </summary>
	private static Texture2D Texture(string p_name)
	{
		Texture2D texture;
		if(!_textures.TryGetValue(p_name, out texture))
		{
			int width = 128, height = 64;
			if(p_name.Contains("background") || p_name == "janela_instructions" || p_name == "instructions_img")
			{
				width = 900;
				height = 500;
			}
			else if(p_name.StartsWith("bt_"))
			{
				width = 160;
				height = 48;
			}
			else if(p_name.Contains("_button_") || p_name.Contains("_bt_"))
			{
				width = 32;
				height = 32;
			}
			else if(p_name == "blackdot")
			{
				width = 1;
				height = 1;
			}
			texture = new Texture2D(width, height);
			texture.name = p_name;
			// Caching under the name means repeated requests, such as "hud_numbers" for every
			// digit sprite, share one texture. The final GUIManager array therefore holds each
			// name once.
			_textures[p_name] = texture;
		}
		return texture;
	}

	/// <summary>
	/// Returns the cached clip for the name. The length from the first call wins, so a later
	/// request for the same name with another length still gets the first clip.
	/// </summary>
	private static AnimationClip Clip(string p_name, float p_length)
	{
		AnimationClip clip;
		if(!_clips.TryGetValue(p_name, out clip))
		{
			clip = new AnimationClip(p_name, p_length);
			_clips[p_name] = clip;
		}
		return clip;
	}

	/// <summary>
	/// Not cached: every call makes a separate AudioClip, even for a name already used.
	/// </summary>
	private static AudioClip Sound(string p_name)
	{
		AudioClip clip = new AudioClip();
		clip.name = p_name;
		return clip;
	}

	/// <summary>
	/// Registers each clip on a new Animation under the clip's own name, which is the name the
	/// states look up.
	/// </summary>
	private static Animation Animated(GameObject p_gameObject, params AnimationClip[] p_clips)
	{
		Animation animation = p_gameObject.AddComponent<Animation>();
		foreach(AnimationClip clip in p_clips)
			animation.AddClip(clip, clip.name);
		return animation;
	}
	#endregion

	#region Objects
	/// <summary>
	/// Copies the parent's layer only at creation time, so a parent's layer must be set before its
	/// children are made. The position is local, so it is relative to the parent when there is one.
	/// </summary>
	private static GameObject Make(string p_name, Transform p_parent, Vector3 p_localPosition)
	{
		GameObject gameObject = new GameObject(p_name);
		if(p_parent != null)
		{
			gameObject.transform.parent = p_parent;
			gameObject.layer = p_parent.gameObject.layer;
		}
		gameObject.transform.localPosition = p_localPosition;
		return gameObject;
	}

	/// <summary>
	/// The trigger flag separates solid volumes, such as the floor and the obstacle, from sensing
	/// volumes, such as the nav areas and hit boxes.
	/// </summary>
	private static BoxCollider Box(GameObject p_gameObject, Vector3 p_center, Vector3 p_size, bool p_trigger)
	{
		BoxCollider box = p_gameObject.AddComponent<BoxCollider>();
		box.center = p_center;
		box.size = p_size;
		box.isTrigger = p_trigger;
		return box;
	}

	/// <summary>
	/// Puts the behaviour on its own child object named p_name and leaves it disabled.
	/// </summary>
	private static T Behaviour<T>(Transform p_parent, string p_name) where T : MonoBehaviour
	{
		T behaviour = Make(p_name, p_parent, Vector3.zero).AddComponent<T>();
		behaviour.enabled = false;
		return behaviour;
	}

	/// <summary>
	/// Each call builds a new effect root with an AutoDestroy timer and turns it into a prefab. Two
	/// effects with the same name are still separate prefabs.
	/// </summary>
	private static GameObject Effect(string p_name, float p_time)
	{
		GameObject effect = Make(p_name, null, Vector3.zero);
		effect.AddComponent<AutoDestroy>().time = p_time;
		Runtime.ToPrefab(effect);
		return effect;
	}
	#endregion

	/// <summary>Level 0. Objects are made in an order that lets every Start find what it needs.</summary>
	public static void Build()
	{
		// Fresh caches on every Build. Without them, textures from an earlier build would reach
		// the GUIManager array, and stale clips would be returned.
		_textures = new Dictionary<string, Texture2D>();
		_clips = new Dictionary<string, AnimationClip>();

		GameObject floor = Make("Floor", null, Vector3.zero);
		floor.layer = FLOOR_LAYER;
		// The box is centred 0.5 below the origin with height 1, so it spans y from -1 to 0 and
		// its top is the ground at y = 0, over 40 by 40 units.
		Box(floor, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), false);

		GUIManager guiManager = BuildGUIManager();
		Camera guiCamera = BuildGUICamera();
		// The hero comes before the main camera, which aims at his position, and before the
		// environment, which stores his Hero component.
		GameObject hero = BuildHero();
		ArenaCamera arenaCamera = BuildMainCamera(hero.transform);
		NavGraph graph = BuildNavigation();

		GameObject environmentObject = Make("Environment", null, Vector3.zero);
		environmentObject.AddComponent<AudioSource>();
		Environment environment = environmentObject.AddComponent<Environment>();
		environment.hero = hero.GetComponent<Hero>();
		environment.currentStageGraph = graph;
		environment.navAreaCheckMask = 1 << NAV_LAYER;
		environment.explosionDelay = 10;
		environment.explosionSounds = new AudioClip[] { Sound("explosion") };

		// The life power-up prefab is built before the robots and the boss because each of them
		// keeps a reference to it.
		GameObject lifePowerUp = BuildLifePowerUp();
		BuildLevels(lifePowerUp);
		BuildAgreggor(lifePowerUp, arenaCamera.GetComponent<Camera>());

		// The combo manager exists before the engine so the engine can be given it.
		GameObject comboObject = Make("ComboManager", null, Vector3.zero);
		ComboManager comboManager = comboObject.AddComponent<ComboManager>();

		GameObject engineObject = Make("ActionEngine", null, Vector3.zero);
		ActionEngine engine = engineObject.AddComponent<ActionEngine>();
		engine.gamePlayCamera = arenaCamera;
		engine.environment = environment;
		engine.comboManager = comboManager;
		engine.gamePlayTrack = Track("GamePlayTrack");
		engine.chefaoTrack = Track("ChefaoTrack");
		engine.ambientSound = Track("AmbientSound");
		engine.trilhaMenu = Sound("trilha_menu");
		engine.trilhaGameOver = Sound("trilha_game_over");
		// A single arrival point, 6 units along +z from the arena centre.
		engine.bossArrivePositions = new Transform[] { Make("BossArrive", null, new Vector3(0, 0, 6)).transform };

		// The HUD is built after the engine because it fills in the engine's avatar, hits and
		// points fields.
		BuildHUD(engine, guiCamera);

		// Every name that GUIManager.GetTexture is asked for, made before GUIManager starts.
		foreach(string name in new string[] { "background_historia1", "background_historia2", "blackdot", "bt_continue_normal", "bt_continue_over", "bt_play_normal", "bt_play_normal_history", "bt_play_over", "bt_play_over_history", "bt_try_again_normal", "bt_try_again_over", "combo_unlocked", "game_over_text", "instructions_background", "instructions_img", "janela_dinamica_background", "janela_dinamica_background_tras", "janela_dinamica_bt_instructions", "janela_dinamica_bt_instructions_over", "janela_dinamica_bt_moves_list", "janela_dinamica_bt_moves_list_over", "janela_dinamica_button_down_normal", "janela_dinamica_button_down_over", "janela_dinamica_button_fechar_normal", "janela_dinamica_button_fechar_over", "janela_dinamica_button_up_normal", "janela_dinamica_button_up_over", "janela_dinamica_circle", "janela_dinamica_circle_brilho_luz", "janela_dinamica_circle_glow", "janela_dinamica_janela_direita", "janela_dinamica_janela_esquerda", "janela_dinamica_slider", "janela_instructions", "lista_combos", "lista_combos_inativo", "tInicial_background", "text_aggregor_was_defeated", "text_but_he_will_come_back", "text_defeat_agreggor", "text_get_ready" })
			Texture(name);
		// Zero-pads below ten: i = 9 gives "combo09" and i = 10 gives "combo10", for combo01
		// through combo13.
		for(int i = 1; i <= 13; i++)
			Texture("combo" + (i >= 10 ? "" : "0") + i);
		// Takes every texture created during Build, the HUD and hit-state ones included, not only
		// the names listed above.
		guiManager.textures = new List<Texture2D>(_textures.Values).ToArray();
	}

	private static GUIManager BuildGUIManager()
	{
		GUIManager guiManager = Make("GUIManager", null, Vector3.zero).AddComponent<GUIManager>();
		guiManager.updateGui = true;
		// Three fonts, each made from a name string.
		guiManager.fonts = new Font[] { new Font("DieppeBold Oblique_13"), new Font("DieppeBold Oblique_20"), new Font("DieppeBold Oblique_30") };
		return guiManager;
	}

	/// <summary>
	/// Makes a looping AudioSource at volume 0 with a clip named after the track, then adds the
	/// SoundNode last, once the source exists.
	/// </summary>
	private static SoundNode Track(string p_name)
	{
		GameObject track = Make(p_name, null, Vector3.zero);
		AudioSource source = track.AddComponent<AudioSource>();
		source.clip = Sound(p_name);
		source.loop = true;
		source.volume = 0;
		return track.AddComponent<SoundNode>();
	}

	#region Cameras and HUD
	private static Camera BuildGUICamera()
	{
		// The camera sits 1000 units below the arena, beside the HUD root, so the two setups share
		// no space.
		GameObject cameraObject = Make("GUICamera", null, new Vector3(0, -1000, -10));
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		// The orthographic size is half the view height, so 250 shows 500 units vertically. Depth
		// 1 draws it after the main camera's default depth of 0, and its mask shows only layer 10.
		camera.orthographicSize = 250;
		camera.depth = 1;
		camera.cullingMask = 1 << HUD_LAYER;
		return camera;
	}

	private static ArenaCamera BuildMainCamera(Transform p_hero)
	{
		// With the hero at the origin, this start point equals offSet below, so the follow has no
		// jump on its first frame.
		GameObject cameraObject = Make("MainCamera", null, new Vector3(0, 8, -10));
		cameraObject.tag = "MainCamera";
		cameraObject.transform.LookAt(p_hero.position + Vector3.up);
		Camera camera = cameraObject.AddComponent<Camera>();
		// ~(1 << 10) keeps every layer except the HUD's, so HUD elements appear only through the
		// GUI camera.
		camera.cullingMask = ~(1 << HUD_LAYER);
		ArenaCamera arenaCamera = cameraObject.AddComponent<ArenaCamera>();
		arenaCamera.follow = true;
		arenaCamera.space = Space.World;
		arenaCamera.smooth = 5;
		arenaCamera.offSet = new Vector3(0, 8, -10);
		arenaCamera.targetToFollow = p_hero;
		arenaCamera.targetToLook = p_hero;
		arenaCamera.lookAt = true;
		arenaCamera.lookSmooth = 5;
		arenaCamera.camera = camera;
		return arenaCamera;
	}

	/// <summary>A HUD element on the GUI camera's layer, placed by initialPixelInset from the top left.</summary>
	private static T HUD<T>(string p_name, Transform p_parent, float p_left, float p_top, Vector2 p_size, params string[] p_textures) where T : GUI3DElement
	{
		// Up to three textures go, in order, into _MainTex, _OverTex and _AuxTex. A fourth would
		// index past slots and throw IndexOutOfRangeException.
		GameObject element = Make(p_name, p_parent, Vector3.zero);
		element.layer = HUD_LAYER;
		Renderer renderer = element.AddComponent<Renderer>();
		string[] slots = { "_MainTex", "_OverTex", "_AuxTex" };
		for(int i = 0; i < p_textures.Length; i++)
			renderer.sharedMaterial.SetTexture(slots[i], Texture(p_textures[i]));
		// The collider matches the element's pixel size, with a depth of 1.
		Box(element, Vector3.zero, new Vector3(p_size.x, p_size.y, 1), false);
		T hud = element.AddComponent<T>();
		hud.alignHorizontal = GUI3DAlignmentHorizontal.LEFT;
		hud.alignVertical = GUI3DAlignmentVertical.TOP;
		// The top offset is negated so it counts downward: left 760 and top 30 become an inset of
		// (760, -30, 0).
		hud.initialPixelInset = new Vector3(p_left, -p_top, 0);
		return hud;
	}

	private static void BuildHUD(ActionEngine p_engine, Camera p_guiCamera)
	{
		// The HUD root sits at y = -1000 like the GUI camera. Its layer is set before any child is
		// made, so Make copies HUD_LAYER into the menu objects.
		Transform hud = Make("HUD", null, new Vector3(0, -1000, 0)).transform;
		hud.gameObject.layer = HUD_LAYER;
		// Each digit is 20 by 30. Multi-digit readouts step 20 to the right, for example the hits
		// at 400, 420 and 440 and the points at 160 through 240.
		Vector2 digit = new Vector2(20, 30);

		AvatarMenu avatar = Make("AvatarMenu", hud, Vector3.zero).AddComponent<AvatarMenu>();
		avatar._spriteNumberLevel = HUD<GUI3DSprite>("NumberLevel", hud, 90, 70, digit, "hud_numbers");
		// Yellow avatar and both arcs share the 80x80 slot at 50,50, stacked on the same spot.
		avatar._spriteYellowAvatar = HUD<GUI3DSprite>("YellowAvatar", hud, 50, 50, new Vector2(80, 80), "hud_avatar");
		avatar._spriteArcoSlider = HUD<GUI3DSprite>("ArcoSlider", hud, 50, 50, new Vector2(80, 80), "hud_arco");
		avatar._spriteArcoSliderNewLife = HUD<GUI3DSprite>("ArcoSliderNewLife", hud, 50, 50, new Vector2(80, 80), "hud_arco_new");
		// Normal, over and aux textures fill the three material slots; the two new-level textures
		// are separate fields.
		ButtonInterrogation help = HUD<ButtonInterrogation>("ButtonInterrogation", hud, 760, 30, new Vector2(30, 30), "bt_help_normal", "bt_help_over", "bt_help_aux");
		help.textureNewLevelNormal = Texture("bt_help_new_level_normal");
		help.textureNewLevelOver = Texture("bt_help_new_level_over");
		avatar._buttonInterrogation = help;
		p_engine.avatarMenu = avatar;

		HitsMenu hits = Make("HitsMenu", hud, Vector3.zero).AddComponent<HitsMenu>();
		hits._centenaPoints = HUD<GUI3DSprite>("HitsCentena", hud, 400, 120, digit, "hud_numbers");
		hits._dezenaPoints = HUD<GUI3DSprite>("HitsDezena", hud, 420, 120, digit, "hud_numbers");
		hits._unidadePoints = HUD<GUI3DSprite>("HitsUnidade", hud, 440, 120, digit, "hud_numbers");
		hits._textComboHits = HUD<GUI3DSprite>("TextComboHits", hud, 490, 120, new Vector2(60, 30), "hud_combo_hits");
		hits._hitStatesSprites = HUD<GUI3DSprite>("HitStates", hud, 450, 160, new Vector2(120, 40), "hud_hit_state");
		hits._splash = HUD<GUI3DSprite>("Splash", hud, 450, 120, new Vector2(160, 60), "hud_splash");
		// Four hit-state textures, one per name in the order given.
		hits.hitStates = new Texture2D[] { Texture("hit_state_15"), Texture("hit_state_20"), Texture("hit_state_30"), Texture("hit_state_40") };
		p_engine.hits = hits;

		PointsMenu points = Make("PointsMenu", hud, Vector3.zero).AddComponent<PointsMenu>();
		points._firtsPoints = HUD<GUI3DSprite>("Points1", hud, 160, 30, digit, "hud_numbers");
		points._secPoints = HUD<GUI3DSprite>("Points2", hud, 180, 30, digit, "hud_numbers");
		points._thirdPoints = HUD<GUI3DSprite>("Points3", hud, 200, 30, digit, "hud_numbers");
		points._fortPoints = HUD<GUI3DSprite>("Points4", hud, 220, 30, digit, "hud_numbers");
		points._fifthPoints = HUD<GUI3DSprite>("Points5", hud, 240, 30, digit, "hud_numbers");
		p_engine.pointsMenu = points;

		// The sound button gets an extra off texture. The fullscreen and exit buttons need nothing
		// beyond their three slots.
		ButtonSound sound = HUD<ButtonSound>("ButtonSound", hud, 800, 30, new Vector2(30, 30), "bt_sound_normal", "bt_sound_over", "bt_sound_aux");
		sound.textureButtonOff = Texture("bt_sound_off");
		HUD<ButtonFullScreen>("ButtonFullScreen", hud, 840, 30, new Vector2(30, 30), "bt_fullscreen_normal", "bt_fullscreen_over", "bt_fullscreen_aux");
		HUD<ButtonExit>("ButtonExit", hud, 880, 30, new Vector2(30, 30), "bt_exit_normal", "bt_exit_over", "bt_exit_aux");
	}
	#endregion

	#region Navigation
	/// <summary>A 3x3 grid of connected nav areas over the floor, and one obstacle.</summary>
	private static NavGraph BuildNavigation()
	{
		// The layer is set before the areas are made, so every NavArea inherits NAV_LAYER. That
		// layer is what the environment's navAreaCheckMask tests.
		GameObject graphObject = Make("NavGraph", null, Vector3.zero);
		graphObject.layer = NAV_LAYER;
		NavGraph graph = graphObject.AddComponent<NavGraph>();
		NavArea[,] areas = new NavArea[3, 3];
		for(int x = 0; x < 3; x++)
		{
			for(int z = 0; z < 3; z++)
			{
				// Centres at -12, 0 and 12 on x and z, with 12-unit squares, cover 36 by 36 units
				// inside the 40 by 40 floor. Names join both indices, so x = 0 and z = 2 gives
				// "NavArea02".
				GameObject area = Make("NavArea" + x + z, graphObject.transform, new Vector3((x - 1) * 12, 0, (z - 1) * 12));
				Box(area, Vector3.zero, new Vector3(12, 0.2f, 12), true);
				areas[x, z] = area.AddComponent<NavArea>();
				areas[x, z].connections = new List<NavArea>();
			}
		}
		// Links only the four side neighbours. A corner gets 2, an edge 3 and the centre 4, and
		// each link is added from both ends, so every connection runs both ways.
		for(int x = 0; x < 3; x++)
		{
			for(int z = 0; z < 3; z++)
			{
				if(x > 0) areas[x, z].connections.Add(areas[x - 1, z]);
				if(x < 2) areas[x, z].connections.Add(areas[x + 1, z]);
				if(z > 0) areas[x, z].connections.Add(areas[x, z - 1]);
				if(z < 2) areas[x, z].connections.Add(areas[x, z + 1]);
			}
		}

		GameObject obstacleObject = Make("Obstacle", null, new Vector3(-10, 1, 10));
		obstacleObject.layer = OBSTACLE_LAYER;
		// The box is 2 tall, centred at y = 1, so it stands on the ground at x = -10, z = 10. That
		// point lies in the NavArea02 square.
		Box(obstacleObject, Vector3.zero, new Vector3(3, 2, 3), false);
		Obstacle obstacle = obstacleObject.AddComponent<Obstacle>();
		// Escape points sit 3 out on both axes and 1 down, at ground level: world (-7,0,13),
		// (-13,0,13), (-7,0,7) and (-13,0,7).
		obstacle.escapePoints = new Transform[]
		{
			Make("Escape1", obstacleObject.transform, new Vector3(3, -1, 3)).transform,
			Make("Escape2", obstacleObject.transform, new Vector3(-3, -1, 3)).transform,
			Make("Escape3", obstacleObject.transform, new Vector3(3, -1, -3)).transform,
			Make("Escape4", obstacleObject.transform, new Vector3(-3, -1, -3)).transform
		};
		return graph;
	}

	private static PathSolver Solver()
	{
		// A new solver per call, so each chase and wander state holds its own instance.
		PathSolver solver = new PathSolver();
		// Two probe directions, forward-right and forward-left on the ground plane, each reaching
		// 2 units. Both are tested against the obstacle layer mask, 1 << 9 = 512.
		solver.directionsToSee = new Vector3[] { new Vector3(1, 0, 1), new Vector3(-1, 0, 1) };
		solver.viewDistance = new float[] { 2, 2 };
		solver.obstacleLayer = 1 << OBSTACLE_LAYER;
		return solver;
	}
	#endregion

	#region Hero
	private static GameObject BuildHero()
	{
		GameObject heroObject = Make("Hero", null, Vector3.zero);
		heroObject.tag = "Player";
		CharacterController controller = heroObject.AddComponent<CharacterController>();
		// Centre 1 and height 2 put the capsule from y = 0 to 2, with the feet on the floor top.
		controller.center = new Vector3(0, 1, 0);
		controller.height = 2;
		controller.radius = 0.5f;
		heroObject.AddComponent<AudioSource>();

		GameObject model = Make("Model", heroObject.transform, Vector3.zero);
		// Every clip the hero states name is registered here, before the HeroState calls below
		// read them from _clips.
		Animation animation = Animated(model, Clip("idle", 1), Clip("run", 0.8f), Clip("jump", 0.8f), Clip("in_air", 1), Clip("land", 0.3f), Clip("hit", 0.5f), Clip("evade", 0.5f), Clip("dead", 1.5f), Clip("attack_a", 0.6f), Clip("attack_b", 0.6f), Clip("attack_c", 0.6f), Clip("attack_d", 0.6f), Clip("fire", 0.6f), Clip("special", 0.8f));
		GameObject shadow = Make("BlobShadow", model.transform, Vector3.zero);
		shadow.AddComponent<BlobShadow>().layer = 1 << FLOOR_LAYER;

		GameObject hitBoxObject = Make("HitBox", heroObject.transform, Vector3.zero);
		// Centre z 1.5 and depth 3 make the hit box reach from the hero's position to 3 units
		// ahead, 4 wide and 2 tall.
		Box(hitBoxObject, new Vector3(0, 1, 1.5f), new Vector3(4, 2, 3), true);
		HeroHitBox hitBox = hitBoxObject.AddComponent<HeroHitBox>();
		Transform firePoint = Make("FirePoint", heroObject.transform, new Vector3(0, 1, 1)).transform;

		Hero hero = heroObject.AddComponent<Hero>();
		hero.gravity = -20;
		hero.jumpPower = 2;
		hero.height = 2;
		hero.radius = 0.5f;
		hero._energy = 1;
		// Thirteen score thresholds, one per entry, in ascending order.
		hero.scorePerLevel = new int[] { 5, 15, 30, 50, 80, 120, 170, 230, 300, 400, 500, 650, 800 };
		hero.model = model;
		hero.accelerationReferences = Make("AccelerationReferences", heroObject.transform, Vector3.zero);
		hero.attackSounds = new AudioClip[] { Sound("attack") };

		Transform behaviors = Make("Behaviors", heroObject.transform, Vector3.zero).transform;
		HeroState<HeroIdle>(behaviors, HeroAction.IDLE, "idle");
		HeroState<HeroRun>(behaviors, HeroAction.RUN, "run").speed = 6;
		HeroState<HeroJump>(behaviors, HeroAction.JUMP, "jump").speed = 6;
		HeroState<HeroInAir>(behaviors, HeroAction.IN_AIR, "in_air").speed = 6;
		HeroState<HeroLand>(behaviors, HeroAction.LAND, "land").landAudio = Sound("land");
		HeroState<HeroHit>(behaviors, HeroAction.HIT, "hit");
		HeroEvade evade = HeroState<HeroEvade>(behaviors, HeroAction.EVADE, "evade");
		evade.speed = 10;
		evade.emiters = new ParticleEmitter[] { evade.gameObject.AddComponent<ParticleEmitter>() };
		evade.referenceAnimation = animation;
		HeroState<HeroDead>(behaviors, HeroAction.DEAD, "dead").referenceAnimation = animation;

		// Behaviors holds one behaviour a child for each action; the chained attacks sit under
		// the first attack, the only ATTACK among them.
		HeroAttack attackA = HeroState<HeroAttack>(behaviors, HeroAction.ATTACK, "attack_a");
		// The later attacks are made as children of attack A's object rather than directly under
		// Behaviors.
		Transform attacks = attackA.transform;
		HeroAttack attackB = HeroState<HeroAttack>(attacks, HeroAction.ATTACK, "attack_b");
		HeroAttack attackC = HeroState<HeroAttack>(attacks, HeroAction.ATTACK, "attack_c");
		HeroAttack strongBlow = HeroState<HeroAttack>(attacks, HeroAction.ATTACK, "attack_d");
		// Renamed after creation. Otherwise it would share the type-name "HeroAttack" that
		// HeroState gives the other attack objects.
		strongBlow.name = "StrongBlow4_lv_4";
		HeroFireAttack fire = HeroState<HeroFireAttack>(attacks, HeroAction.ATTACK, "fire");
		HeroAttack special1 = HeroState<HeroAttack>(attacks, HeroAction.ATTACK, "special");
		// The two specials and the special fire all use the same "special" clip instance, because
		// Clip returns the cached one.
		HeroAttack special2 = HeroState<HeroAttack>(attacks, HeroAction.ATTACK, "special");
		HeroFireAttack specialFire = HeroState<HeroFireAttack>(attacks, HeroAction.ATTACK, "special");
		GameObject fireBall = BuildFireBall();
		// Shared defaults for all eight attacks: hit frames 10 to 20, power 0.35, no exits or
		// visual effects, and the shared hero hit box. Each gets its own hit-effect prefab because
		// Effect builds a new one per call.
		foreach(HeroAttack attack in new HeroAttack[] { attackA, attackB, attackC, strongBlow, fire, special1, special2, specialFire })
		{
			attack.referenceAnimation = animation;
			attack.startHitFrame = 10;
			attack.endHitFrame = 20;
			attack.power = 0.35f;
			attack.exitMoves = new AttackNode[0];
			attack.visualEffects = new VisualEffect[0];
			attack.hitEffect = Effect("HitEffect", 0.5f);
			attack.hitBoxes = new HeroHitBox[] { hitBox };
		}
		attackA.cameraZoom = 0.8f;
		attackA.shakeCamera = true;
		attackA.shakeAmount = 1;
		attackA.shakeTimes = 4;
		attackA.shakeFrame = 12;
		// The combo chain: A leads to B on ATTACK_1, B to C on ATTACK_2, and C to the strong blow
		// on ATTACK_1. The last node alone carries availableAtLevel 1; the rest carry -1.
		attackA.exitMoves = new AttackNode[] { Node(Buttons.ATTACK_1, HeroAttackState.PRE_HIT, CancelationType.BUFFER, attackB, -1) };
		attackB.exitMoves = new AttackNode[] { Node(Buttons.ATTACK_2, HeroAttackState.POST_HIT, CancelationType.INSTANT, attackC, -1) };
		attackC.exitMoves = new AttackNode[] { Node(Buttons.ATTACK_1, HeroAttackState.POST_HIT, CancelationType.INSTANT, strongBlow, 1) };
		// This runs after the shared loop, so it replaces the melee hit boxes it gave both fire
		// attacks with an empty array. Each fire attack then launches the one fireball prefab from
		// FirePoint at frame 12.
		foreach(HeroFireAttack fireAttack in new HeroFireAttack[] { fire, specialFire })
		{
			fireAttack.hitBoxes = new HeroHitBox[0];
			fireAttack.autoAimRange = 15;
			FireAttack launch = new FireAttack();
			launch.projectile = fireBall;
			launch.frame = 12;
			launch.startPoint = firePoint;
			fireAttack.fireAttacks = new FireAttack[] { launch };
		}
		// Both melee specials get power 1, above the 0.35 default. Only the first gets the burst
		// effect at frame 5.
		special1.power = special2.power = 1;
		VisualEffect burst = new VisualEffect();
		burst.frame = 5;
		burst.effect = Effect("SpecialEffect", 1);
		special1.visualEffects = new VisualEffect[] { burst };

		// Three entry nodes map one button each. The special set uses INSTANT cancels where the
		// normal set buffers.
		hero.attacks = new AttackNode[] { Node(Buttons.ATTACK_1, HeroAttackState.PRE_HIT, CancelationType.BUFFER, attackA, -1), Node(Buttons.ATTACK_2, HeroAttackState.PRE_HIT, CancelationType.BUFFER, attackB, -1), Node(Buttons.FIRE_ATTACK, HeroAttackState.PRE_HIT, CancelationType.BUFFER, fire, -1) };
		hero.specialAttacks = new AttackNode[] { Node(Buttons.ATTACK_1, HeroAttackState.PRE_HIT, CancelationType.INSTANT, special1, -1), Node(Buttons.ATTACK_2, HeroAttackState.PRE_HIT, CancelationType.INSTANT, special2, -1), Node(Buttons.FIRE_ATTACK, HeroAttackState.PRE_HIT, CancelationType.INSTANT, specialFire, -1) };
		return heroObject;
	}

	private static T HeroState<T>(Transform p_parent, HeroAction p_action, string p_clip) where T : HeroBehavior
	{
		// The object is named after the type, for example "HeroRun". If p_clip was never
		// registered, _clips[p_clip] throws KeyNotFoundException.
		T behaviour = Behaviour<T>(p_parent, typeof(T).Name);
		behaviour.gameObject.AddComponent<AudioSource>();
		behaviour.action = p_action;
		behaviour.animationClip = _clips[p_clip];
		return behaviour;
	}

	/// <summary>
	/// Copies its five arguments into a new node, with no checks.
	/// </summary>
	private static AttackNode Node(Buttons p_button, HeroAttackState p_state, CancelationType p_type, HeroAttack p_attack, int p_level)
	{
		AttackNode node = new AttackNode();
		node.button = p_button;
		node.state = p_state;
		node.type = p_type;
		node.attack = p_attack;
		node.availableAtLevel = p_level;
		return node;
	}

	private static GameObject BuildFireBall()
	{
		GameObject fireBall = Make("FireBall", null, Vector3.zero);
		// A 0.3-radius trigger sphere on a gravity-free rigidbody. A single prefab is shared by
		// both fire attacks.
		SphereCollider sphere = fireBall.AddComponent<SphereCollider>();
		sphere.radius = 0.3f;
		sphere.isTrigger = true;
		fireBall.AddComponent<Rigidbody>().useGravity = false;
		FireBall ball = fireBall.AddComponent<FireBall>();
		ball.initializeActive = true;
		ball.destructable = true;
		ball.deathTime = 2;
		ball.destructionEffect = Effect("FireExplosion", 0.5f);
		Runtime.ToPrefab(fireBall);
		return fireBall;
	}
	#endregion

	#region Enemies
	private static GameObject BuildLifePowerUp()
	{
		GameObject powerUp = Make("LifePowerUp", null, Vector3.zero);
		// A 0.5-radius trigger. Its target tag "Player" is the tag BuildHero gives the hero.
		SphereCollider sphere = powerUp.AddComponent<SphereCollider>();
		sphere.radius = 0.5f;
		sphere.isTrigger = true;
		LifePowerUp life = powerUp.AddComponent<LifePowerUp>();
		life.valueEffect = 0.5f;
		life.targetTag = "Player";
		life.pickUpEffect = Effect("PickUpEffect", 0.5f);
		Runtime.ToPrefab(powerUp);
		return powerUp;
	}

	private static void BuildLevels(GameObject p_lifePowerUp)
	{
		// Casts 0 to 3 to EnemyType to build one robot prefab each. BuildRobot names them Robot1
		// to Robot4 from the same number.
		GameObject[] robots = new GameObject[4];
		for(int i = 0; i < robots.Length; i++)
			robots[i] = BuildRobot((EnemyType)i, p_lifePowerUp);

		GameObject managerObject = Make("LevelManager", null, Vector3.zero);
		LevelManager manager = managerObject.AddComponent<LevelManager>();
		// The first level needs 3 kills and spawns ROBOT_1 twice. The second needs 1000 kills and
		// spawns one of each robot type.
		manager.levels = new Level[] { Level(managerObject.transform, 3, EnemyType.ROBOT_1, 2), Level(managerObject.transform, 1000, EnemyType.ROBOT_1, 1, EnemyType.ROBOT_2, 1, EnemyType.ROBOT_3, 1, EnemyType.ROBOT_4, 1) };
		Vector3[] points = { new Vector3(-4, 0, 6), new Vector3(4, 0, 6), new Vector3(0, 0, 9), new Vector3(-8, 0, 4), new Vector3(8, 0, 4) };
		manager.spawnPoints = new EnemySpawnPoint[points.Length];
		for(int i = 0; i < points.Length; i++)
		{
			EnemySpawnPoint point = Make("SpawnPoint" + i, null, points[i]).AddComponent<EnemySpawnPoint>();
			// A 180-degree yaw turns each spawner toward -z. Every point has z of 4 or more, so
			// they all face back toward the arena centre.
			point.transform.rotation = Quaternion.Euler(0, 180, 0);
			// All five spawn points share the same prefab array.
			point.prefabs = robots;
			point.spawnRate = 2;
			manager.spawnPoints[i] = point;
		}
	}

	/// <summary>
	/// Reads the spawn arguments as type and count pairs: four pairs give 8 values and 4 entries.
	/// An odd last value is ignored, and a swapped pair throws InvalidCastException on the unboxing
	/// casts.
	/// </summary>
	private static Level Level(Transform p_parent, int p_enemiesToKill, params object[] p_spawn)
	{
		Level level = Make("Level", p_parent, Vector3.zero).AddComponent<Level>();
		level.enemiesToKill = p_enemiesToKill;
		level.enemiesToSpawn = new EnemiesToSpawn[p_spawn.Length / 2];
		for(int i = 0; i < level.enemiesToSpawn.Length; i++)
		{
			level.enemiesToSpawn[i] = new EnemiesToSpawn();
			level.enemiesToSpawn[i].type = (EnemyType)p_spawn[i * 2];
			level.enemiesToSpawn[i].number = (int)p_spawn[i * 2 + 1];
		}
		return level;
	}

	/// <summary>The body, model, ragdoll and behaviours that every robot and the boss share.</summary>
	private static T Enemy<T>(GameObject p_root) where T : BasicEnemy
	{
		// The capsule spans y 0 to 2 with radius 0.5, like the hero. The enemy component is added
		// last, once the body, collider and audio are in place.
		p_root.tag = "Enemy";
		p_root.AddComponent<Rigidbody>();
		CapsuleCollider capsule = p_root.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 1, 0);
		capsule.height = 2;
		capsule.radius = 0.5f;
		p_root.AddComponent<AudioSource>();
		return p_root.AddComponent<T>();
	}

	private static S EnemyState<S>(Transform p_behaviors, EnemyActions p_action, string p_clip) where S : EnemyBehavior
	{
		// Named after the state type, like HeroState. It fails in the same way on a clip name
		// missing from _clips.
		S behaviour = Behaviour<S>(p_behaviors, typeof(S).Name);
		behaviour.gameObject.AddComponent<AudioSource>();
		behaviour.action = p_action;
		behaviour.animationClip = _clips[p_clip];
		return behaviour;
	}

	private static EnemyHitBox EnemyHitBox(Transform p_parent, Vector3 p_center, Vector3 p_size)
	{
		// A trigger box under p_parent, so the hit volume moves with it.
		GameObject hitBoxObject = Make("EnemyHitBox", p_parent, Vector3.zero);
		Box(hitBoxObject, p_center, p_size, true);
		return hitBoxObject.AddComponent<EnemyHitBox>();
	}

	/// <summary>
	/// Shared enemy attack defaults: hit frames 10 to 25, power 0.1 and delay 1. The box centred
	/// 1.5 ahead with depth 2 covers 0.5 to 2.5 in front. Each call adds a new hit box to the root.
	/// </summary>
	private static T Attack<T>(Transform p_behaviors, Transform p_root, string p_clip) where T : EnemyAttack
	{
		T attack = EnemyState<T>(p_behaviors, EnemyActions.ATTACK, p_clip);
		attack.startHitFrame = 10;
		attack.endHitFrame = 25;
		attack.power = 0.1f;
		attack.attackDelay = 1;
		attack.hitEffect = Effect("EnemyHitEffect", 0.5f);
		attack.hitTimeAudio = Sound("enemy_hit_time");
		attack.hitBoxes = new EnemyHitBox[] { EnemyHitBox(p_root, new Vector3(0, 1, 1.5f), new Vector3(1.5f, 2, 2)) };
		return attack;
	}

	private static GameObject BuildRobot(EnemyType p_type, GameObject p_lifePowerUp)
	{
		// The name counts from 1: type value 0 becomes "Robot1". Every type uses the Robot1
		// component, and the switch below sets what differs.
		GameObject root = Make("Robot" + ((int)p_type + 1), null, Vector3.zero);
		GameObject model = Make("Model", root.transform, Vector3.zero);
		Animated(model, Clip("robot_walk", 1), Clip("robot_back", 1), Clip("robot_side", 1), Clip("robot_hit", 0.5f), Clip("robot_die", 1), Clip("robot_attack", 1));
		// The main bone sits 1 above the model's origin and is handed to the death state.
		Transform mainBone = Make("MainBone", model.transform, new Vector3(0, 1, 0)).transform;
		Transform behaviors = Make("Behaviors", root.transform, Vector3.zero).transform;
		Robot1 robot = Enemy<Robot1>(root);
		robot.model = model;
		robot.type = p_type;
		robot.actionRadius = 6;
		robot.power = 0.2f;
		robot.distanceToKeep = 2;
		robot.energy = 1;
		robot.lifePowerUp = p_lifePowerUp;
		robot.powerUpChance = 0.5f;

		// Chase and wander each get their own PathSolver from Solver().
		Chase chase = EnemyState<Chase>(behaviors, EnemyActions.CHASE, "robot_walk");
		chase.pathSolver = Solver();
		chase.speed = 3;
		chase.chaseRate = 8;
		Surround surround = EnemyState<Surround>(behaviors, EnemyActions.SURROUND, "robot_walk");
		// Surround keeps separate forward, backward and side clips, all taken from the cache
		// registered just above.
		surround.walkForward = _clips["robot_walk"];
		surround.walkBackwards = _clips["robot_back"];
		surround.walkRight = _clips["robot_side"];
		surround.speed = 1.5f;
		surround.obstacleLayer = 1 << OBSTACLE_LAYER;
		Wander wander = EnemyState<Wander>(behaviors, EnemyActions.WANDER, "robot_walk");
		wander.pathSolver = Solver();
		wander.speed = 2;
		wander.wanderRate = 3;
		EnemyHitted hitted = EnemyState<EnemyHitted>(behaviors, EnemyActions.HIT, "robot_hit");
		hitted.hitSounds = new AudioClip[] { Sound("robot_hit") };
		hitted.speed = 2;
		EnemyDie die = EnemyState<EnemyDie>(behaviors, EnemyActions.DEAD, "robot_die");
		// Each robot builds its own ragdoll prefab.
		die.ragdoll = BuildRagdoll();
		die.mainBone = mainBone;
		// The attack is kept out of behaviors and stored in robot.attacks after the switch.
		robot.behaviors = new EnemyBehavior[] { chase, surround, wander, hitted, die };

		EnemyAttack attack;
		switch(p_type)
		{
			case EnemyType.ROBOT_2:
				EnemyMovingAttack moving = Attack<EnemyMovingAttack>(behaviors, root.transform, "robot_attack");
				moving.fwdSpeed = 4;
				// The backward speed is negative, unlike the positive forward speed; the frame
				// values run in rising order from 5 to 50.
				moving.rwdSpeed = -2;
				moving.frameStart = 5;
				moving.frameChange = 20;
				moving.restartFrame = 30;
				moving.stopFrame = 50;
				attack = moving;
			break;
			case EnemyType.ROBOT_3:
				ProjectileAttack throwing = Attack<ProjectileAttack>(behaviors, root.transform, "robot_attack");
				throwing.grenade = new FireAttack();
				throwing.grenade.projectile = BuildGrenade();
				throwing.grenade.frame = 15;
				// The grenade leaves from 2 above the root and 0.5 ahead.
				throwing.grenade.startPoint = Make("GrenadePoint", root.transform, new Vector3(0, 2, 0.5f)).transform;
				attack = throwing;
			break;
			// The default branch serves ROBOT_1 and ROBOT_4 alike; only ROBOT_4 gets comboStopper.
			default:
				attack = Attack<EnemyAttack>(behaviors, root.transform, "robot_attack");
				attack.comboStopper = p_type == EnemyType.ROBOT_4;
			break;
		}
		robot.attacks = new EnemyBehavior[] { attack };
		// Only the finished robot becomes a prefab, after its attack is in place.
		Runtime.ToPrefab(root);
		return root;
	}

	private static GameObject BuildRagdoll()
	{
		GameObject ragdoll = Make("Ragdoll", null, Vector3.zero);
		ragdoll.AddComponent<Rigidbody>();
		ragdoll.AddComponent<AudioSource>();
		Ragdoll body = ragdoll.AddComponent<Ragdoll>();
		body.hitSounds = new AudioClip[] { Sound("ragdoll") };
		// Each ragdoll gets its own death-effect prefab.
		body.deathEffect = Effect("DeathEffect", 0.5f);
		Runtime.ToPrefab(ragdoll);
		return ragdoll;
	}

	private static GameObject BuildGrenade()
	{
		GameObject grenadeObject = Make("Grenade", null, Vector3.zero);
		grenadeObject.AddComponent<Rigidbody>();
		// A 0.2 sphere on a rigidbody. AutoDestroy removes the grenade after 3 seconds.
		grenadeObject.AddComponent<SphereCollider>().radius = 0.2f;
		grenadeObject.AddComponent<AudioSource>();
		grenadeObject.AddComponent<AutoDestroy>().time = 3;
		Grenade grenade = grenadeObject.AddComponent<Grenade>();
		grenade.travelTime = 1;
		grenade.explosionSounds = new AudioClip[] { Sound("grenade") };
		// The 3x3x3 trigger box is a child of the grenade, so it travels with it.
		grenade.hitBox = EnemyHitBox(grenadeObject.transform, Vector3.zero, new Vector3(3, 3, 3));
		Runtime.ToPrefab(grenadeObject);
		return grenadeObject;
	}

	/// <summary>Agreggor waits in the scene, parked out of play, until the kills call him.</summary>
	private static void BuildAgreggor(GameObject p_lifePowerUp, Camera p_mainCamera)
	{
		// Placed at (100, 100, 100), far outside the 40 by 40 floor. Unlike the robots, the boss
		// is never made a prefab, so this one instance stays in the scene.
		GameObject root = Make("Agreggor", null, new Vector3(100, 100, 100));
		GameObject model = Make("Model", root.transform, Vector3.zero);
		Animated(model, Clip("boss_idle", 1), Clip("boss_fall", 1), Clip("boss_land", 1), Clip("boss_walk", 1), Clip("boss_hit", 0.5f), Clip("boss_attack", 2.5f), Clip("boss_go_out", 1));
		Transform behaviors = Make("Behaviors", root.transform, Vector3.zero).transform;

		// The life bar sits 3 above the root, at the top of the 3-high capsule set below. It keeps
		// the main camera.
		GameObject lifeObject = Make("AgreggorLife", root.transform, new Vector3(0, 3, 0));
		AgreggorLife life = lifeObject.AddComponent<AgreggorLife>();
		life.lifeTextureTransform = Make("LifeTexture", lifeObject.transform, Vector3.zero).transform;
		life.mainCamera = p_mainCamera;

		Agregor boss = Enemy<Agregor>(root);
		// His own size: touching the hero (radius 0.5) his centre stands 2 from the hero's, in his strike band.
		CapsuleCollider capsule = root.GetComponent<CapsuleCollider>();
		// Centre 1.5 and height 3 put the capsule from the ground to y = 3, replacing Enemy's
		// default 0 to 2.
		capsule.center = new Vector3(0, 1.5f, 0);
		capsule.height = 3;
		capsule.radius = 1.5f;
		boss.model = model;
		boss.type = EnemyType.AGREGOR;
		boss.actionRadius = 6;
		boss.distanceToKeep = 2;
		boss.energy = 10;
		boss.lifePowerUp = p_lifePowerUp;
		boss.lifeBar = life;
		boss.risadas = new AudioClip[] { Sound("risada") };
		// Ground testing is switched on, and its mask is the floor layer, 1 << 11 = 2048.
		boss.calculateGround = true;
		boss.groundTester = new GroundTester();
		boss.groundTester.layerMask = 1 << FLOOR_LAYER;

		AgregorWait wait = EnemyState<AgregorWait>(behaviors, EnemyActions.WAIT, "boss_idle");
		AgregorArrive arrive = EnemyState<AgregorArrive>(behaviors, EnemyActions.ARRIVE, "boss_fall");
		arrive.gameObject.AddComponent<AudioSource>();
		arrive.arrivingClip = _clips["boss_land"];
		arrive.arriveEffect = Effect("ArriveEffect", 1);
		Chase chase = EnemyState<Chase>(behaviors, EnemyActions.CHASE, "boss_walk");
		chase.pathSolver = Solver();
		chase.speed = 3;
		chase.chaseRate = 8;
		AgregorSurround surround = EnemyState<AgregorSurround>(behaviors, EnemyActions.SURROUND, "boss_walk");
		EnemyHitted hitted = EnemyState<EnemyHitted>(behaviors, EnemyActions.HIT, "boss_hit");
		hitted.hitSounds = new AudioClip[] { Sound("boss_hit") };
		AgregorGoOut goOut = EnemyState<AgregorGoOut>(behaviors, EnemyActions.GO_OUT, "boss_go_out");
		Wander wander = EnemyState<Wander>(behaviors, EnemyActions.WANDER, "boss_walk");
		wander.pathSolver = Solver();
		wander.speed = 2;
		wander.wanderRate = 3;
		// Seven behaviours for the boss, where each robot has five; the melee attack is held
		// separately in attacks.
		boss.behaviors = new EnemyBehavior[] { wait, arrive, chase, surround, hitted, goOut, wander };

		AgregorMeleeAttack melee = Attack<AgregorMeleeAttack>(behaviors, root.transform, "boss_attack");
		// The attack distance of 2 equals distanceToKeep above.
		melee.attackDistance = 2;
		melee.approachAnimation = _clips["boss_walk"];
		melee.comboStopper = true;
		boss.attacks = new EnemyBehavior[] { melee };
	}
	#endregion
}

/*
 * Tests game components one at a time, each in a level of its own built through Level, which loads
 * the scene and runs one frame before any check. Time then advances through Runtime.Frame, either
 * singly or through Frames, which can call a step such as an Update or a Move before every frame.
 * Make and GUICamera build the objects. The GUI tests share the static stage and tween list, so
 * they empty them first or remove what they add in a finally block.
 */
using System.Collections.Generic;
using com.aquiris.gui;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;
using com.aquiris.system;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts the arena does not hold, each through its own public calls on objects built in a level
/// of their own.
/// </summary>
public class PartsTests
{
	/// <summary>Level 0 holding only what p_build makes, woken as a loaded scene, one frame run.</summary>
	private static void Level(System.Action p_build)
	{
		// Restores normal time speed, so this test's scaled time does not depend on what an
		// earlier test set.
		Time.timeScale = 1;
		Runtime.SetLevel(0, p_build);
		Runtime.LoadLevel(0);
		Runtime.Frame();
	}

	/// <summary>
	/// Runs as many frames as fit in p_seconds at the fixed step, rounded to the nearest count, and
	/// calls p_each before each one. With a 0.02 step, 0.5 seconds would be 25 frames, and a
	/// duration under half a step runs none.
	/// </summary>
	private static void Frames(float p_seconds, System.Action p_each = null)
	{
		for(int i = Mathf.RoundToInt(p_seconds / Time.fixedDeltaTime); i > 0; i--)
		{
			if(p_each != null)
				p_each();
			Runtime.Frame();
		}
	}

	/// <summary>
	/// Parents first and then sets the position, so p_position is always a world position, even
	/// under a moved parent.
	/// </summary>
	private static GameObject Make(string p_name, Vector3 p_position, Transform p_parent = null)
	{
		GameObject gameObject = new GameObject(p_name);
		gameObject.transform.parent = p_parent;
		gameObject.transform.position = p_position;
		return gameObject;
	}

	/// <summary>
	/// An orthographic camera 250 units in half-height that draws only p_layer, so GUI elements on
	/// that layer are placed by it.
	/// </summary>
	private static Camera GUICamera(int p_layer)
	{
		Camera camera = Make("GUICamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 250;
		camera.cullingMask = 1 << p_layer;
		return camera;
	}

	[Fact]
	public void CubeFieldPushesAndTurnsTheFollowCameraOnlyWhileInside()
	{
		FollowCamera camera = null;
		GameObject fieldObject = null;
		Level(delegate
		{
			camera = Make("Camera", Vector3.zero).AddComponent<FollowCamera>();
			camera.follow = true;
			camera.smooth = 5;
			camera.targetToFollow = Make("Target", Vector3.zero).transform;
			fieldObject = Make("Field", Vector3.zero);
		});
		Transform cameraTransform = ((Component)camera).transform;
		// The field is built in code and started by hand on its host object, so its Update runs
		// only when the test calls it.
		CubeField field = new CubeField();
		field.dimensions = new Vector3(4, 4, 4);
		field.smooth = 2;
		field.influenceDirection = Vector3.right;
		field.influenceRotation = new Vector3(0, 90, 0);
		AtractableNode node = new AtractableNode();
		node.trigger = cameraTransform;
		node.bodies = new GameObject[] { cameraTransform.gameObject };
		field.structures = new AtractableNode[] { node };
		field.Start(fieldObject);

		// One update, with the camera inside the 4-unit cube at the origin, hands the field's
		// smooth of 2 to the camera in place of its own 5.
		field.Update();
		Assert.Equal(2, camera.smooth);
		// Three seconds inside push the camera about 1 unit along Vector3.right and turn it to the
		// 90 degree yaw of influenceRotation.
		Frames(3, field.Update);
		Assert.InRange(cameraTransform.position.x, 0.9f, 1.01f);
		Assert.Equal(90, cameraTransform.eulerAngles.y, 1);

		// With the field 100 units away the camera is outside, and three more seconds bring it
		// back near x 0, facing forward.
		fieldObject.transform.position = new Vector3(100, 0, 0);
		Frames(3, field.Update);
		Assert.InRange(cameraTransform.position.x, -0.01f, 0.1f);
		Assert.Equal(0, Vector3.Angle(Vector3.forward, cameraTransform.forward), 1);
	}

	private static PathPlayer Walker(string p_name, PathType p_type, Vector3 p_start, params Vector3[] p_nodes)
	{
		// Each point becomes a child of one nodes object, in the order given; the checks below
		// rely on that order for the path.
		Transform nodes = Make(p_name + "Nodes", Vector3.zero).transform;
		foreach(Vector3 point in p_nodes)
			Make("Node", point, nodes);
		GameObject body = Make(p_name, p_start);
		// Gravity is off, so the body stays on the plane of its nodes, all at y 0.
		body.AddComponent<Rigidbody>().useGravity = false;
		PathPlayer player = body.AddComponent<PathPlayer>();
		player.nodesFather = nodes;
		player.pathType = p_type;
		return player;
	}

	[Fact]
	public void PathPlayerMovesBothWaysAlongItsNodes()
	{
		PathPlayer linear = null, curve = null;
		Level(delegate
		{
			// The line starts halfway along its first segment, from the origin to (10,0,0), before
			// a corner toward z 10; the curve starts on its middle node, the peak at (5,0,5).
			linear = Walker("Linear", PathType.LINEAR, new Vector3(5, 0, 0), Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10));
			curve = Walker("Curve", PathType.CATMULL_ROM, new Vector3(5, 0, 5), Vector3.zero, new Vector3(5, 0, 5), new Vector3(10, 0, 0));
		});
		Transform line = ((Component)linear).transform, bend = ((Component)curve).transform;

		// Move steers once; the caller moves the body every frame, as input would.
		Frames(1, delegate { linear.Move(1); curve.Move(1); });
		// One second forward takes the line from x 5 to about 6 on the x axis. The curve goes past
		// the peak and starts down, so z falls below 4.9 while the body stays within 0.05 of its
		// projection on the path.
		Assert.Equal(6, line.position.x, 1);
		Assert.Equal(0, line.position.z, 2);
		Assert.InRange(bend.position.x, 5.5f, 6.1f);
		Assert.True((curve.path.Project(bend.position).point - bend.position).magnitude < 0.05f);
		Assert.True(bend.position.z < 4.9f);

		// Backward is toward the segment's start node, and back along the curve over its peak.
		Frames(2, delegate { linear.Move(-1); curve.Move(-1); });
		// Two seconds back from x 6 give x 4 on the first segment.
		Assert.Equal(4, line.position.x, 1);
		Assert.InRange(bend.position.x, 3.9f, 4.6f);
		Assert.True((curve.path.Project(bend.position).point - bend.position).magnitude < 0.05f);

		// At the inner node the line turns the corner, forward and back.
		Frames(8, delegate { linear.Move(1); });
		// Eight seconds from x 4 cover the 6 units to the corner at (10,0,0) and more than 1.5
		// along the segment toward (10,0,10). Four seconds back return round the corner, below x
		// 8.5.
		Assert.True(line.position.z > 1.5f);
		Frames(4, delegate { linear.Move(-1); });
		Assert.True(line.position.x < 8.5f);
	}

	[Fact]
	public void FollowerFollowsTheChosenAxesWithOffsetsInsideItsClamps()
	{
		Transform target = null;
		Follower follower = null;
		Level(delegate
		{
			target = Make("Target", Vector3.zero).transform;
			follower = Make("Follower", new Vector3(0, 7, 0)).AddComponent<Follower>();
			follower.target = target;
			follower.followX = follower.followZ = true;
			follower.offsetX = 1;
			follower.offsetY = 3;
			follower.offsetZ = -2;
			follower.constrainedX = true;
			follower.minX = -3;
			follower.maxX = 3;
		});
		// Only X and Z follow; Y keeps its start of 7, so offsetY never shows. Target (1,5,4)
		// gives x 1+1 = 2 and z 4-2 = 2.
		target.position = new Vector3(1, 5, 4);
		Runtime.Frame();
		Assert.Equal(new Vector3(2, 7, 2), follower.transform.position);
		// Here x would be 11 but clamps to maxX 3; z is -4-2 = -6, since Z has no clamp.
		target.position = new Vector3(10, 5, -4);
		Runtime.Frame();
		Assert.Equal(new Vector3(3, 7, -6), follower.transform.position);
	}

	[Fact]
	public void BillboardFacesTheCameraBlobShadowLiesOnTheGroundAutoDestroyRemoves()
	{
		Transform billboard = null, blob = null;
		GameObject effect = null;
		Level(delegate
		{
			GameObject camera = Make("MainCamera", new Vector3(0, 5, -10));
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			GameObject floor = Make("Floor", Vector3.zero);
			floor.layer = 11;
			BoxCollider box = floor.AddComponent<BoxCollider>();
			// A centre at -0.5 and height 1 put the floor's top face at y 0, on layer 11, the only
			// layer in the blob's mask.
			box.center = new Vector3(0, -0.5f, 0);
			box.size = new Vector3(40, 1, 40);
			billboard = Make("Billboard", new Vector3(2, 0, 0)).transform;
			billboard.gameObject.AddComponent<Billboard>();
			blob = Make("Blob", Vector3.zero, Make("Character", new Vector3(3, 2, 1)).transform).transform;
			blob.gameObject.AddComponent<BlobShadow>().layer = 1 << 11;
			effect = Make("Effect", Vector3.zero);
			effect.AddComponent<AutoDestroy>().time = 0.5f;
		});
		Runtime.Frame();
		Assert.True(Vector3.Distance((new Vector3(0, 5, -10) - billboard.position).normalized, billboard.forward) < 0.001f);
		// The blob under the character at (3,2,1) is dropped onto the floor, 0.05 above its top.
		Assert.True(Vector3.Distance(new Vector3(3, 0.05f, 1), blob.position) < 0.001f);

		// The 0.5 second AutoDestroy leaves the object alive at 0.4 seconds and has removed it by
		// 0.6, when the reference compares equal to null.
		Frames(0.4f);
		Assert.True(effect != null);
		Frames(0.2f);
		Assert.True(effect == null);
	}

	[Fact]
	public void GUI3DTextShowsItsInitialTextThenWhatIsSet()
	{
		GUI3DText text = null;
		Level(delegate
		{
			GUICamera(10);
			GameObject element = Make("Text", Vector3.zero);
			element.layer = 10;
			element.AddComponent<TextMesh>();
			text = element.AddComponent<GUI3DText>();
			text.textInitial = "Score";
		});
		// The initial text is in the mesh after Level's frame; a set text shows after one more
		// frame and reads back the same.
		TextMesh mesh = text.GetComponent<TextMesh>();
		Assert.Equal("Score", mesh.text);
		text.text = "42";
		Runtime.Frame();
		Assert.Equal("42", mesh.text);
		Assert.Equal("42", text.text);
	}

	[Fact]
	public void GUI3DElement_PlacedByTheCameraDrawingItsLayerAndAgainWhenTheScreenResizes()
	{
		Transform element = null;
		Level(delegate
		{
			// A perspective camera that draws every other layer comes first.
			Make("MainCamera", new Vector3(0, 0, -50)).AddComponent<Camera>().cullingMask = ~(1 << 10);
			GUICamera(10);
			GameObject sprite = Make("Sprite", Vector3.zero);
			sprite.layer = 10;
			sprite.AddComponent<Renderer>();
			GUI3DSprite hud = sprite.AddComponent<GUI3DSprite>();
			hud.alignHorizontal = GUI3DAlignmentHorizontal.LEFT;
			hud.alignVertical = GUI3DAlignmentVertical.TOP;
			hud.initialPixelInset = new Vector3(100, -50, 0);
			element = sprite.transform;
		});
		// 100 px from the left and 50 from the top of 900x500, on a 250-high orthographic view.
		Assert.True(Vector3.Distance(new Vector3(-350, 200, 0), element.position) < 0.01f);
		try
		{
			Screen.width = 1000;
			Runtime.Frame();
			// At 1000 wide the left edge lies at -500 world units, so the element sits at -500 +
			// 100 = -400, with y unchanged.
			Assert.True(Vector3.Distance(new Vector3(-400, 200, 0), element.position) < 0.01f);
		}
		finally
		{
			// Restores the 900 pixel width, so later tests see the screen this one started with.
			Screen.width = 900;
		}
	}

	[Fact]
	public void SmoothFollowerLeadsByPredictionAndTheTrailFades()
	{
		Level(delegate { });
		// The two followers differ only in the second argument, which the test name calls
		// prediction.
		SmoothFollower plain = new SmoothFollower(0.3f, 0), predicted = new SmoothFollower(0.3f, 1);
		Vector3 target = Vector3.zero;
		// Passing true puts each follower straight on the target, here the origin, as the last
		// check shows with (0,0,9).
		plain.Update(target, Time.deltaTime, true);
		predicted.Update(target, Time.deltaTime, true);
		System.Action step = delegate
		{
			// The target moves 2 units a second along x, one fixed step per call.
			target += new Vector3(2, 0, 0) * Time.fixedDeltaTime;
			plain.Update(target, Time.fixedDeltaTime);
			predicted.Update(target, Time.fixedDeltaTime);
		};
		step();
		Vector3 first = plain.GetPosition();
		Frames(2, step);
		// Smoothed: the first step moves only a little; unpredicted it trails a moving target,
		// predicted it keeps up.
		Assert.InRange(first.x, 1e-6f, 0.01f);
		// After about two seconds the plain follower trails by more than 1 unit, while the
		// predicted one stays within 0.25.
		Assert.InRange(plain.GetPosition().x, 1, target.x - 1);
		Assert.InRange(predicted.GetPosition().x, target.x - 0.25f, target.x + 0.25f);
		Assert.Equal(new Vector3(0, 0, 9), plain.Update(new Vector3(0, 0, 9), Time.deltaTime, true));

		TrajectoryVisualizer trail = new TrajectoryVisualizer(Color.red, 2);
		for(int i = 0; i < 4; i++)
			trail.AddPoint(i, new Vector3(i, 0, 0));
		trail.Render();
		// The point at time 0 is older than 2 before the newest and dropped; alpha falls with age squared.
		Assert.Equal(new Vector3[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) }, GL.vertices);
		// The window of 2 keeps times 1 to 3. Each segment takes the alpha of its older end, 1
		// minus (age/2) squared: from time 1, age 2, alpha 0; from time 2, age 1, alpha 1 - 0.25 =
		// 0.75.
		Assert.Equal(new float[] { 0, 0, 0.75f, 0.75f }, GL.colors.ConvertAll(c => c.a));
		Assert.Equal(1, GL.colors[2].r);
	}

	[Fact]
	public void FrameworkManagerStepsTimersAndTweensAndDisplaysTheStage()
	{
		// The stage and the tween list are static, so both are emptied first, leaving only this
		// probe and tween.
		GUIManager.ClearStage();
		ByteTween.CancelAll();
		Level(delegate { Make("Framework", Vector3.zero).AddComponent<FrameworkManager>(); });
		Texture2D texture = new Texture2D(10, 10);
		texture.name = "probe";
		GUISprite probe = new GUISprite(texture);
		GUIStage.stage.AddChild(probe);
		try
		{
			bool called = false;
			// A linear tween of x to 100 over 1 second is half run after 0.5 seconds, so x lands
			// near 50.
			ByteTween.Add(probe, "x", 100f, 1, 0, LinearEase.Ease);
			// Both timers fire at 0.25 seconds, inside the half second run, setting y to 40 and
			// the flag.
			Timer.TimedAttrib(0.25f, probe, "y", 40);
			Timer.TimedFunction(0.25f, delegate { called = true; });
			Frames(0.5f);
			Assert.True(called);
			GUIDrawn drawn = GUI.drawn.Find(d => d.what == "probe");
			Assert.InRange(drawn.rect.x, 45, 55);
			Assert.Equal(40, drawn.rect.y);
		}
		finally
		{
			// Taking the probe off the stage keeps it out of what later tests see drawn.
			GUIStage.stage.RemoveChild(probe);
		}
	}

	[Fact]
	public void CharacterShadowHelperForwardsItsCameraEventsToTheShadowAbove()
	{
		CharacterShadow shadow = null;
		Camera eye = null;
		Level(delegate
		{
			GameObject character = Make("Character", Vector3.zero);
			shadow = character.AddComponent<CharacterShadow>();
			// The camera is a child of the character, so the helper's events reach the
			// CharacterShadow on its parent.
			eye = Make("ShadowCamera", Vector3.up, character.transform).AddComponent<Camera>();
			eye.gameObject.AddComponent<CharacterShadowHelper>();
		});
		Runtime.Frame();
		// Level ran one frame and this is the second, so one pre-cull and one post-render per
		// frame give 2 of each.
		Assert.Equal(2, shadow.preCulls);
		Assert.Equal(2, shadow.postRenders);

		// A disabled camera does not render.
		eye.enabled = false;
		Runtime.Frame();
		Assert.Equal(2, shadow.postRenders);
	}

	[Fact]
	public void EventDispatcherGivesEveryListenerEachEventWithItsArguments()
	{
		EventDispatcher<string> dispatcher = new EventDispatcher<string>();
		List<string> got = new List<string>();
		// With no listeners the dispatch records nothing.
		dispatcher.Dispatch("unheard");
		dispatcher.AddListener(delegate(string p_event, object[] p_args) { got.Add("a " + p_event + " " + string.Join(",", p_args)); });
		dispatcher.AddListener(delegate(string p_event, object[] p_args) { got.Add("b " + p_event + " " + p_args.Length); });
		dispatcher.Dispatch("hit", 3, "robot");
		dispatcher.Dispatch("end");
		// Listeners run in the order added, each for every event. With no arguments the array is
		// empty, so a joins it to an empty string and b counts 0.
		Assert.Equal(new string[] { "a hit 3,robot", "b hit 2", "a end ", "b end 0" }, got);
	}

	[Fact]
	public void TelaHistoria2ContinueDispatchesCloseHistory()
	{
		Play.Arena();
		TelaHistoria2 story = new TelaHistoria2();
		int closed = 0;
		// Counts close-history events from the screen.
		story.AddListener((int)ScreenEvents.CLOSE_HISTORY, delegate { closed++; });
		GUIStage.stage.AddChild(story);
		try
		{
			// A short wait lets the stage draw the screen before its button is clicked by texture
			// name.
			Play.Wait(0.1f);
			Assert.True(Play.Drawn("background_historia2"));
			Assert.Equal(0, closed);
			Play.ClickDrawn("bt_play_normal_history");
			// One click dispatches the event exactly once.
			Assert.Equal(1, closed);
		}
		finally
		{
			// Taking the story screen off the shared stage keeps it out of later tests.
			GUIStage.stage.RemoveChild(story);
		}
	}
}

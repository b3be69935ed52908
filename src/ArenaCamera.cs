/*
 * Defers to FollowCamera's LateUpdate only while the game is IN_GAME.
 */
using UnityEngine;

public class ArenaCamera: FollowCamera {
	public override void LateUpdate ()
	{
		GameStates state = ActionEngine.instance.gameState;

		if ( state != GameStates.IN_GAME ) {
			return;
		}

		base.LateUpdate ();

	}
}

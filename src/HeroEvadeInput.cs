using UnityEngine;

/// <summary>
/// The evade input half of Hero: a double tap of an arrow key dodges in that direction, turned by
/// the gameplay camera as the run state turns the axes.
/// </summary>
public partial class Hero
{
	void EvadeInputControl()
	{
		// Every combo is updated on every call, so each one sees every frame.
		bool left = leftCombo.Update();
		bool right = rightCombo.Update();
		bool up = upCombo.Update();
		bool down = downCombo.Update();
		
		Vector3 direction;
		if(left)
			direction = Vector3.left;
		else if(right)
			direction = Vector3.right;
		else if(up)
			direction = Vector3.forward;
		else if(down)
			direction = Vector3.back;
		else
			return;
		
		evadeDirection = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(direction);
		evadeDirection.y = 0;
		evadeDirection.Normalize();
		
		ChangeAction(HeroAction.EVADE);
	}
}

/*
 * Gives static managers their Unity callbacks from one scene object: GUI drawing in OnGUI,
 * projectiles in FixedUpdate, and timers, input and tweens in Update, in that order.
 */
using UnityEngine;
using System;

using com.aquiris.manager;
using com.aquiris.com.aquiris.manager;
using com.aquiris.motion.tween;
using com.aquiris.gui;

public class FrameworkManager : MonoBehaviour
{
	#region Core Methods
	void  Start()
	{
		Debug.Log(this.gameObject.name);
	}
	#endregion

	#region On GUI Method
	void  OnGUI()
	{
		GUIStage.Display();
	}
	#endregion

	#region FixedUpdate Method
	void  FixedUpdate()
	{
		ProjectileManager.FixedUpdate();
	}
	#endregion

	#region Update Method
	void  Update()
	{
		// Only the timer update is guarded, so its exception is logged and the later managers
		// still run; an exception from any later one skips the rest for that frame.
		try
        {
			TimerManager.Update();
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

		InputLogManager.Update();
		InputComboManager.Update();
		ByteTween.Update();
    }
    #endregion
}

/*
 * Counts repeated presses of one key. Update must be called every frame, and it returns true on
 * the press that reaches times, provided each gap is at most delay seconds.
 */
using UnityEngine;

public class KeyCombo 
{
	private KeyCode code;
	private int times;
	private float delay;
	
	private bool pressed;
	private float timer;
	private int counter;
	
	public KeyCombo(KeyCode p_code, int p_times, float p_delay)
	{
		code = p_code;
		times = p_times;
		delay = p_delay;
	}
	
	public bool Update()
	{
		if(Input.GetKeyDown(code))
		{
			if(!pressed)
			{
				pressed = true;
				counter++;
				timer = 0;
			}
			else if(timer <= delay)
			{
				counter++;
				timer = 0;
				if(counter == times)
				{
					timer = 0;
					counter = 0;
					pressed = false;
					return true;
				}
			}
		}
		
		// With times 2 and delay 0.2, presses 0.15 s apart return true on the second press. After
		// a 0.25 s gap, the count resets first, so the second press starts a new count.
		if(timer > delay)
		{
			counter = 0;
			pressed = false;
			timer = 0;
		}
		
		timer += Time.deltaTime;
		
		return false;
	}
}

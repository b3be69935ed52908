/*
 * Fades the attached AudioSource to a target volume over time via a coroutine, starting playback
 * first.
 */
using System.Collections;

using UnityEngine;

[AddComponentMenu("Sound/Sound Node")]
[RequireComponent (typeof (AudioSource))]
public class SoundNode : MonoBehaviour
{
	public void Fade( float p_volume, float p_time )
	{
		StartCoroutine(DoFade(p_volume, p_time));
	}

	private IEnumerator DoFade( float p_volume, float p_time )
	{
		{
			if(audio != null) {
				audio.Play();

				if (p_time <= 0) {
					audio.volume = p_volume;
				}
				
				var dir = Mathf.Sign(p_volume - audio.volume);
				
				if ( dir < 0)
					while(audio.volume > p_volume) {
						// Step per frame is deltaTime/p_time, so a full 0-to-1 fade takes p_time
						// seconds.
						audio.volume += dir * Time.deltaTime/p_time;
						yield return null;
					}
				else
					while(audio.volume < p_volume) {
						audio.volume += dir * Time.deltaTime/p_time;
						yield return null;
					}
				
				// Snaps exactly to the target after the last step passes it.
				audio.volume = p_volume;
			}
			else {
				yield return 0;
			}
		}
	}
}

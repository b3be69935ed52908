/*
 * Relays its camera's OnPreCull and OnPostRender callbacks to the CharacterShadow component on the
 * parent transform.
 */
using UnityEngine;

[AddComponentMenu ("")]
public class CharacterShadowHelper : MonoBehaviour
{
	private void OnPreCull() 
	{
		CharacterShadow cs = (CharacterShadow)transform.parent.GetComponent( typeof(CharacterShadow) );
		cs.OnPreCull();
	}
	
	private void OnPostRender() 
	{
		CharacterShadow cs = (CharacterShadow)transform.parent.GetComponent( typeof(CharacterShadow) );
		cs.OnPostRender();
	}    
}

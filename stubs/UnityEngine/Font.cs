// Stand-in for the Unity engine's font asset (UnityEngine.Font), written for this project: a name only.

namespace UnityEngine
{
	public class Font : Object
	{
		public Font(string p_name)
		{
			name = p_name;
		}
	}
}

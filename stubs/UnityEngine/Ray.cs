// Stand-in for the Unity engine's Ray (UnityEngine), written for this project: a half-line from an origin along a direction kept normalized.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 _origin;
		private Vector3 _direction;

		public Ray(Vector3 p_origin, Vector3 p_direction)
		{
			_origin = p_origin;
			_direction = p_direction.normalized;
		}

		public Vector3 origin
		{
			get => _origin;
		}

		public Vector3 direction
		{
			get => _direction;
		}
	}
}

// Working replacement for the bases that src/Link.cs takes from a locomotion library: an
// interpolator that keeps its sample points, and a drawing area that maps points into a canvas and
// draws lines through GL.
using UnityEngine;

public class Interpolator
{
	public float[][] samples;

	public Interpolator(float[][] p_samplePoints)
	{
		samples = p_samplePoints;
	}
}

public class DrawArea
{
	public Vector3 min;
	public Vector3 max;
	public Vector3 canvasMin = new Vector3(0, 0, 0);
	public Vector3 canvasMax = new Vector3(1, 1, 1);

	public DrawArea(Vector3 p_min, Vector3 p_max)
	{
		min = p_min;
		max = p_max;
	}

	public virtual Vector3 Point(Vector3 p_point)
	{
		return p_point;
	}

	public void DrawLine(Vector3 p_a, Vector3 p_b, Color p_color)
	{
		GL.Color(p_color);
		GL.Vertex(Point(p_a));
		GL.Vertex(Point(p_b));
	}
}

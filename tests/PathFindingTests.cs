using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PathFindingTests
{
	private static NavArea Area(string p_name, float p_x, float p_z = 0)
	{
		GameObject area = new GameObject(p_name);
		area.transform.position = new Vector3(p_x, 0, p_z);
		NavArea navArea = area.AddComponent<NavArea>();
		navArea.connections = new List<NavArea>();
		return navArea;
	}

	[Fact]
	public void FindGivesTheChainFromTheEndBackToTheStartOrNull()
	{
		NavArea a = null, b = null, c = null, island = null;
		Runtime.SetLevel(0, delegate
		{
			a = Area("a", 0);
			b = Area("b", 5);
			c = Area("c", 10);
			island = Area("island", 20);
			a.connections.Add(b);
			b.connections.Add(a);
			b.connections.Add(c);
			c.connections.Add(b);
		});
		Runtime.LoadLevel(0);

		PathFinding pathFinding = new PathFinding();
		Assert.Equal(new NavArea[] { c, b, a }, pathFinding.Find(a, c));
		Assert.Null(pathFinding.Find(a, island));
	}

	[Fact]
	public void FindTakesTheShorterOfTwoRoutes()
	{
		NavArea start = null, near = null, beyond = null, end = null;
		Runtime.SetLevel(0, delegate
		{
			start = Area("start", 0);
			end = Area("end", 10);
			// 5.8 + 5.8 by way of near; 12 + 2 by way of beyond, which lies next to the end.
			near = Area("near", 5, 3);
			beyond = Area("beyond", 12);
			start.connections.Add(near);
			start.connections.Add(beyond);
			near.connections.Add(end);
			beyond.connections.Add(end);
		});
		Runtime.LoadLevel(0);

		Assert.Equal(new NavArea[] { end, near, start }, new PathFinding().Find(start, end));
	}
}

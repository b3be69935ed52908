/*
 * Builds connected nav areas in a level and checks that path finding returns the shortest chain of
 * areas, listed from the end back to the start, or null when the end cannot be reached. Tests
 * across the assembly run one at a time, since they share the static runtime, level and stage.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PathFindingTests
{
	private static NavArea Area(string p_name, float p_x)
	{
		GameObject area = new GameObject(p_name);
		area.transform.position = new Vector3(p_x, 0, 0);
		NavArea navArea = area.AddComponent<NavArea>();
		navArea.connections = new List<NavArea>();
		return navArea;
	}

	[Fact]
	public void FindGivesTheShortestChainFromTheEndBackToTheStartOrNull()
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
			// A longer way round, 12 and then 2, by an area lying next to the end.
			NavArea beyond = Area("beyond", 12);
			a.connections.Add(beyond);
			beyond.connections.Add(c);
		});
		Runtime.LoadLevel(0);

		PathFinding pathFinding = new PathFinding();
		// Through b the way is 5 + 5 = 10; through beyond it is 12 + 2 = 14, so the shorter chain
		// through b wins.
		Assert.Equal(new NavArea[] { c, b, a }, pathFinding.Find(a, c));
		// The island has no connections either way, so no chain exists.
		Assert.Null(pathFinding.Find(a, island));
	}
}

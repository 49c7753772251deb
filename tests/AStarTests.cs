using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AStarTests {
    /// <summary>
    /// A map cell holds a tile index: 0 walkable, 1 not.
    /// </summary>
    static readonly MapTile[] tiles = { new MapTile { isWalkable = true }, new MapTile { isWalkable = false } };
    static readonly PlayerMovement[] none = new PlayerMovement[0];

    static PlayerMovement Unit(int x, int y) {
        var unit = new GameObject("unit").AddComponent<PlayerMovement>();
        // The grid's y is the world's z.
        unit.transform.position = new Vector3(x, 0.05f, y);
        return unit;
    }

    static List<string> Chain(AStar.Point p) {
        var nodes = new List<string>();
        for (; p != null; p = p.parent) nodes.Add(p.x + "," + p.y + " G" + p.G);
        return nodes;
    }

    [Fact]
    public void PathGoesAroundAWallWithTheRestOfItsCostOnEachNode() {
        // map[y, x]: a wall across the two lower rows of the middle column.
        var map = new int[,] { { 0, 1, 0 }, { 0, 1, 0 }, { 0, 0, 0 } };
        var path = new AStar(map, tiles).FindPath(new AStar.Point(2, 0), new AStar.Point(0, 0), none, none);
        // Straight steps cost 10 and diagonal 14; the chain runs from the end back to the start:
        // 10 + 14 + 14 + 10 = 48.
        Assert.Equal(new[] { "0,0 G48", "0,1 G38", "1,2 G24", "2,1 G10", "2,0 G0" }, Chain(path));
    }

    [Fact]
    public void UnitInTheWayIsWalkedAroundWhileOccupiedEndsAreAllowed() {
        var map = new int[2, 3];
        var path = new AStar(map, tiles).FindPath(new AStar.Point(2, 0), new AStar.Point(0, 0),
            new[] { Unit(0, 0), Unit(1, 0) }, new[] { Unit(2, 0) });
        // The unit at 1,0 forces the detour through 1,1: 14 + 14 = 28; units on the start and end
        // tiles don't block.
        Assert.Equal(new[] { "0,0 G28", "1,1 G14", "2,0 G0" }, Chain(path));
    }

    [Fact]
    public void UnreachableTileGivesNull() {
        var map = new int[,] { { 0, 1, 0 }, { 1, 1, 0 }, { 0, 0, 1 } };
        var astar = new AStar(map, tiles);
        Assert.Null(astar.FindPath(new AStar.Point(1, 0), new AStar.Point(2, 0), none, none)); // a wall
        Assert.Null(astar.FindPath(new AStar.Point(0, 0), new AStar.Point(2, 0), none, none)); // shut in
        Assert.Null(astar.FindPath(new AStar.Point(3, 0), new AStar.Point(2, 0), none, none)); // off the map
    }
}

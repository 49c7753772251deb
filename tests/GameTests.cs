using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene from a player's commands; the mouse positions are those that `show` prints.
public class GameTests {
    const string Tutorial = "mouse 110 477", Level1 = "mouse 110 417", Level2 = "mouse 110 357", ExitGame = "mouse 110 277",
        Resume = "mouse 320 477", EndTurn = "mouse 914 85", Left = "click 0", Right = "click 1";

    /// <summary>
    /// xUnit makes a new instance for each test, so each gets a fresh scene; the shared statics are
    /// why parallel runs are off.
    /// </summary>
    readonly MapInit map = Scene.Load();
    readonly StringWriter output = new StringWriter();

    public GameTests() { Console.SetOut(output); }

    PlayerMovement Soldier { get { return map.players[0]; } }

    static void Play(params string[] commands) {
        foreach (string command in commands) Scene.Command(command);
    }

    static bool Drawn(string what) {
        return GUI.drawn.Any(d => d.Value.StartsWith(what));
    }

    static int Active(string tag) {
        return Engine.objects.Count(o => o.activeInHierarchy && o.tag == tag);
    }

    // The sounds played so far, either of the click and move clips by its plain name.
    string[] Sounds() {
        // 7 is the length of "sound: "; trimming 1 and 2 counts either clip of a pair as one
        // sound.
        return output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l.Substring(7).Trim())
            .Select(s => s.StartsWith("click") || s.StartsWith("move") ? s.TrimEnd('1', '2') : s).ToArray();
    }

    [Fact]
    public void StartShowsTheMainMenuOverTheStartupGrid() {
        foreach (string d in new[] { "texture logo", "button Tutorial", "button Level 1", "button Level 2", "button Exit Game" }) {
            Assert.True(Drawn(d), d);
        }
        Assert.False(Drawn("button Resume Game"));
        Assert.Equal(2500, Active("floor"));
    }

    [Fact]
    public void LevelButtonStartsItsLevelAndResetsTheCamera() {
        Play(Level1, Left, "mouse 1020 384", "wait 10", EndTurn, Left, "wait 3", "key Escape", Level2, Left, "wait 1");
        Assert.Equal(new[] { "Hugh Mungus", "Sir Cumference", "Neil Baiter", "Jack Mehoff" }, map.players.Select(p => p.playerName));
        Assert.Equal(new Vector3(10, 0.05f, 10), Soldier.transform.position);
        Assert.Equal(10, map.enemies.Count(e => e.Alive && e.GetComponent<ZombieMovement>() != null));
        Assert.Equal(57, Active("wall"));
        Assert.Equal(400, Active("floor") + Active("wall"));
        Assert.Equal(new Vector3(4, 6, -4), Camera.main.transform.position);
        Assert.False(Drawn("texture logo"));
        Assert.False(Drawn("texture enemyTurn"));  // the enemy turn and the zombie's walk of the left level are over
        Play("tile 10 10", Left, "tile 8 10", Right, "wait 100");
        Assert.Equal(new Vector3(8, 0.05f, 10), Soldier.transform.position);
    }

    [Fact]
    public void TileUnderTheMouseIsOutlinedByWhatStandsOnIt() {
        Play(Level1, Left);
        // Green for the soldier's tile, red for a zombie's, yellow for an empty one.
        foreach (var tile in new[] { Tuple.Create(0, 0, Color.green), Tuple.Create(0, 6, Color.red), Tuple.Create(3, 3, Color.yellow) }) {
            Play("tile " + tile.Item1 + " " + tile.Item2);
            // The outline starts at the tile's corner, half a tile back on x and z, and 0.1 up.
            Assert.Equal(new Vector3(tile.Item1 - 0.5f, 0.1f, tile.Item2 - 0.5f), map.lineRenderer.positions[0]);
            Assert.Equal(tile.Item3, map.lineRenderer.startColor);
        }
    }

    [Fact]
    public void LeftClickSelectsAndDeselectsAndRepeatedClicksAnnoy() {
        Play(Level1, Left, "tile 0 0", Left);
        Behaviour halo = (Behaviour)Soldier.transform.Find("glow").GetComponent("Halo");
        Assert.True(halo.enabled);
        Assert.True(Drawn("text Soldier: Sir Cumference\r\nHP: 100 / 100\r\nMovement: 100 / 100"));
        Play("tile 3 3", Left);
        Assert.False(halo.enabled);
        Assert.False(Drawn("text Soldier"));
        Play("tile 0 0", Left, Left, Left, Left, Left);
        Assert.Equal(new[] { "click", "click", "click", "click", "annoyed1", "annoyed2" }, Sounds());
    }

    [Fact]
    public void RightClickWalksAlongThePathAndAWallGivesNoWalk() {
        Play(Level1, Left, "tile 0 0", Left, "tile 3 0", Right, "wait 200");
        Assert.Equal(new Vector3(3, 0.05f, 0), Soldier.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), Soldier.transform.forward);
        // Three straight steps at 10 each: 100 - 30 = 70.
        Assert.Equal(70, Soldier.movement);
        Assert.Equal(new[] { "click", "move" }, Sounds());
        Play("tile 4 4", Right, "wait 50");
        // Tile 4 4 is a wall: no walk and no cost.
        Assert.Equal(new Vector3(3, 0.05f, 0), Soldier.transform.position);
        Assert.Equal(70, Soldier.movement);
    }

    [Fact]
    public void WalkStopsWhereTheNextStepCostsMoreThanIsLeft() {
        Play(Level1, Left, "tile 0 0", Left, "tile 9 9", Right, "wait 600");
        // Reaching 7 5 costs 5 x 14 + 2 x 10 = 90, leaving 10; a straight step would fit, so the
        // next step is a diagonal 14.
        Assert.Equal(new Vector3(7, 0.05f, 5), Soldier.transform.position);
        Assert.Equal(10, Soldier.movement);
    }

    [Fact]
    public void RightClickOnAnEnemyShootsItAndTheDeadVanish() {
        Play(Level1, Left, "tile 0 0", Left, "tile 0 4", Right, "wait 200", "tile 0 6", Right, "wait 60");
        PlayerMovement zombie = map.enemies[1];
        // The shot takes 25 of the zombie's 50 HP and all 60 movement left after the 40 walk.
        Assert.Equal(25, zombie.hp);
        Assert.Equal(0, Soldier.movement);
        Assert.Equal(new[] { "click", "move", "move", "attack", "hurt" }, Sounds());
        Play(Right, "wait 60");  // less than 60 movement: no shot
        Assert.Equal(25, zombie.hp);
        Play(EndTurn, Left, "wait 600", "tile 0 5", Right, "wait 60");
        // The zombie walked up next to the soldier; the second shot brings it to 0 HP.
        Assert.Equal(new Vector3(0, 0.05f, 5), zombie.transform.position);
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal("death", Sounds().Last());
    }

    [Fact]
    public void WallBlocksAShot() {
        Play(Tutorial, Left, "tile 0 0", Left, "tile 7 4", Right, "wait 600", EndTurn, Left, "wait 2", "tile 8 8", Right, "wait 100");
        Assert.Equal(new Vector3(7, 0.05f, 4), Soldier.transform.position);
        // The next turn gives back 100; the shot blocked by the wall still costs 60 and plays
        // attack.
        Assert.Equal(40, Soldier.movement);
        Assert.Equal(100, map.enemies[0].hp);
        Assert.Equal("attack", Sounds().Last());
    }

    [Fact]
    public void EndTurnLetsTheZombiesComeAndKnifeAndGivesTheTurnBack() {
        Play(Level1, Left, "tile 0 0", Left, "tile 1 0", Right, "wait 50", EndTurn, Left);
        // Ending the turn refills the soldier's movement at once.
        Assert.Equal(100, Soldier.movement);
        Assert.True(Drawn("texture enemyTurn"));
        Play("wait 600");
        Assert.False(Drawn("texture enemyTurn"));
        Assert.Equal(new Vector3(0, 0.05f, 1), map.enemies[1].transform.position);
        Assert.All(map.enemies, e => Assert.Equal(60, e.movement));
        Play(EndTurn, Left, "wait 600");
        // HP is not floored at zero.
        Assert.Equal(-20, Soldier.hp);
        Assert.False(Soldier.gameObject.activeSelf);
        Assert.True(Drawn("texture loss"));
    }

    [Fact]
    public void VictoryBannerShowsWhenEveryEnemyIsDead() {
        Play(Tutorial, Left, "tile 0 0", Left, "tile 7 7", Right, "wait 600", EndTurn, Left, "wait 2", "tile 7 7", Right, "wait 600");
        // The dummy's 100 HP falls by 25 a turn: four shots.
        for (int hp = 75; hp >= 0; hp -= 25) {
            Play(EndTurn, Left, "wait 2", "tile 8 8", Right, "wait 60");
            Assert.Equal(hp, map.enemies[0].hp);
        }
        Assert.True(Drawn("texture victory"));
    }

    [Fact]
    public void TutorialAdvancesOnSelectWalkFullMovementAndAHit() {
        Play(Tutorial, Left, "wait 1");
        Assert.True(Drawn("text Welcome to practice area."));
        Play("tile 0 0", Left, "wait 1");
        Assert.True(Drawn("text Very good!"));
        Play("tile 7 7", Right, "wait 5");
        Assert.True(Drawn("text Excellent!"));
        Play("wait 600", EndTurn, Left, "wait 1");
        Assert.True(Drawn("text You're doing great so far."));
        Play("tile 7 7", Right, "wait 600", EndTurn, Left, "wait 2", "tile 8 8", Right, "wait 60");
        Assert.True(Drawn("text Perfect!"));
    }

    [Fact]
    public void CameraPansAtTheScreenEdgeOnlyOnceTheMenuIsGone() {
        Play("mouse 1020 384", "wait 10");
        Assert.Equal(new Vector3(4, 6, -4), Camera.main.transform.position);
        Play(Level1, Left, "mouse 1020 384", "wait 10");
        Assert.Equal(new Vector3(5, 6, -4), Camera.main.transform.position);
        Play("mouse 512 765", "wait 10");  // level, at the height it had
        Assert.Equal(new Vector3(5, 6, -2.9f), Camera.main.transform.position);
    }

    [Fact]
    public void WheelZoomsOnlyBetweenHeights3And20() {
        Play(Level1, Left, "wait 1");
        // Each unit of scroll moves the height by 5, down for positive: 6 - 0.5 x 5 = 3.5. A step
        // that would leave 3 to 20 is dropped, not clamped: 3.5 - 2.5 = 1 and 18.5 + 10 = 28.5
        // leave the height as it was.
        foreach (var step in new[] { Tuple.Create("0.5", 3.5f), Tuple.Create("0.5", 3.5f), Tuple.Create("-3", 18.5f), Tuple.Create("-2", 18.5f) }) {
            Play("scroll " + step.Item1);
            Assert.Equal(step.Item2, Camera.main.transform.position.y, 3);
        }
    }

    [Fact]
    public void PlusAndMinusSpeedWalkingUpAndBackButNeverBelowNormal() {
        Play(Level1, Left, "tile 0 0", Left, "key Plus", "tile 0 1", Right, "wait 13");
        Assert.Equal(new Vector3(0, 0.05f, 1), Soldier.transform.position);
        // Two Minus after one Plus bring back the normal speed, no slower: 20 frames cover less
        // than the next tile.
        Play("key Minus", "key Minus", "tile 0 2", Right, "wait 20");
        Assert.InRange(Soldier.transform.position.z, 1.5f, 1.9f);
    }

    [Fact]
    public void EscapeTogglesTheMenuOnceALevelHasStartedAndExitEndsTheRun() {
        Play("key Escape");
        Assert.True(Drawn("texture logo"));
        Play(Level1, Left, "key Escape");
        Assert.True(Drawn("button Resume Game"));
        Play("key Escape");
        Assert.False(Drawn("texture logo"));
        Play("key Escape", Resume, Left, "wait 1");
        Assert.False(Drawn("texture logo"));
        Play("key Escape", ExitGame, Left);
        Assert.True(Application.quitRequested);
    }
}

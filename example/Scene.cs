// Does the Unity engine's part: builds the game's scene in code, as the engine would load it,
// runs the stand-in's frames and takes a player's mouse and keys as typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene {
    public static MapInit map;

    const string Usage = "commands: mouse X Y | tile X Z | click 0|1 | key Escape|Plus|Minus|KeypadPlus|KeypadMinus | scroll V | wait N | show";

    public static void Main() {
        Load();
        string line;
        // Quit is checked before reading, so Exit Game ends the run without another line; end of
        // input ends it too.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            Command(line);
        }
    }

    // The scene as the engine loads it, with its first frame run.
    public static MapInit Load() {
        Engine.Reset();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(4, 6, -4);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        camera.AddComponent<Camera>();

        var audio = new GameObject("Audio").AddComponent<AudioManager>();
        audio.attack = Named<AudioClip>("attack");
        audio.death = Named<AudioClip>("death");
        audio.hurt = Named<AudioClip>("hurt");
        audio.miss = Named<AudioClip>("miss");
        audio.click = new[] { Named<AudioClip>("click1"), Named<AudioClip>("click2") };
        audio.move = new[] { Named<AudioClip>("move1"), Named<AudioClip>("move2") };
        audio.annoyed = Enumerable.Range(1, 7).Select(i => Named<AudioClip>("annoyed" + i)).ToArray();

        map = new GameObject("MapInit").AddComponent<MapInit>();
        map.tiles = new[] { Tile("floor", true), Tile("wall", false) };
        map.lineRenderer = new GameObject("Outline").AddComponent<LineRenderer>();
        map.pathRenderer = new GameObject("Path").AddComponent<LineRenderer>();
        map.soldier = Unit("soldier", 100, 100, audio, true);
        map.zombie = Unit("zombie", 60, 50, audio, true);
        // On the prefab, so every copy Instantiate makes carries ZombieMovement too.
        map.zombie.AddComponent<ZombieMovement>();
        map.targetDummy = Unit("dummy", 0, 100, audio, false);
        map.logo = Named<Texture>("logo");
        map.pixel = Named<Texture>("pixel");
        map.enemyTurn = Named<Texture>("enemyTurn");
        map.victory = Named<Texture>("victory");
        map.loss = Named<Texture>("loss");
        map.controls = camera.AddComponent<CameraControls>();
        // Empty, not null: Show walks both lists before any level has made units.
        map.players = new PlayerMovement[0];
        map.enemies = new PlayerMovement[0];
        // This frame draws the main menu, which GameTests checks right after Load.
        Engine.RunFrame();
        return map;
    }

    static T Named<T>(string name) where T : UnityEngine.Object, new() {
        return new T { name = name };
    }

    // Prefabs are kept inactive, outside what the frames, rays and views see.
    static GameObject Prefab(string name) {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<BoxCollider>();
        return prefab;
    }

    static MapTile Tile(string name, bool isWalkable) {
        var prefab = Prefab(name);
        prefab.tag = name;
        return new MapTile { tileType = name, prefab = prefab, isWalkable = isWalkable };
    }

    static GameObject Unit(string name, int movement, int hp, AudioManager audio, bool armed) {
        var prefab = Prefab(name);
        var unit = prefab.AddComponent<PlayerMovement>();
        unit.maxMovement = unit.movement = movement;
        unit.maxHP = unit.hp = hp;
        unit.moveSpeed = 2;
        unit.audioManager = audio;
        if (armed) {
            prefab.AddComponent<Animator>();
            unit.fireEffect = prefab.AddComponent<ParticleSystem>();
        }
        // GameTests finds this child by the name glow and its Halo by type name; selection turns
        // the Halo on.
        var glow = new GameObject("glow");
        glow.AddComponent<Halo>().enabled = false;
        glow.transform.SetParent(prefab.transform);
        return prefab;
    }

    // Sets the frame's input from one command and runs its frames; show prints the screen instead.
    public static void Command(string line) {
        // A blank line leaves no words, so w[0] throws and Usage is printed.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try {
            switch (w[0]) {
                case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
                // The middle of the tile's top face, through the camera.
                case "tile": Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), 0.5f, Number(w[2]))); break;
                case "click": Input.buttonsDown.Add(int.Parse(w[1])); break;
                // A number such as 7 parses to an undefined KeyCode without throwing.
                case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "scroll": Input.scrollWheel = Number(w[1]); break;
                case "wait": frames = int.Parse(w[1]); break;
                case "show": Show(); return;
                default: Console.WriteLine(Usage); return;
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
            Console.WriteLine(Usage);
            return;
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++) {
            Engine.RunFrame();
        }
    }

    static float Number(string s) {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Show() {
        foreach (var d in GUI.drawn) {
            Rect r = d.Key;
            // GUI y counts from the top and the mouse's from the bottom: a button at y 100, height
            // 40, prints Screen.height - 120.
            Console.WriteLine(d.Value.StartsWith("button ") ? string.Format("{0} (mouse {1} {2})", d.Value, r.x + r.width / 2, Screen.height - r.y - r.height / 2) : d.Value.Replace("\r\n", "\n"));
        }
        LineRenderer outline = map.lineRenderer;
        if (outline.numPositions > 0) {
            Color c = outline.startColor;
            // The outline starts half a tile back on x and z: an outline at 2.5, 2.5 prints tile 3
            // 3.
            Console.WriteLine("outline: tile {0} {1} {2}", outline.positions[0].x + 0.5f, outline.positions[0].z + 0.5f,
                c.Equals(Color.green) ? "green" : c.Equals(Color.red) ? "red" : "yellow");
        }
        // Only active objects, as the floor and wall prefabs carry these tags while inactive; Max
        // throws if none is active.
        var tiles = Engine.objects.Where(o => o.activeInHierarchy && (o.tag == "floor" || o.tag == "wall")).ToList();
        // Sizes come from the largest coordinates, so the board starts at 0: x from 0 to 49 gives
        // width 50.
        int width = tiles.Max(t => (int)t.transform.position.x) + 1, height = tiles.Max(t => (int)t.transform.position.z) + 1;
        var board = new char[height, width];
        foreach (var t in tiles) board[(int)t.transform.position.z, (int)t.transform.position.x] = t.tag == "wall" ? '#' : '.';
        foreach (var u in map.players.Where(u => u.Alive)) Put(board, u, 'S');
        // Enemies go after players, so a Z covers an S on the same tile.
        foreach (var u in map.enemies.Where(u => u.Alive)) Put(board, u, 'Z');
        for (int z = height - 1; z >= 0; z--) {
            Console.WriteLine(new string(Enumerable.Range(0, width).Select(x => board[z, x]).ToArray()));
        }
    }

    static void Put(char[,] board, PlayerMovement unit, char c) {
        // Rounded, since a walking unit stands between tiles.
        board[(int)Math.Round(unit.transform.position.z), (int)Math.Round(unit.transform.position.x)] = c;
    }
}

/*
 * Runs a turn-based tactics board. A grid of tile values becomes scene objects, soldiers and
 * enemies are placed per level, and mouse picks on tiles become selections, walks or attacks.
 * Update drives play each frame: it reads input on the player's turn, steps the active walk one
 * node at a time while charging movement, and fires a pending attack once the unit stops turning.
 * During the enemy turn it calls EnemyMove until the enemies have spent their movement. The fields
 * walkPath, walkPlayer, attackPlayer, attackTarget and canMove pass orders from the input and
 * enemy code to that per-frame stepping. LevelSelected rebuilds the grid, units and pathfinder
 * together, and OnGUI draws the menu, END TURN button, banners and tutorial text.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class MapInit : MonoBehaviour {
    /// <summary>
    /// Grid width and height in tiles. LevelSelected overwrites both just before reallocating map,
    /// so they match the array in use.
    /// </summary>
    private int MW = 50;
    private int MH = 50;
    
    /// <summary>
    /// Tile grid indexed [row, column], where the row is the world z coordinate and the column the
    /// world x. Each value is an index into tiles; the code here only writes 0 and 1.
    /// </summary>
    private int[,] map = null;
    /// <summary>
    /// Pathfinder built from the current map and tiles. It is rebuilt after every map change
    /// because it is constructed from the array in use at that moment.
    /// </summary>
    private AStar astar;

    /// <summary>
    /// Head of the node chain the walking unit still has to visit. Update moves to it, then
    /// advances to its parent, so null means no walk is in progress.
    /// </summary>
    private AStar.Point walkPath = null;
    /// <summary>
    /// Unit that follows walkPath; it is only read while walkPath is non-null.
    /// </summary>
    private PlayerMovement walkPlayer = null;
    /// <summary>
    /// Unit waiting to attack once its turn-towards animation ends. Update fires the attack and
    /// then clears this field and attackTarget together.
    /// </summary>
    private PlayerMovement attackPlayer = null;
    /// <summary>
    /// Unit to be attacked. It is set by a right-click on an enemy tile or by EnemyMove finding a
    /// soldier within 2 units.
    /// </summary>
    private PlayerMovement attackTarget = null;

    public GameObject soldier = null;
    public GameObject zombie = null;
    public GameObject targetDummy = null;
    
    /// <summary>
    /// Tile kinds indexed by map values; each entry supplies the prefab placed for a cell of that
    /// value.
    /// </summary>
    public MapTile[] tiles = null;
    /// <summary>
    /// Draws the wireframe box around the hovered tile.
    /// </summary>
    public LineRenderer lineRenderer = null;
    public LineRenderer pathRenderer = null;
    /// <summary>
    /// Rosters replaced wholesale by LevelSelected. Dead units stay in the arrays, and alivePlayers
    /// and aliveEnemies filter them out.
    /// </summary>
    public PlayerMovement[] players = null;
    public PlayerMovement[] enemies = null;
    /// <summary>
    /// Builds a new filtered array on every read, so a unit that dies between two reads is missing
    /// from the second.
    /// </summary>
    private PlayerMovement[] alivePlayers 
    {
        get {
            return players.Where(x => x.Alive).ToArray();
        }
    }

    private PlayerMovement[] aliveEnemies
    {
        get {
            return enemies.Where(x => x.Alive).ToArray();
        }
    }

    //defines if it's time for a player to move
    private bool canMove = true;
    //defines who's turn it is
    private bool yourTurn = true;

    public Texture logo;
    public Texture pixel;
    public Texture enemyTurn;
    public Texture victory;
    public Texture loss;
    /// <summary>
    /// The menu starts open, so Update ignores board input and skips EnemyMove until a level is
    /// picked.
    /// </summary>
    private bool isMenuActive = true;
    /// <summary>
    /// Set once any level is loaded; it gates the Escape toggle and the Resume button.
    /// </summary>
    private bool gameStarted = false;
    public CameraControls controls;
    /// <summary>
    /// End-turn button in GUI coordinates, with the origin at the top-left. It is taken from the
    /// screen size when the component is created, and Update flips it into mouse coordinates.
    /// </summary>
    private Rect rectEndTurnButton = new Rect(Screen.width - 160, Screen.height - 110, 100, 50);

    /// <summary>
    /// -1 means no tutorial; 0 to 4 choose the hint text shown in OnGUI.
    /// </summary>
    private int tutorialStage = -1;

    /// <summary>
    /// Every object spawned for the board or its units. ClearMap hides them but keeps them in the
    /// list.
    /// </summary>
    private List<GameObject> mapObjs = new List<GameObject>();

    /// <summary>
    /// Builds a default 50 by 50 grid of value 0 and its tile objects behind the open menu. A level
    /// choice later hides and replaces them.
    /// </summary>
    void Start () {	
        map = new int[MH, MW];

        //Fill map with empty tiles
        for (int y = 0; y < MH; y++) {
            for (int x = 0; x < MW; x++) {
                map [y, x] = 0;
            }
        }
		
		// make place for player A and B
		map[0,0] = 0;
		map[0,1] = 0;
		map[1,0] = 0;
		map[1,1] = 0;
		
		map[15,15] = 0;
		DrawOutline(0, 0);

        GenerateMap();

        // Created only after the map values are final, because the pathfinder is built from this
        // array.
        astar = new AStar(map, tiles);
    }

    /// <summary>
    /// Objects are deactivated rather than destroyed, so they leave the view while staying in
    /// mapObjs.
    /// </summary>
    void ClearMap() {
        foreach (GameObject obj in mapObjs) {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns one tile prefab per cell at (x, prefab height, y), so map[y, x] lands at world x = x
    /// and z = y. A 10 by 10 map adds 100 objects to mapObjs.
    /// </summary>
    void GenerateMap() {
        for (int y = 0; y < MH; y++)
        {
            for (int x = 0; x < MW; x++)
            {
                // The cell value is used directly as an index, so a value outside the tiles array
                // would throw here.
                MapTile tile = tiles[map[y, x]];
                mapObjs.Add(Instantiate(tile.prefab, new Vector3(x, tile.prefab.transform.position.y, y), Quaternion.identity));
            }
        }
    }

	/// <summary>
	/// With zero positions the line renderer draws nothing until DrawOutline sets new points.
	/// </summary>
	void ClearOutline () {
		lineRenderer.numPositions = 0;
	}

    /// <summary>
    /// Draws a one-unit box centred on the tile at world (tileX, tileY). For tile (3, 4) the box
    /// spans x 2.5 to 3.5 and z 3.5 to 4.5, at heights 0.1 to 1.2. The 16 points trace the bottom
    /// square, climb to the top square, then cover the remaining vertical edges as one continuous
    /// line.
    /// </summary>
    void DrawOutline(int tileX, int tileY) {
		ClearOutline();
		
		float height  = 0.1f;
		float height2 = 1.2f;
		
		float x1 = tileX - 0.5f;
		float y1 = tileY - 0.5f;
		
		float x2 = x1 + 1f;
		float y2 = y1 + 1f;
        
		lineRenderer.numPositions = 16;

        // The colour shows what stands on the tile, found by exactly comparing unit positions with
        // the whole-number tile coordinates. Green marks a living soldier, red a living enemy and
        // yellow an empty tile; a soldier wins if both match.
        if (alivePlayers.Any(t => t.transform.position.x == tileX && t.transform.position.z == tileY)) {
            lineRenderer.startColor = Color.green;
            lineRenderer.endColor = Color.green;
        } else if (aliveEnemies.Any(t => t.transform.position.x == tileX && t.transform.position.z == tileY)) {
            lineRenderer.startColor = Color.red;
            lineRenderer.endColor = Color.red;
        }
        else {
            lineRenderer.startColor = Color.yellow;
            lineRenderer.endColor = Color.yellow;
        }
		    
		//Draw Rectangle
		lineRenderer.SetPositions(new Vector3[16] {new Vector3(x1, height, y1),
            new Vector3(x2, height, y1),
            new Vector3(x2, height, y2),
            new Vector3(x1, height, y2),
            new Vector3(x1, height, y1),
            new Vector3(x1, height2, y1),
            new Vector3(x2, height2, y1),
            new Vector3(x2, height2, y2),
            new Vector3(x1, height2, y2),
            new Vector3(x1, height2, y1),
            new Vector3(x1, height2, y2),
            new Vector3(x1, height, y2),
            new Vector3(x2, height, y2),
            new Vector3(x2, height2, y2),
            new Vector3( x2, height2, y1),
            new Vector3( x2, height, y1)});
	}
	
	/// <summary>
	/// Works in three stages each frame: board input, then advancing the current walk or pending
	/// attack, then the enemy turn once nothing is animating.
	/// </summary>
	void Update () {
        // GUI rectangles count y from the top and mouse positions from the bottom, so y is
        // flipped. On a 1080-pixel screen the button top at 970 with height 50 becomes mouse-space
        // y 60, and clicks on the button are not also read as tile picks.
        var endTurnButton = new Rect(rectEndTurnButton.x, Screen.height - rectEndTurnButton.y - rectEndTurnButton.height, rectEndTurnButton.width, rectEndTurnButton.height);
        if (!isMenuActive && !endTurnButton.Contains(Input.mousePosition)) {
            //Raycast and select tile
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            
            // Only a hit within 100 units counts. The hit object's position is used as the tile,
            // so tiles must sit at whole-number x and z.
            if (Physics.Raycast (ray, out hit, 100.0f)) {
                DrawOutline((int)hit.transform.position.x, (int)hit.transform.position.z);

                foreach (var player in alivePlayers) {
                    // A left click selects the soldier on the hit tile and deselects every other
                    // one, so only the clicked soldier remains selected.
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (player.transform.position.x == hit.transform.position.x && player.transform.position.z == hit.transform.position.z)
                        {
                            player.SelectPlayer();
                        }
                        else
                        {
                            player.DeselectPlayer();
                        }
                    }
                    else if (Input.GetMouseButtonDown(1) && player.IsPlayerSelected() && canMove && yourTurn)
                    {
                        // found marks an occupied tile. A soldier there blocks the order, and an
                        // enemy there also becomes the attack target.
                        bool found = false;
                        foreach (var alivePlayer in alivePlayers)
                        {
                            if (alivePlayer.transform.position.x == hit.transform.position.x &&
                                alivePlayer.transform.position.z == hit.transform.position.z)
                            {
                                found = true;
                                break;
                            }
                        }
                        foreach (var aliveEnemy in aliveEnemies)
                        {
                            if (aliveEnemy.transform.position.x == hit.transform.position.x &&
                                aliveEnemy.transform.position.z == hit.transform.position.z)
                            {
                                found = true;
                                // attackTarget is shared with the enemy logic in EnemyMove,
                                // which sets it to a soldier during the enemy turn.
                                attackTarget = aliveEnemy;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // On an empty tile the search runs from the clicked tile back to the
                            // soldier. The returned chain is then followed from its head through
                            // each parent.
                            AStar.Point selected = new AStar.Point((int)player.transform.position.x,
                                (int)player.transform.position.z);
                            AStar.Point target = new AStar.Point((int)hit.transform.position.x, (int)hit.transform.position.z);
                            //Some mumbo jumbo to get a list of connected tiles between selection and ray-hit
                            walkPath = astar.FindPath(target, selected, alivePlayers, aliveEnemies);
                            walkPlayer = player;
                            // A found path blocks further orders until the walk ends. With no
                            // path, canMove stays true and nothing happens.
                            canMove = walkPath == null;
                        }

                        // An attack order only turns the soldier here; the attack fires in the
                        // stepping stage once the turn animation stops.
                        if (attackTarget != null)
                        {
                            attackPlayer = player;
                            player.TurnTo(attackTarget.transform.position);
                            canMove = false;
                        }
                        if (!canMove)
                        {
                            // The move sound plays for both a walk order and an attack order.
                            player.audioManager.Play(AudioManager.AUDIO.MOVE);
                        }
                    }
                }
            }
        }

        //Movement Algorithm
        if (walkPath != null) {
            // Moves toward the current node. The second argument is true only for the last node of
            // the chain.
            walkPlayer.MoveTo(new Vector3(walkPath.x, 0, walkPath.y), walkPath.parent == null);
            if (!walkPlayer.IsPlayerMoving())
            {
                // Each node costs its G minus its parent's G, and the last node costs its own G.
                // With G values 30, 20, 10, 0 and movement 25, two steps of 10 are paid, leaving
                // 5, and the third step of 10 ends the walk.
                int stepCost = walkPath.G;
                if (walkPath.parent != null)
                    stepCost -= walkPath.parent.G;
                // A step is taken only if movement stays at zero or above; otherwise the walk ends
                // where the unit stands.
                if (walkPlayer.movement - stepCost >= 0)
                {
                    walkPlayer.movement -= stepCost;
                    walkPath = walkPath.parent;
                }
                else
                {
                    walkPath = null;
                    walkPlayer.StopMoving();
                }
            }
        }
        else if (attackPlayer != null)
        {
            // Waits for the turning animation to finish. Type 0 is used on the player's turn and 2
            // on the enemy turn. Clearing both fields and restoring canMove lets the next order or
            // enemy go ahead.
            if (!attackPlayer.IsPlayerMoving())
            {
                var attackType = 0;
                if (!yourTurn) attackType = 2;
                attackPlayer.Attack(attackType, attackTarget);
                attackPlayer = null;
                attackTarget = null;
                canMove = true;
            }
        }
        else {
            //Refresh movement
            canMove = true;
        }
        // The enemy turn advances only between animations. EnemyMove starts at most one walk or
        // attack per call and returns true once no living enemy has movement left.
        if (!yourTurn && canMove && !isMenuActive && EnemyMove())
        {
            foreach (var enemy in aliveEnemies) {
                // Living enemies get full movement back before the turn returns to the player.
                enemy.movement = enemy.maxMovement;
            }
            yourTurn = true;
        }
        // Escape toggles the menu only after a level has started, so the first menu can only be
        // left by choosing a level.
        if (Input.GetKeyDown(KeyCode.Escape) && gameStarted)
        {
            isMenuActive = !isMenuActive;
        }
    }

    /// <summary>
    /// Each call scans enemies that still have movement, in roster order. An enemy next to a
    /// soldier either attacks or gives up its movement. An enemy out of reach walks toward the
    /// reachable soldier with the lowest-G path.
    /// </summary>
    bool EnemyMove()
    {
        foreach (var enemy in aliveEnemies.Where(x => x.movement > 0))
        {
            foreach (var player in alivePlayers)
            {
                // Any soldier closer than 2 units becomes the target, which covers diagonal
                // neighbours at about 1.41 units.
                if (Vector3.Distance(player.transform.position, enemy.transform.position) < 2f)
                {
                    attackTarget = player;
                    break;
                }
            }
            // With less than 20 movement an adjacent enemy cannot attack, so it ends its turn. The
            // target is cleared so the next enemy starts fresh.
            if (attackTarget != null && enemy.movement < 20 && attackTarget.Alive)
            {
                enemy.movement = 0;
                attackTarget = null;
            }
            else
            {
                // With 20 or more movement the enemy attacks. attackTarget is left set for
                // Update to read when the turn animation finishes.
                if (enemy.movement >= 20 && attackTarget != null)
                {
                    attackPlayer = enemy;
                    enemy.TurnTo(attackTarget.transform.position);
                    canMove = false;
                    break;
                }
                // Tries a path to each living soldier, searched from the soldier's tile back to
                // this enemy.
                AStar.Point start = new AStar.Point((int)enemy.transform.position.x, (int)enemy.transform.position.z);
                AStar.Point bestPath = null;
                foreach (var player in alivePlayers)
                {
                    AStar.Point path = astar.FindPath(new AStar.Point((int)player.transform.position.x, (int)player.transform.position.z), start, alivePlayers, aliveEnemies);
                    if (path != null)
                    {
                        //Stop one tile before the player
                        AStar.Point last = path;
                        // The loop stops on the second-to-last node, then cuts off the last node,
                        // the soldier's own tile. A chain A, B, C becomes A, B, and a single-node
                        // chain has nothing to cut and is dropped.
                        while (last.parent != null && last.parent.parent != null)
                        {
                            last = last.parent;
                        }
                        if (last.parent != null)
                        {
                            last.parent = null;
                        }
                        else
                        {
                            path = null;
                        }
                    }
                    // Keeps the path whose head has the lowest G. A null first result is replaced
                    // by the next non-null one.
                    if (bestPath == null)
                    {
                        bestPath = path;
                    }
                    else if (path != null && bestPath.G > path.G)
                    {
                        bestPath = path;
                    }
                }
                // The enemy gives up its movement when no soldier is reachable or its first step
                // costs more than it has left. Otherwise the walk is handed to Update and the scan
                // stops.
                if (bestPath == null || bestPath.G - bestPath.parent.G > enemy.movement)
                {
                    enemy.movement = 0;
                }
                else
                {
                    walkPath = bestPath;
                    walkPlayer = enemy;
                    canMove = false;
                    break;
                }
            }
        }
        // Enemies that gave up or spent their movement count as done; dead enemies are not
        // counted.
        return !aliveEnemies.Any(x => x.movement > 0);
    }

    void OnGUI()
    {
        // Camera panning is off whenever the menu is open.
        controls.PanningEnabled = !isMenuActive;
        if (isMenuActive)
        {
            // Buttons start just under the logo, which is drawn a quarter of the screen width
            // tall. At 1920 wide the logo is 480 high, the level buttons sit at 490, 550 and 610,
            // and Exit at 690.
            int menuTop = Screen.width / 4 + 10;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pixel);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width / 4), logo);
            if (GUI.Button(new Rect(10, menuTop, 200, 50), "Tutorial"))
            {
                LevelSelected(0);
            }
            if (GUI.Button(new Rect(10, menuTop + 60, 200, 50), "Level 1"))
            {
                LevelSelected(1);
            }
            if (GUI.Button(new Rect(10, menuTop + 120, 200, 50), "Level 2"))
            {
                LevelSelected(2);
            }
            if (GUI.Button(new Rect(10, menuTop+200, 200, 50), "Exit Game"))
            {
                Application.Quit();
            }
            // Resume is offered only once a level exists to return to.
            if (gameStarted && GUI.Button(new Rect(220, menuTop, 200, 50), "Resume Game")) {
                isMenuActive = false;
            }
        }
        else
        {
            if (GUI.Button(rectEndTurnButton, "END TURN"))
            {
                // Ending the turn refills living soldiers' movement at once, so it is already full
                // when control returns.
                yourTurn = false;
                foreach (var player in alivePlayers)
                {
                    player.movement = player.maxMovement;
                }
            }


            // Victory is checked before loss and before the enemy-turn banner, so only one image
            // shows.
            if (!enemies.Any(x => x.Alive))
            {
                GUI.DrawTexture(new Rect(Screen.width/2-300, Screen.height/2-100, 600, 200), victory);
            }
            else if (!players.Any(x => x.Alive))
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 350, Screen.height / 2 - 100, 700, 200), loss);
            }
            else if (!yourTurn)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 100, 600, 200), enemyTurn);
            }
            // Each stage advances on a GUI pass once its condition holds: selecting the first
            // soldier, starting to walk, having full movement again, then the first enemy losing
            // health. Stage 4 has no exit.
            switch (tutorialStage)
            {
                case 0:
                {
                    GUI.TextArea(new Rect(250, 10, Screen.width - 260, 150), "Welcome to practice area. Control your camera by moving your mouse to the edge of the screen. \r\nUse mouse wheel to zoom in or out. Left click on your soldier to select it. Do that now.");
                    if (players[0].IsPlayerSelected())
                    {
                        tutorialStage++;
                    }
                    break;
                }
                case 1:
                {
                    GUI.TextArea(new Rect(250, 10, Screen.width - 260, 150), "Very good! You can move around by right-clicking with your mouse somewhere on the map. Try that now.");
                    if (players[0].IsPlayerMoving())
                    {
                        tutorialStage++;
                    }
                    break;
                }
                case 2:
                {
                    GUI.TextArea(new Rect(250, 10, Screen.width - 260, 150), "Excellent! Notice in the top-left corner of your screen, you are using up movement actions. When your soldier is tired, click END TURN button on the lower-right corner of the screen. This will give turn to enemies and replenish your movement actions.");
                    // Movement is back at its maximum after END TURN refills it.
                    if (players[0].movement == players[0].maxMovement)
                    {
                        tutorialStage++;
                    }
                    break;
                }
                case 3:
                {
                    GUI.TextArea(new Rect(250, 10, Screen.width - 260, 150), "You're doing great so far. Now, it's time to learn about combat. Move your soldier within line of sight of the target. Once you have done so, right click on it to shoot. Note: it takes 60 movement actions to attack.");
                    if (enemies[0].hp != enemies[0].maxHP)
                    {
                        tutorialStage++;
                    }
                    break;
                }
                case 4:
                {
                    GUI.TextArea(new Rect(250, 10, Screen.width - 260, 150), "Perfect! Now, always remember: Missing is the Stupidest Strategy™. So don't miss! In other words - the further away you are from your target, the higher is your miss-chance.\r\nThis covers everything you need to know. Hit ESCAPE to go back to Main Menu and try some real missions. Good luck, commander.\r\n\r\nOh, one more thing: if you ever get tired of slow movement animations - use +/- to speed them up or slow them down.");
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the scene for a level. Old objects are hidden, turn state is reset, and units are
    /// spawned and named. A new grid sized for the level is filled with 0, some cells are set to 1
    /// for the second tile kind, and then tiles and pathfinder are regenerated.
    /// </summary>
    void LevelSelected(int index)
    {
        ClearMap();
        isMenuActive = false;
        gameStarted = true;
        tutorialStage = -1;
        // A level starts on the player's turn, with no walk or attack left over from the last one.
        yourTurn = true;
        canMove = true;
        walkPath = null;
        attackPlayer = null;
        attackTarget = null;
        controls.ResetPosition();
        GameObject temp; GameObject temp2;
        switch (index) {
            case 0: {
                tutorialStage = 0;
                temp = Instantiate(soldier, new Vector3(0, 0.05f, 0), Quaternion.identity);
                temp2 = Instantiate(targetDummy, new Vector3(8, 0.5f, 8), Quaternion.identity);
                // The dummy is rotated after spawning and is still listed as an enemy, so it can
                // be targeted and damaged.
                temp2.transform.Rotate(new Vector3(90, 0, 90));
                    
                mapObjs.Add(temp);
                mapObjs.Add(temp2);
                enemies = new PlayerMovement[1];
                players = new PlayerMovement[1];

                players[0] = temp.GetComponent<PlayerMovement>();
                enemies[0] = temp2.GetComponent<PlayerMovement>();

                players[0].playerName = "Hugh Mungus";
                // The sizes are set before the array is allocated, and GenerateMap reads them
                // later. Their order relative to the allocation matters.
                MH = 10;
                MW = 10;
                map = new int[MH, MW];
            
                for (int y = 0; y < MH; y++) {
                    for (int x = 0; x < MW; x++) {
                        map[y, x] = 0;
                    }
                }
                // In map[row, column] form, this first run gives the cells at x 0 to 5 on z 2 the
                // value 1.
                map[2, 0] = 1;
                map[2, 1] = 1;
                map[2, 2] = 1;
                map[2, 3] = 1;
                map[2, 4] = 1;
                map[2, 5] = 1;

                map[5, 3] = 1;
                map[5, 4] = 1;
                map[5, 5] = 1;
                map[5, 6] = 1;
                map[5, 7] = 1;
                map[5, 8] = 1;

                map[4, 8] = 1;
                map[3, 8] = 1;
                map[2, 8] = 1;
                map[1, 8] = 1;
                map[0, 8] = 1;
                break;
            }
            case 1: {
                // Every slot is filled below, because the alive filters read each element.
                enemies = new PlayerMovement[2];
                players = new PlayerMovement[1];

                mapObjs.Add(temp = Instantiate(soldier, new Vector3(0, 0.05f, 0), Quaternion.identity));
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(6, 0.05f, 6), Quaternion.identity));
                enemies[0] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(0, 0.05f, 6), Quaternion.identity));
                enemies[1] = temp2.GetComponent<PlayerMovement>();
                
                players[0] = temp.GetComponent<PlayerMovement>();
                players[0].playerName = "Sir Cumference";
                MH = 10;
                MW = 10;
                map = new int[MH, MW];

                for (int y = 0; y < MH; y++)
                {
                    for (int x = 0; x < MW; x++)
                    {
                        map[y, x] = 0;
                    }
                }
                // Three plus-shaped groups of five cells, centred on column 4 row 4, column 7 row
                // 7 and column 7 row 2.
                map[3, 4] = 1;
                map[4, 3] = 1;
                map[4, 4] = 1;
                map[4, 5] = 1;
                map[5, 4] = 1;

                map[6, 7] = 1;
                map[7, 6] = 1;
                map[7, 7] = 1;
                map[7, 8] = 1;
                map[8, 7] = 1;

                map[1, 7] = 1;
                map[2, 6] = 1;
                map[2, 7] = 1;
                map[2, 8] = 1;
                map[3, 7] = 1;
                break;
            }
            case 2: {
                // Four soldiers start in a 2 by 2 block at x and z 10 to 11, and ten zombies are
                // spread around the 20 by 20 board.
                enemies = new PlayerMovement[10];
                players = new PlayerMovement[4];

                mapObjs.Add(temp = Instantiate(soldier, new Vector3(10, 0.05f, 10), Quaternion.identity));
                players[0] = temp.GetComponent<PlayerMovement>();
                players[0].playerName = "Hugh Mungus";
                mapObjs.Add(temp = Instantiate(soldier, new Vector3(11, 0.05f, 10), Quaternion.identity));
                players[1] = temp.GetComponent<PlayerMovement>();
                players[1].playerName = "Sir Cumference";
                mapObjs.Add(temp = Instantiate(soldier, new Vector3(10, 0.05f, 11), Quaternion.identity));
                players[2] = temp.GetComponent<PlayerMovement>();
                players[2].playerName = "Neil Baiter";
                mapObjs.Add(temp = Instantiate(soldier, new Vector3(11, 0.05f, 11), Quaternion.identity));
                players[3] = temp.GetComponent<PlayerMovement>();
                players[3].playerName = "Jack Mehoff";

                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(0, 0.05f, 0), Quaternion.identity));
                enemies[0] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(17, 0.05f, 2), Quaternion.identity));
                enemies[1] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(19, 0.05f, 2), Quaternion.identity));
                enemies[2] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(0, 0.05f, 18), Quaternion.identity));
                enemies[3] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(3, 0.05f, 3), Quaternion.identity));
                enemies[4] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(19, 0.05f, 19), Quaternion.identity));
                enemies[5] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(5, 0.05f, 18), Quaternion.identity));
                enemies[6] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(14, 0.05f, 19), Quaternion.identity));
                enemies[7] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(1, 0.05f, 3), Quaternion.identity));
                enemies[8] = temp2.GetComponent<PlayerMovement>();
                mapObjs.Add(temp2 = Instantiate(zombie, new Vector3(19, 0.05f, 16), Quaternion.identity));
                enemies[9] = temp2.GetComponent<PlayerMovement>();

                MH = 20;
                MW = 20;
                map = new int[MH, MW];

                for (int y = 0; y < MH; y++)
                {
                    for (int x = 0; x < MW; x++)
                    {
                        map[y, x] = 0;
                    }
                }
                map[1, 2] = 1;
                map[2, 3] = 1; map[2, 13] = 1; map[2, 18] = 1;
                map[3, 4] = 1; map[3, 13] = 1; map[3, 17] = 1;
                map[4, 5] = 1; map[4, 9] = 1; map[4, 13] = 1; map[4, 16] = 1;
                map[5, 8] = 1; map[5, 13] = 1; map[5, 18] = 1;
                map[6, 1] = 1; map[6, 5] = 1; map[6, 6] = 1; map[6, 7] = 1; map[6, 12] = 1; map[6, 18] = 1;
                map[7, 2] = 1; map[7, 11] = 1; map[7, 18] = 1;
                map[8, 3] = 1; map[8, 10] = 1; map[8, 14] = 1; map[8, 18] = 1;
                map[9, 4] = 1; map[9, 9] = 1; map[9, 14] = 1; map[9, 18] = 1;
                map[10, 4] = 1;
                map[11, 4] = 1;
                map[12, 4] = 1; map[12, 12] = 1; map[12, 13] = 1; map[12, 16] = 1; map[12, 17] = 1; map[12, 18] = 1;
                map[13, 4] = 1; map[13, 5] = 1; map[13, 14] = 1;
                map[14, 6] = 1; map[14, 13] = 1;
                map[15, 7] = 1; map[15, 12] = 1; map[15, 18] = 1; map[15, 19] = 1;
                map[16, 8] = 1; map[16, 9] = 1; map[16, 10] = 1; map[16, 11] = 1;
                map[17, 2] = 1; map[17, 3] = 1; map[17, 4] = 1; map[17, 5] = 1; map[17, 14] = 1;
                break;
            }
        }
        // Built only after the new map is complete, so the tiles and the pathfinder both match it.
        GenerateMap();
        astar = new AStar(map, tiles);
    }
}

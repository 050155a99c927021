using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state and rules. The statics are shared with TilesScript, the pause and result
/// panels and the menus; the instance (gameGui) deals the level, runs the timer and shows the
/// time and score. Chapters 0-5 are 2D tile levels, chapters 6-7 3D cube levels.
/// </summary>
public class GameGUI : MonoBehaviour
{
    // Chosen chapter and level, both counted from 0; -1 means no chapter chosen yet.
    public static int globalChapter = -1;
    public static int globalLevel = 0;
    public static bool started;
    public static bool isFree;
    public static int currentChoose;

    // The ads-removal purchase; only read here.
    public static int removedAds;
    public static float lastInterstitialTime;
    public static float showAdsTime;

    // Camera field of view of the 3D level, recorded at its start.
    public static float originalFOV = 60f;

    // The level's state.
    public static GameGUI gameGui;
    public static bool gamePlaying, gameFinished, gamePaused;
    public static bool showWin, showLose, timedOut, playedTimeOutSound;
    public static bool enabledTimer = true;
    public static int totalPoints, starsWon, star2Points, star3Points;
    public static GameObject selectedtile;
    public static string lastTileMatched = string.Empty;
    public static int greenDragonCounter, redDragonCounter, blackDragonCounter, sleepingCounter;
    public static int bambooCounter = 1, circleCounter = 1;
    public static bool bambooFlushAchieve, circleFlushAchieve;

    // Scene objects handed over in Awake: the selection and hover effects, and the 3D level's
    // pooled hide effects.
    public static GameObject selectedeffect, selectedeffect2;
    public static GameObject bamboohideeffect1, bamboohideeffect2, characterhideeffect1, characterhideeffect2;
    public static GameObject circlehideeffect1, circlehideeffect2, dragonhideeffect1, dragonhideeffect2;
    public static bool showingBambooEffect, showingCharacterEffect, showingCircleEffect, showingDragonEffect;
    public static float hideBambooDelayTime, hideCharacterDelayTime, hideCircleDelayTime, hideDragonDelayTime;

    // Effect prefabs the 2D tiles instantiate.
    public GameObject bambooEffect, dragonEffect, characterEffect, circleEffect, sleepEffect, refreshEffect;

    // Scene objects for the statics above (same names, camel case).
    public GameObject selectedEffect, selectedEffect2;
    public GameObject bambooHideEffect1, bambooHideEffect2, characterHideEffect1, characterHideEffect2;
    public GameObject circleHideEffect1, circleHideEffect2, dragonHideEffect1, dragonHideEffect2;

    // Time left and score; either may be missing or removed itself (no sprite).
    public SpriteText timeText, scoreText;

    // The 3D level's camera control, reset at the start.
    public CameraRelativeControlExt cameraControl;

    // Seconds per pair on the timer, and the points of a pair and of a quick pair.
    public const float secondsPerPair = 10f;
    public const int pairPoints = 10;
    public const int quickPairBonus = 10;
    public const float quickPairSeconds = 2f;

    public float timeLeft;
    public List<GameObject> tiles = new List<GameObject>();
    public List<GameObject> openTiles = new List<GameObject>();

    private System.Random random;
    private float lastClickTime;
    private float secondsBetweenClicks = float.MaxValue;
    private int shownTime = -1;
    private int shownPoints = -1;

    private static readonly string[] suits = { "bamboo", "circle", "character", "dragons" };

    void Awake()
    {
        gameGui = this;

        selectedeffect = Hidden(selectedEffect);
        selectedeffect2 = Hidden(selectedEffect2);
        bamboohideeffect1 = Hidden(bambooHideEffect1);
        bamboohideeffect2 = Hidden(bambooHideEffect2);
        characterhideeffect1 = Hidden(characterHideEffect1);
        characterhideeffect2 = Hidden(characterHideEffect2);
        circlehideeffect1 = Hidden(circleHideEffect1);
        circlehideeffect2 = Hidden(circleHideEffect2);
        dragonhideeffect1 = Hidden(dragonHideEffect1);
        dragonhideeffect2 = Hidden(dragonHideEffect2);

        // The state is reset here, before any Start, so the pause menu reads this level's timer
        // setting; the deal waits for Start, after SetLevel has set globalLevel.
        ResetLevelState();
    }

    void Start()
    {
        random = new System.Random(globalChapter * 100 + globalLevel);
        lastClickTime = Time.time;

        int pairs = globalChapter > 5 ? Deal3d() : Deal2d();
        star2Points = 12 * pairs;
        star3Points = 15 * pairs;
        timeLeft = secondsPerPair * pairs;

        if (globalChapter > 5)
        {
            originalFOV = Camera.main.fieldOfView;
            cameraControl.ResetCamera(Vector3.zero);
        }
        ShowTimeAndScore();
    }

    void Update()
    {
        if (enabledTimer && gamePlaying && !gamePaused && !gameFinished && !showWin && !timedOut)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0f)
            {
                timeLeft = 0f;
                timedOut = true;
                showLose = true;
            }
        }

        // Each pooled hide effect pair goes out one second after TilesScript shows it.
        UpdateHideEffect(ref showingBambooEffect, ref hideBambooDelayTime, bamboohideeffect1, bamboohideeffect2);
        UpdateHideEffect(ref showingCharacterEffect, ref hideCharacterDelayTime, characterhideeffect1, characterhideeffect2);
        UpdateHideEffect(ref showingCircleEffect, ref hideCircleDelayTime, circlehideeffect1, circlehideeffect2);
        UpdateHideEffect(ref showingDragonEffect, ref hideDragonDelayTime, dragonhideeffect1, dragonhideeffect2);

        ShowTimeAndScore();
    }

    void ResetLevelState()
    {
        gamePlaying = true;
        gameFinished = gamePaused = showWin = showLose = timedOut = playedTimeOutSound = false;
        totalPoints = starsWon = 0;
        selectedtile = null;
        lastTileMatched = string.Empty;
        greenDragonCounter = redDragonCounter = blackDragonCounter = sleepingCounter = 0;
        bambooCounter = circleCounter = 1;
        bambooFlushAchieve = circleFlushAchieve = false;
        showingBambooEffect = showingCharacterEffect = showingCircleEffect = showingDragonEffect = false;
        enabledTimer = PlayerPrefs.GetInt("timerStateOn", 1) == 1;
    }

    static GameObject Hidden(GameObject sceneObject)
    {
        if (sceneObject)
        {
            sceneObject.SetActive(false);
        }
        return sceneObject;
    }

    static void UpdateHideEffect(ref bool showing, ref float delay, GameObject effect1, GameObject effect2)
    {
        if (!showing)
        {
            return;
        }
        delay += Time.deltaTime;
        if (delay >= 1f)
        {
            if (effect1) effect1.SetActive(false);
            if (effect2) effect2.SetActive(false);
            showing = false;
        }
    }

    void ShowTimeAndScore()
    {
        int seconds = Mathf.CeilToInt(timeLeft);
        if (timeText && seconds != shownTime)
        {
            shownTime = seconds;
            timeText.text = seconds.ToString();
        }
        if (scoreText && totalPoints != shownPoints)
        {
            shownPoints = totalPoints;
            scoreText.text = totalPoints.ToString();
        }
    }

    // ---------------------------------------------------------------- deal

    /// <summary>
    /// Faces "bamboo_1".."bamboo_9", "circle_1".., "character_1".., "dragons_1".."dragons_3",
    /// shuffled, the first count of them.
    /// </summary>
    List<string> DrawFaces(int count)
    {
        List<string> faces = new List<string>();
        foreach (string suit in suits)
        {
            int numbers = suit == "dragons" ? 3 : 9;
            for (int n = 1; n <= numbers; n++)
            {
                faces.Add(suit + "_" + n);
            }
        }
        Shuffle(faces);
        return faces.GetRange(0, count);
    }

    void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }

    GameObject MakeTile(string name, int row, int column, int depth, Color color)
    {
        GameObject tile = new GameObject(name);
        tile.AddComponent<MeshRenderer>().material.color = color;
        tile.AddComponent<BoxCollider>();
        // The colour is set first: TilesScript's Start keeps it as the cube's own colour.
        TilesScript tilesScript = tile.AddComponent<TilesScript>();
        tilesScript.row = row;
        tilesScript.column = column;
        tilesScript.depth = depth;
        tiles.Add(tile);
        return tile;
    }

    /// <summary>
    /// 34 tiles: rows 0-3 x columns 0-5 at depth 0, rows 1-2 x columns 1-4 at depth 1 and rows
    /// 1-2 of column 2 at depth 2, laid out for the orthographic GameCamera looking along +z.
    /// </summary>
    int Deal2d()
    {
        for (int depth = 0; depth < 3; depth++)
        {
            int firstRow = depth == 0 ? 0 : 1, lastRow = depth == 0 ? 3 : 2;
            int firstColumn = depth == 0 ? 0 : depth == 1 ? 1 : 2, lastColumn = depth == 0 ? 5 : depth == 1 ? 4 : 2;
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    GameObject tile = MakeTile("tile", row, column, depth, Color.white);
                    PlaceTile2d(tile);
                    tile.transform.localScale = new Vector3(1.2f, 1.6f, 0.4f);
                }
            }
        }

        List<string> faces = new List<string>();
        foreach (string face in DrawFaces(tiles.Count / 2))
        {
            faces.Add(face);
            faces.Add(face);
        }
        DealFaces2d(tiles, faces);
        return tiles.Count / 2;
    }

    static void PlaceTile2d(GameObject tile)
    {
        TilesScript tilesScript = tile.GetComponent<TilesScript>();
        // Higher layers sit nearer the camera, so a ray hits the top tile first.
        tile.transform.position = new Vector3((tilesScript.column - 2.5f) * 1.3f, (1.5f - tilesScript.row) * 1.7f, -tilesScript.depth * 0.5f);
    }

    /// <summary>
    /// Gives the tiles the faces, shuffled until two open tiles match; after 50 tries two open
    /// tiles are given the same face.
    /// </summary>
    void DealFaces2d(List<GameObject> board, List<string> faces)
    {
        for (int attempt = 0; attempt < 50; attempt++)
        {
            Shuffle(faces);
            for (int i = 0; i < board.Count; i++)
            {
                SetFace2d(board[i], faces[i]);
            }
            setupOpenTilesArray2d();
            if (anyOpenTileHasAnOpenMatch2d())
            {
                return;
            }
        }

        if (openTiles.Count >= 2)
        {
            // The partner of the first open tile's face takes the second open tile's face.
            GameObject first = openTiles[0], second = openTiles[1];
            GameObject partner = board.Find(t => t != first && t.name == first.name);
            string secondName = second.name;
            SetFace2d(second, first.name.Substring("tile_".Length));
            SetFace2d(partner, secondName.Substring("tile_".Length));
            setupOpenTilesArray2d();
        }
    }

    static void SetFace2d(GameObject tile, string face)
    {
        tile.name = "tile_" + face;
        tile.GetComponent<TilesScript>().mytag = tile.name;
    }

    /// <summary>
    /// 36 cubes in a 4 x 3 x 3 block centred on the origin, 1.1 apart; the two cubes of a pair are
    /// "cube_face_a" and "cube_face_b".
    /// </summary>
    int Deal3d()
    {
        List<string> names = new List<string>();
        foreach (string face in DrawFaces(18))
        {
            names.Add("cube_" + face + "_a");
            names.Add("cube_" + face + "_b");
        }
        Shuffle(names);

        int next = 0;
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                for (int z = 0; z < 3; z++)
                {
                    string name = names[next++];
                    GameObject cube = MakeTile(name, y, x, z, SuitColor(name));
                    cube.transform.position = new Vector3((x - 1.5f) * 1.1f, (y - 1f) * 1.1f, (z - 1f) * 1.1f);
                }
            }
        }
        return names.Count / 2;
    }

    static Color SuitColor(string name)
    {
        if (name.IndexOf("bamboo") > 0) return new Color(0.6f, 0.85f, 0.6f);
        if (name.IndexOf("circle") > 0) return new Color(0.95f, 0.85f, 0.5f);
        if (name.IndexOf("character") > 0) return new Color(0.6f, 0.7f, 0.95f);
        return new Color(0.9f, 0.6f, 0.9f);
    }

    // ---------------------------------------------------------------- 2D rules

    GameObject TileAt(int row, int column, int depth)
    {
        foreach (GameObject tile in tiles)
        {
            if (tile && tile.activeSelf)
            {
                TilesScript tilesScript = tile.GetComponent<TilesScript>();
                if (tilesScript.row == row && tilesScript.column == column && tilesScript.depth == depth)
                {
                    return tile;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Open: no tile lies on it, and its left or right neighbour at its depth is gone.
    /// </summary>
    public bool isTileOpen2d(GameObject tile)
    {
        TilesScript tilesScript = tile.GetComponent<TilesScript>();
        if (TileAt(tilesScript.row, tilesScript.column, tilesScript.depth + 1) != null)
        {
            return false;
        }
        return TileAt(tilesScript.row, tilesScript.column - 1, tilesScript.depth) == null
            || TileAt(tilesScript.row, tilesScript.column + 1, tilesScript.depth) == null;
    }

    public void setupOpenTilesArray2d()
    {
        openTiles.Clear();
        foreach (GameObject tile in tiles)
        {
            if (tile && tile.activeSelf && isTileOpen2d(tile))
            {
                openTiles.Add(tile);
            }
        }
    }

    /// <summary>
    /// Whether two of the tiles listed by setupOpenTilesArray2d share a face.
    /// </summary>
    public bool anyOpenTileHasAnOpenMatch2d()
    {
        HashSet<string> seen = new HashSet<string>();
        foreach (GameObject tile in openTiles)
        {
            if (!seen.Add(tile.name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deals the remaining tiles' faces anew until an open pair exists. When the last pair is
    /// stacked in one cell, its top tile is first laid on a free cell of the bottom layer's edge
    /// row, or no deal could open both.
    /// </summary>
    public void reshuffleTilePositions2d()
    {
        List<GameObject> remaining = tiles.FindAll(t => t && t.activeSelf);
        if (remaining.Count < 2)
        {
            return;
        }

        setupOpenTilesArray2d();
        if (openTiles.Count < 2)
        {
            TilesScript top = openTiles[0].GetComponent<TilesScript>();
            for (int column = 0; column <= 5; column++)
            {
                if (TileAt(0, column, 0) == null)
                {
                    top.row = 0;
                    top.column = column;
                    top.depth = 0;
                    PlaceTile2d(openTiles[0]);
                    break;
                }
            }
        }

        List<string> faces = remaining.ConvertAll(t => t.name.Substring("tile_".Length));
        DealFaces2d(remaining, faces);
    }

    public void checkPuzzleTilesWon2d()
    {
        checkPuzzleTilesWon();
    }

    /// <summary>
    /// The level is won when no tile or cube is left while it is played.
    /// </summary>
    public void checkPuzzleTilesWon()
    {
        if (Playing() && !tiles.Exists(t => t && t.activeSelf))
        {
            showWin = true;
        }
    }

    // ---------------------------------------------------------------- score

    // The score and the win count only while the level is played: not once it is finished or its time ran out.
    static bool Playing()
    {
        return gamePlaying && !gameFinished && !timedOut;
    }

    /// <summary>
    /// Keeps the seconds since the previous tile click and starts counting again.
    /// </summary>
    public void resetDoubleClickTimer()
    {
        secondsBetweenClicks = Time.time - lastClickTime;
        lastClickTime = Time.time;
    }

    /// <summary>
    /// 10 points for the pair just matched, 10 more when its two clicks were under 2 s apart.
    /// </summary>
    public void updateScore()
    {
        if (!Playing())
        {
            return;
        }
        totalPoints += pairPoints;
        if (secondsBetweenClicks < quickPairSeconds)
        {
            totalPoints += quickPairBonus;
        }
    }

    // ---------------------------------------------------------------- ads timing

    public static float GetCurrentTime()
    {
        return Time.realtimeSinceStartup;
    }

    public static float SecondsSinceLastInterstitial()
    {
        return GetCurrentTime() - lastInterstitialTime;
    }
}

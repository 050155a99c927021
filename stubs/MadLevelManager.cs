// Stand-in for the MadLevelManager package (namespace MadLevelManager): the level configuration,
// MadLevel, MadLevelProfile, MadLevelGridLayout, MadLevelIcon, MadText and MadDragStopDraggable (the pages' swipe).
// Only the members the game's scripts call, plus what their behaviour needs.
// The configuration is read on first use from Resources/LevelConfiguration.txt (format described there).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
    /// <summary>The levels and their groups, in order.</summary>
    public class MadLevelConfiguration
    {
        public class Group
        {
            public int id;
            public string name;
        }

        public class Level
        {
            public string name;
            public string sceneName;
            public string arguments;
            public int groupId;
        }

        public List<Group> groups = new List<Group>();
        public List<Level> levels = new List<Level>();

        public Group FindGroupByName(string name)
        {
            foreach (Group g in groups)
                if (g.name == name) return g;
            return null;
        }

        public List<Level> GetLevelsInGroup(int groupId)
        {
            List<Level> list = new List<Level>();
            foreach (Level l in levels)
                if (l.groupId == groupId) list.Add(l);
            return list;
        }

        static readonly Regex Range = new Regex(@"\{(-?\d+)\.\.(-?\d+)\}");

        /// <summary>
        /// Lines: "# comment", blank, "group ID NAME" (starts a group), or "NAME | SCENE | ARGUMENTS"
        /// (a level of the current group). "{a..b}" is a range: a level line with ranges makes one
        /// level per step, every range on the line stepping together.
        /// </summary>
        public static MadLevelConfiguration Parse(string text)
        {
            MadLevelConfiguration config = new MadLevelConfiguration();
            Group current = null;
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;

                if (line.StartsWith("group "))
                {
                    string rest = line.Substring(6).Trim();
                    int space = rest.IndexOf(' ');
                    if (space < 0) throw new FormatException("level configuration line " + (n + 1) + ": group needs an id and a name");
                    current = new Group();
                    current.id = int.Parse(rest.Substring(0, space), CultureInfo.InvariantCulture);
                    current.name = rest.Substring(space + 1).Trim();
                    config.groups.Add(current);
                    continue;
                }

                string[] parts = line.Split('|');
                if (parts.Length != 3 || current == null)
                    throw new FormatException("level configuration line " + (n + 1) + ": expected NAME | SCENE | ARGUMENTS after a group line");

                MatchCollection ranges = Range.Matches(line);
                int count = 1;
                if (ranges.Count > 0)
                {
                    count = RangeLength(ranges[0]);
                    foreach (Match m in ranges)
                        if (RangeLength(m) != count)
                            throw new FormatException("level configuration line " + (n + 1) + ": ranges of different lengths");
                }

                for (int i = 0; i < count; i++)
                {
                    int step = i;
                    string expanded = Range.Replace(line, m => (int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) + step).ToString(CultureInfo.InvariantCulture));
                    string[] p = expanded.Split('|');
                    Level level = new Level();
                    level.name = p[0].Trim();
                    level.sceneName = p[1].Trim();
                    level.arguments = p[2].Trim();
                    level.groupId = current.id;
                    config.levels.Add(level);
                }
            }
            return config;
        }

        static int RangeLength(Match m)
        {
            int a = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            int b = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            return Math.Max(0, b - a + 1);
        }
    }

    /// <summary>
    /// The active configuration and the level that MadLevel loaded. arguments belong to the level
    /// that MadLevel loaded: any other scene load clears them.
    /// </summary>
    public static class MadLevel
    {
        /// <summary>Resources path of the level configuration (Resources/LevelConfiguration.txt).</summary>
        public const string ConfigurationResource = "LevelConfiguration";

        private static MadLevelConfiguration configuration;
        private static string arg = "";
        private static string pendingScene;

        public static string lastPlayedLevelName;
        public static string currentLevelName;

        static MadLevel()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        public static MadLevelConfiguration activeConfiguration
        {
            get
            {
                if (configuration == null)
                {
                    TextAsset asset = Resources.Load(ConfigurationResource) as TextAsset;
                    if (asset == null)
                    {
                        Debug.LogError("MadLevel: level configuration Resources/" + ConfigurationResource + ".txt not found");
                        configuration = new MadLevelConfiguration();
                    }
                    else
                    {
                        configuration = MadLevelConfiguration.Parse(asset.text);
                    }
                }
                return configuration;
            }
        }

        public static string arguments
        {
            get { return arg; }
            set { arg = value ?? ""; }
        }

        /// <summary>Sets arguments, lastPlayedLevelName and currentLevelName, then loads the scene.</summary>
        public static void LoadLevel(string levelName, string sceneName, string levelArguments)
        {
            arguments = levelArguments;
            lastPlayedLevelName = levelName;
            currentLevelName = levelName;
            pendingScene = sceneName;
            SceneManager.LoadScene(sceneName);
        }

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (pendingScene == null || scene.name != pendingScene)
                arg = "";
            pendingScene = null;
        }
    }

    /// <summary>
    /// Per-level data kept in PlayerPrefs as one string under the key "MadLevelProfile", one entry a
    /// line: "level TAB key TAB value". Lock and completion are the keys "@locked" and "@completed".
    /// </summary>
    public static class MadLevelProfile
    {
        public const string PrefsKey = "MadLevelProfile";
        private const string LockedKey = "@locked";
        private const string CompletedKey = "@completed";

        public static void SetLocked(string levelName, bool locked) { SetLevelBoolean(levelName, LockedKey, locked); }
        public static void SetCompleted(string levelName, bool completed) { SetLevelBoolean(levelName, CompletedKey, completed); }
        public static bool IsCompleted(string levelName) { return GetLevelBoolean(levelName, CompletedKey); }

        public static int GetLevelInteger(string levelName, string property)
        {
            int value;
            string s = GetValue(levelName, property);
            if (s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
            return 0;
        }

        public static void SetLevelInteger(string levelName, string property, int value)
        {
            SetValue(levelName, property, value.ToString(CultureInfo.InvariantCulture));
        }

        public static bool GetLevelBoolean(string levelName, string property)
        {
            return GetValue(levelName, property) == "true";
        }

        public static void SetLevelBoolean(string levelName, string property, bool value)
        {
            SetValue(levelName, property, value ? "true" : "false");
        }

        /// <summary>Clears all level data.</summary>
        public static void Reset()
        {
            PlayerPrefs.DeleteKey(PrefsKey);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        private static string GetValue(string levelName, string property)
        {
            string value;
            return Load().TryGetValue(Clean(levelName) + "\t" + Clean(property), out value) ? value : null;
        }

        private static void SetValue(string levelName, string property, string value)
        {
            SortedDictionary<string, string> data = Load();
            data[Clean(levelName) + "\t" + Clean(property)] = value;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> e in data)
                sb.Append(e.Key).Append('\t').Append(e.Value).Append('\n');
            PlayerPrefs.SetString(PrefsKey, sb.ToString());
        }

        private static SortedDictionary<string, string> Load()
        {
            SortedDictionary<string, string> data = new SortedDictionary<string, string>(StringComparer.Ordinal);
            if (!PlayerPrefs.HasKey(PrefsKey)) return data;
            foreach (string line in PlayerPrefs.GetString(PrefsKey).Split('\n'))
            {
                int last = line.LastIndexOf('\t');
                if (last <= 0) continue;
                data[line.Substring(0, last)] = line.Substring(last + 1);
            }
            return data;
        }

        private static string Clean(string s)
        {
            return (s ?? "").Replace('\t', ' ').Replace('\n', ' ');
        }
    }

    /// <summary>
    /// Builds one icon per level of its configuration group from iconTemplate, under its own
    /// transform. Icons are named after their level ("World 3", "3-12") and laid out page by page
    /// (gridWidth x gridHeight cells of cellWidth x cellHeight, pages side by side along x).
    /// </summary>
    public class MadLevelGridLayout : MonoBehaviour
    {
        public int configurationGroup;
        public GameObject iconTemplate;
        public int gridWidth = 5;
        public int gridHeight = 4;
        public float cellWidth = 1.5f;
        public float cellHeight = 1.5f;

        private List<MadLevelIcon> icons = new List<MadLevelIcon>();
        private bool built;
        internal int pages;

        void Start()
        {
            if (!built) UpdateLayout(false);
        }

        public void UpdateLayout(bool forceDelete)
        {
            foreach (MadLevelIcon old in icons)
                if (old != null) DestroyImmediate(old.gameObject);
            icons.Clear();
            built = true;

            if (iconTemplate == null)
            {
                Debug.LogError("MadLevelGridLayout: no icon template");
                return;
            }

            List<MadLevelConfiguration.Level> levels = MadLevel.activeConfiguration.GetLevelsInGroup(configurationGroup);
            int perPage = Math.Max(1, gridWidth * gridHeight);
            int width = Math.Max(1, gridWidth);
            pages = (levels.Count + perPage - 1) / perPage;
            for (int i = 0; i < levels.Count; i++)
            {
                MadLevelConfiguration.Level level = levels[i];
                GameObject go = (GameObject)Instantiate(iconTemplate);
                go.name = level.name;
                go.transform.SetParent(transform, false);
                int page = i / perPage;
                int row = (i % perPage) / width;
                int col = i % width;
                go.transform.localPosition = new Vector3(
                    page * width * cellWidth + (col - (width - 1) / 2f) * cellWidth,
                    ((gridHeight - 1) / 2f - row) * cellHeight,
                    0f);

                MadLevelIcon icon = go.GetComponent<MadLevelIcon>();
                if (icon == null) icon = go.AddComponent<MadLevelIcon>();
                icon.levelName = level.name;
                icon.levelSceneName = level.sceneName;
                icon.levelArguments = level.arguments;
                if (icon.levelNumber != null)
                    icon.levelNumber.text = (i + 1).ToString(CultureInfo.InvariantCulture);

                go.SetActive(true);
                icons.Add(icon);
            }
        }

        /// <summary>The icon of MadLevel.lastPlayedLevelName when it is in this group, else the first icon.</summary>
        public MadLevelIcon GetCurrentIcon()
        {
            MadLevelIcon first = null;
            foreach (MadLevelIcon icon in icons)
            {
                if (icon == null) continue;
                if (first == null) first = icon;
                if (icon.levelName == MadLevel.lastPlayedLevelName) return icon;
            }
            return first;
        }
    }

    /// <summary>
    /// One level's icon. levelNumber is the MadText that the layout sets to the level's number
    /// ("1".."N"). A press and release on the icon loads its level.
    /// </summary>
    public class MadLevelIcon : MonoBehaviour
    {
        public MadText levelNumber;
        public string levelName;
        public string levelSceneName;
        public string levelArguments;

        private bool pressed;

        public void LoadLevel()
        {
            MadLevel.LoadLevel(levelName, levelSceneName, levelArguments);
        }

        void OnMouseDown()
        {
            pressed = true;
        }

        void OnMouseUp()
        {
            if (pressed)
            {
                pressed = false;
                LoadLevel();
            }
        }
    }

    /// <summary>A text sprite: only its text.</summary>
    public class MadText : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>
    /// Swipes the pages of the grid layout on its object: a one-finger drag moves them along x, and on
    /// release they slide to the nearest page. Its state says whether it is being dragged or still moving.
    /// </summary>
    public class MadDragStopDraggable : MonoBehaviour
    {
        public bool dragging;
        public bool animating;
        private float lastX;

        void Update()
        {
            if (Input.touchCount == 1)
            {
                Touch touch = Input.touches[0];
                float x = Camera.main.ScreenToWorldPoint(touch.position).x;
                if (touch.phase == TouchPhase.Began) dragging = true;
                else if (dragging) transform.position += new Vector3(x - lastX, 0f, 0f);
                lastX = x;
                if (touch.phase == TouchPhase.Ended) { dragging = false; animating = true; }
            }
            if (animating)
            {
                MadLevelGridLayout grid = GetComponent<MadLevelGridLayout>();
                float page = grid.gridWidth * grid.cellWidth, at = transform.position.x, step = 4f * page * Time.deltaTime;
                float target = -Math.Min(Math.Max(0, (float)Math.Round(-at / page)), grid.pages - 1) * page;
                at = Math.Abs(target - at) <= step ? target : at + Math.Sign(target - at) * step;
                transform.position = new Vector3(at, transform.position.y, transform.position.z);
                animating = at != target;
            }
        }
    }
}

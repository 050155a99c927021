/*
 * Drives one clickable tile of a tile-matching board. Each tile reads shared static state on
 * GameGUI to tell whether it is the current selection, draws the shared highlight effects, and
 * turns a mouse click or a joystick cursor's Submit press into a select or pair attempt.
 * GameGUI.globalChapter picks between two modes: above 5, tiles are positioned and tinted directly
 * in world space; at 5 or below, effect positions are mapped from the game camera to an effect
 * camera and only open tiles can be picked. A click is OnMouseDown setting wasClicked, then
 * OnMouseUp, which selects the tile, moves the selection on a name mismatch, or removes both tiles
 * on a match.
 */
using UnityEngine;

public class TilesScript : MonoBehaviour
{
    public int row;
    public int column;
    public int depth;
    public int tile;
    /// <summary>
    /// Set by OnMouseDown and consumed by OnMouseUp, so a release only counts after a valid press
    /// on this tile. OnMouseExit clears it, so pressing here and releasing elsewhere does nothing.
    /// </summary>
    public bool wasClicked;
    /// <summary>
    /// Tint to restore after highlighting. It is captured in Start only above chapter 5, and only
    /// read in that mode.
    /// </summary>
    public Color originalColor;
    /// <summary>
    /// Name used for pairing and suit detection; two tiles match when these strings are equal.
    /// </summary>
    public string mytag = string.Empty;

    /// <summary>
    /// Edge flag for chapters 5 and below, so the selection effect is placed once when the tile
    /// becomes selected rather than every frame.
    /// </summary>
    private bool unselected = true;

    public void Start()
    {
        if (GameGUI.globalChapter > 5)
        {
            // Drops the last two characters of the object name, e.g. a 12-character name gives a
            // 10-character tag. A name shorter than two characters makes Substring throw.
            mytag = gameObject.name.Substring(0, gameObject.name.Length - 2);
            originalColor = GetComponent<Renderer>().material.color;
        }
        else
        {
            mytag = gameObject.name;
        }
    }

    public void Update()
    {
        if (GameGUI.globalChapter > 5)
        {
            if (GameGUI.selectedtile == gameObject)
            {
                // The cyan tint doubles as an "already shown" marker, so the selection effect is
                // moved only on the first frame after selection.
                if (GetComponent<Renderer>().material.color != Color.cyan)
                {
                    GetComponent<Renderer>().material.color = Color.cyan;
                    GameGUI.selectedeffect.transform.position = getGameObjectPosition();
                    GameGUI.selectedeffect.transform.rotation = getGameObjectRotation();
                    GameGUI.selectedeffect.SetActive(true);
                }
            }
            else if (GetComponent<Renderer>().material.color == Color.white)
            {
                GetComponent<Renderer>().material.color = originalColor;
            }
        }
        else if (GameGUI.selectedtile == gameObject)
        {
            if (unselected)
            {
                // Only builds with AndroidVersion.none tint the tile; other builds rely on the
                // selection effect alone.
                if (GamePlay.androidversion == AndroidVersion.none)
                {
                    GetComponent<Renderer>().material.color = Color.cyan;
                }
                GameGUI.selectedeffect.transform.position = getGameObjectPosition();
                GameGUI.selectedeffect.transform.rotation = getGameObjectRotation();
                GameGUI.selectedeffect.SetActive(true);
                unselected = false;
            }
        }
        else
        {
            // Runs once when the selection moves away, resetting the tint and re-arming the edge
            // flag.
            if (!unselected)
            {
                if (GamePlay.androidversion == AndroidVersion.none)
                {
                    GetComponent<Renderer>().material.color = Color.white;
                }
                unselected = true;
            }
        }

        // Hides the mesh while paused and shows it again on resume, touching the renderer only
        // when its state differs.
        if (GameGUI.gamePaused && gameObject.GetComponent<MeshRenderer>().enabled)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
        else if (!GameGUI.gamePaused && !gameObject.GetComponent<MeshRenderer>().enabled)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = true;
        }

        // Joystick path: every tile runs this on a Submit press, but only the tile the ray hits
        // reacts, so a single press produces a single click.
        if (!GameGUI.gamePaused && !GameGUI.gameFinished)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene3D")
            {
                if (Input.GetButtonDown("Submit"))
                {
                    // In GameScene3D the cursor's transform position is used directly as a screen
                    // point; z is zeroed before building the ray.
                    Vector3 screenPoint = CJoystickCursor3D.Instance.transform.position;
                    screenPoint.z = 0.0f;
                    Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(screenPoint);

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == gameObject)
                        {
                            // Calls press then release back to back to act as a complete click.
                            OnMouseDown();
                            OnMouseUp();
                        }
                    }
                }
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene")
            {
                if (Input.GetButtonDown("Submit"))
                {
                    // In GameScene the cursor sits in world space, so it is projected through
                    // GameCamera to get the screen point for the ray.
                    Vector3 screenPoint =           GameObject.Find("GameCamera").GetComponent<Camera>().WorldToScreenPoint(CJoystickCursor.Instance.transform.position);
                    screenPoint.z = 0.0f;
                    Ray ray = GameObject.Find("GameCamera").GetComponent<Camera>().ScreenPointToRay(screenPoint);
                    
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == gameObject)
                        {
                            OnMouseDown();
                            OnMouseUp();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a click. Above chapter 5 any tile can be pressed. At 5 or below, a tile that
    /// isOpenTile2d rejects plays the sleeping sound, spawns sleepEffect and increments
    /// sleepingCounter instead.
    /// </summary>
    public void OnMouseDown()
    {
        if (GameGUI.globalChapter > 5)
        {
            wasClicked = true;
            Activate();
        }
        else
        {
            // wasClicked stays false on this path, so the following OnMouseUp only clears the
            // hover effect.
            if (!GameGUI.gameGui.isTileOpen2d(gameObject))
            {
                SoundEffect.Play(Sound.sleeping);
                Vector3 position = getGameObjectPosition();
                GameObject.Instantiate(GameGUI.gameGui.sleepEffect, position, new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
                ++GameGUI.sleepingCounter;
            }
            else
            {
                wasClicked = true;
                Activate();
            }
        }
    }

    /// <summary>
    /// Finishes a click and resolves it against GameGUI.selectedtile. With no selection, this tile
    /// becomes the selection. Clicking the selected tile again leaves the selection as it is. A
    /// tile whose tag equals the selected name removes both tiles. A different tile becomes the new
    /// selection and plays the bad-tile sound.
    /// </summary>
    public void OnMouseUp()
    {
        if (!wasClicked)
        {
            Deactivate();
            return;
        }

        wasClicked = false;
        if (GameGUI.selectedtile == gameObject)
        {
            Deactivate();
            return;
        }

        // The double-click timer is reset only for a genuine click on a tile other than the
        // current selection.
        GameGUI.gameGui.resetDoubleClickTimer();
        if (GameGUI.selectedtile == null)
        {
            GameGUI.selectedtile = gameObject;
        }
        else
        {
            // The trim runs before the chapter test, so the selected tile's name needs at least
            // two characters even in chapters 5 and below, where the untrimmed name replaces it.
            string selectedTileName = GameGUI.selectedtile.name.Substring(0, GameGUI.selectedtile.name.Length - 2);
            if (GameGUI.globalChapter < 6)
            {
                selectedTileName = GameGUI.selectedtile.name;
            }
            // In chapters above 5 both sides are trimmed names; otherwise both are full object
            // names.
            if (mytag.Equals(selectedTileName))
            {
                GameGUI.selectedeffect.SetActive(false);
                GameGUI.selectedeffect2.SetActive(false);

                if (GameGUI.globalChapter > 5)
                {
                    // IndexOf must be greater than 0, so the suit word has to appear after the
                    // first character. A tag starting with the suit word is not treated as that
                    // suit.
                    if (mytag.IndexOf("bamboo") > 0)
                    {
                        GameGUI.bamboohideeffect1.transform.position = getSelectedObjectPosition();
                        GameGUI.bamboohideeffect1.transform.rotation = getSelectedObjectRotation();
                        GameGUI.bamboohideeffect1.SetActive(true);
                        GameGUI.bamboohideeffect2.transform.position = getGameObjectPosition();
                        GameGUI.bamboohideeffect2.transform.rotation = getGameObjectRotation();
                        GameGUI.bamboohideeffect2.SetActive(true);
                        GameGUI.showingBambooEffect = true;
                        GameGUI.hideBambooDelayTime = 0.0f;
                        SoundEffect.Play(Sound.bamboo);
                        GameGUI.lastTileMatched = selectedTileName;
                        // Flush achievement progress is only tracked on builds with
                        // AndroidVersion.none or Amazon.
                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            CheckBambooFlushAch(selectedTileName);
                        }
                    }

                    if (mytag.IndexOf("character") > 0)
                    {
                        GameGUI.characterhideeffect1.transform.position = getSelectedObjectPosition();
                        GameGUI.characterhideeffect1.transform.rotation = getSelectedObjectRotation();
                        GameGUI.characterhideeffect1.SetActive(true);
                        GameGUI.characterhideeffect2.transform.position = getGameObjectPosition();
                        GameGUI.characterhideeffect2.transform.rotation = getGameObjectRotation();
                        GameGUI.characterhideeffect2.SetActive(true);
                        GameGUI.showingCharacterEffect = true;
                        GameGUI.hideCharacterDelayTime = 0.0f;
                        GameGUI.lastTileMatched = selectedTileName;
                        SoundEffect.Play(Sound.character);
                    }

                    if (mytag.IndexOf("circle") > 0)
                    {
                        GameGUI.circlehideeffect1.transform.position = getSelectedObjectPosition();
                        GameGUI.circlehideeffect1.transform.rotation = getSelectedObjectRotation();
                        GameGUI.circlehideeffect1.SetActive(true);
                        GameGUI.circlehideeffect2.transform.position = getGameObjectPosition();
                        GameGUI.circlehideeffect2.transform.rotation = getGameObjectRotation();
                        GameGUI.circlehideeffect2.SetActive(true);
                        GameGUI.showingCircleEffect = true;
                        GameGUI.hideCircleDelayTime = 0.0f;
                        SoundEffect.Play(Sound.circle);
                        GameGUI.lastTileMatched = selectedTileName;
                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            CheckCircleFlushAch(selectedTileName);
                        }
                    }

                    if (mytag.IndexOf("dragons") > 0)
                    {
                        GameGUI.dragonhideeffect1.transform.position = getSelectedObjectPosition();
                        GameGUI.dragonhideeffect1.transform.rotation = getSelectedObjectRotation();
                        GameGUI.dragonhideeffect1.SetActive(true);
                        GameGUI.dragonhideeffect2.transform.position = getGameObjectPosition();
                        GameGUI.dragonhideeffect2.transform.rotation = getGameObjectRotation();
                        GameGUI.dragonhideeffect2.SetActive(true);
                        GameGUI.showingDragonEffect = true;
                        GameGUI.hideDragonDelayTime = 0.0f;
                        // Must run before lastTileMatched is overwritten below. Matching a
                        // different name than last time resets all three dragon run counters.
                        if (GameGUI.lastTileMatched != selectedTileName)
                        {
                            GameGUI.greenDragonCounter = 0;
                            GameGUI.redDragonCounter = 0;
                            GameGUI.blackDragonCounter = 0;
                        }
                        GameGUI.lastTileMatched = selectedTileName;

                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            // lastTileMatched was just set to this name, so the equality test
                            // inside passes and every dragon match increments a counter.
                            checkLastTileMatched(selectedTileName);
                        }

                        // Each dragon sound depends on a numbered substring of the tag; a tag
                        // containing none of the three plays no sound here.
                        if (mytag.IndexOf("dragons_1") > 0)
                        {
                            SoundEffect.Play(Sound.reddragon);
                        }
                        if (mytag.IndexOf("dragons_2") > 0)
                        {
                            SoundEffect.Play(Sound.greendragon);
                        }
                        if (mytag.IndexOf("dragons_3") > 0)
                        {
                            SoundEffect.Play(Sound.whitedragon);
                        }
                    }
                }
                else
                {
                    // Both effect positions are taken now, while the selected tile is still
                    // referenced and active.
                    Vector3 selectedTilePosition = getSelectedObjectPosition();
                    Vector3 thisTilePosition = getGameObjectPosition();

                    if (mytag.IndexOf("bamboo") > 0)
                    {
                        Instantiate(GameGUI.gameGui.bambooEffect, selectedTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        Instantiate(GameGUI.gameGui.bambooEffect, thisTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        SoundEffect.Play(Sound.bamboo);
                        GameGUI.lastTileMatched = selectedTileName;
                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            CheckBambooFlushAch(selectedTileName);
                        }
                    }

                    // Same per-suit handling as above, but it spawns fresh effect instances at
                    // effect-camera positions instead of reusing GameGUI's prebuilt effect
                    // objects.
                    if (mytag.IndexOf("dragons") > 0)
                    {
                        Instantiate(GameGUI.gameGui.dragonEffect, selectedTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        Instantiate(GameGUI.gameGui.dragonEffect, thisTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));

                        if (GameGUI.lastTileMatched != selectedTileName)
                        {
                            GameGUI.greenDragonCounter = 0;
                            GameGUI.redDragonCounter = 0;
                            GameGUI.blackDragonCounter = 0;
                        }
                        GameGUI.lastTileMatched = selectedTileName;

                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            checkLastTileMatched(selectedTileName);
                        }

                        if (mytag.IndexOf("dragons_1") > 0)
                        {
                            SoundEffect.Play(Sound.reddragon);
                        }
                        if (mytag.IndexOf("dragons_2") > 0)
                        {
                            SoundEffect.Play(Sound.greendragon);
                        }
                        if (mytag.IndexOf("dragons_3") > 0)
                        {
                            SoundEffect.Play(Sound.whitedragon);
                        }
                    }

                    if (mytag.IndexOf("character") > 0)
                    {
                        Instantiate(GameGUI.gameGui.characterEffect, selectedTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        Instantiate(GameGUI.gameGui.characterEffect, thisTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        GameGUI.lastTileMatched = selectedTileName;
                        SoundEffect.Play(Sound.character);
                    }

                    if (mytag.IndexOf("circle") > 0)
                    {
                        Instantiate(GameGUI.gameGui.circleEffect, selectedTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        Instantiate(GameGUI.gameGui.circleEffect, thisTilePosition, new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                        GameGUI.lastTileMatched = selectedTileName;
                        SoundEffect.Play(Sound.circle);
                        if (GamePlay.androidversion == AndroidVersion.none
                            || GamePlay.androidversion == AndroidVersion.Amazon)
                        {
                            CheckCircleFlushAch(selectedTileName);
                        }
                    }
                }

                // Both tiles are disabled and the selection is cleared only after every effect
                // position has been read, because getSelectedObjectPosition reads
                // GameGUI.selectedtile.
                GameGUI.selectedtile.SetActive(false);
                gameObject.SetActive(false);
                GameGUI.selectedtile = null;
                GameGUI.gameGui.updateScore();

                if (GameGUI.globalChapter > 5)
                {
                    GameGUI.gameGui.checkPuzzleTilesWon();
                }
                else
                {
                    // In chapters 5 and below, if the board is not won, the open-tile list is
                    // rebuilt. If no open pair remains, the positions are reshuffled with a
                    // refresh sound and effect.
                    GameGUI.gameGui.checkPuzzleTilesWon2d();
                    if (!GameGUI.showWin)
                    {
                        GameGUI.gameGui.setupOpenTilesArray2d();
                        if (!GameGUI.gameGui.anyOpenTileHasAnOpenMatch2d())
                        {
                            SoundEffect.Play(Sound.refresh);
                            GameObject.Instantiate(GameGUI.gameGui.refreshEffect, new Vector3(0.0f, -2.0f, -5.0f), new Quaternion(0.0f, 180.0f, 0.0f, 0.0f));
                            GameGUI.gameGui.reshuffleTilePositions2d();
                        }
                    }
                }
            }
            else
            {
                if (GameGUI.globalChapter > 5)
                {
                    // Removes the tint from the old selection before moving it, using the same
                    // colour rule as Deactivate.
                    if (selectedTileName.IndexOf("character") > 0)
                    {
                        GameGUI.selectedtile.GetComponent<Renderer>().material.color = GameGUI.selectedtile.GetComponent<TilesScript>().originalColor;
                    }
                    else
                    {
                        GameGUI.selectedtile.GetComponent<Renderer>().material.color = Color.white;
                    }
                }
                // A mismatched tile replaces the previous selection rather than clearing it.
                GameGUI.selectedtile = gameObject;
                
                SoundEffect.Play(Sound.badtile);
            }
        }
        // Every path that gets here ends by hiding the hover effect and resetting this tile's
        // tint.
        Deactivate();
    }

    /// <summary>
    /// Re-highlights when the pointer returns to the tile while the press is still held.
    /// </summary>
    public void OnMouseEnter()
    {
        if (wasClicked)
        {
            Activate();
        }
    }

    /// <summary>
    /// Leaving the tile cancels the pending click, so releasing elsewhere does not select or pair.
    /// </summary>
    public void OnMouseExit()
    {
        wasClicked = false;
        Deactivate();
    }

    /// <summary>
    /// Shows the single shared hover effect on this tile, unless the tile is already the selection.
    /// Above chapter 5 it also tints the tile by suit.
    /// </summary>
    public void Activate()
    {
        if (GameGUI.selectedtile != gameObject)
        {
            GameGUI.selectedeffect2.transform.position = getGameObjectPosition();
            GameGUI.selectedeffect2.transform.rotation = getGameObjectRotation();
            GameGUI.selectedeffect2.SetActive(true);
        }

        if (GameGUI.globalChapter > 5)
        {
            // The checks are independent, so if a tag contains several suit words, the last
            // matching one sets the colour.
            if (mytag.IndexOf("bamboo") > 0)
            {
                GetComponent<Renderer>().material.color = Color.green;
            }
            if (mytag.IndexOf("circle") > 0)
            {
                GetComponent<Renderer>().material.color = Color.yellow;
            }
            if (mytag.IndexOf("character") > 0)
            {
                GetComponent<Renderer>().material.color = Color.blue;
            }
            if (mytag.IndexOf("dragons") > 0)
            {
                GetComponent<Renderer>().material.color = Color.magenta;
            }
        }
    }

    /// <summary>
    /// Above chapter 5 this returns the world position unchanged. Otherwise the tile's position is
    /// projected to the screen through GameCamera and unprojected through EffectCamera, so effects
    /// drawn by that camera appear over the tile.
    /// </summary>
    public Vector3 getGameObjectPosition()
    {
        if (GameGUI.globalChapter > 5)
        {
            return gameObject.transform.position;
        }

        // convert the position of the object in game camera to the effect camera
        Vector3 pos = GameObject.Find("GameCamera").GetComponent<Camera>().WorldToScreenPoint(gameObject.transform.position);
        // ScreenToWorldPoint reads z as distance from the camera, so the result lies 4 units in
        // front of EffectCamera.
        pos.z = 4.0f;
        Vector3 v = GameObject.Find("EffectCamera").GetComponent<Camera>().ScreenToWorldPoint(pos);

        return v;
    }

    /// <summary>
    /// In chapters 5 and below every effect uses the same fixed 180-degree yaw; above 5 it copies
    /// the tile's own rotation.
    /// </summary>
    public Quaternion getGameObjectRotation()
    {
        if (GameGUI.globalChapter > 5)
        {
            return gameObject.transform.rotation;
        }
        else
        {
            return Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
    }

    /// <summary>
    /// Same projection as getGameObjectPosition but for GameGUI.selectedtile, which must be
    /// non-null when this is called.
    /// </summary>
    public Vector3 getSelectedObjectPosition()
    {
        if (GameGUI.globalChapter > 5)
        {
            return GameGUI.selectedtile.transform.position;
        }

        // convert the position of the object in game camera to the effect camera
        Vector3 pos = GameObject.Find("GameCamera").GetComponent<Camera>().WorldToScreenPoint(GameGUI.selectedtile.transform.position);
        pos.z = 4.0f;
        Vector3 v = GameObject.Find("EffectCamera").GetComponent<Camera>().ScreenToWorldPoint(pos);

        return v;
    }

    public Quaternion getSelectedObjectRotation()
    {
        if (GameGUI.globalChapter > 5)
        {
            return GameGUI.selectedtile.transform.rotation;
        }
        else
        {
            return Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
    }

    /// <summary>
    /// Hides the shared hover effect and resets the tint above chapter 5. Tags containing
    /// "character" get originalColor back; everything else goes white.
    /// </summary>
    public void Deactivate()
    {
        GameGUI.selectedeffect2.SetActive(false);
        if (GameGUI.globalChapter > 5)
        {
            if (mytag.IndexOf("character") > 0)
            {
                GetComponent<Renderer>().material.color = originalColor;
            }
            else
            {
                GetComponent<Renderer>().material.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Tracks matching bamboo pairs in numeric order. A match advances the counter only when its
    /// number equals the current count. For example, with the counter at 3, matching a name ending
    /// in 3 raises it to 4, while one ending in 5 is ignored.
    /// </summary>
    private void CheckBambooFlushAch(string tile)
    {
        // Only the final character is parsed, so it must be a digit or int.Parse throws.
        int num = int.Parse(tile.Substring(tile.Length - 1));
        if (num == GameGUI.bambooCounter)
        {
            ++GameGUI.bambooCounter;
            // Reaching 9 while in sequence completes the flush and sets the achievement flag.
            if (num == 9)
            {
                GameGUI.bambooFlushAchieve = true;
                Debug.Log("Bamboo Achievement Completed");
            }
        }
    }

    /// <summary>
    /// Same ordered-count rule as the bamboo check, applied to circle tiles and circleCounter.
    /// </summary>
    private void CheckCircleFlushAch(string tile)
    {
        int num = int.Parse(tile.Substring(tile.Length - 1));
        if (num == GameGUI.circleCounter)
        {
            ++GameGUI.circleCounter;
            if (num == 9)
            {
                GameGUI.circleFlushAchieve = true;
                Debug.Log("Circle Achievement Completed");
            }
        }
    }

    /// <summary>
    /// Counts consecutive matches of the same dragon name. Each counted match bumps its colour's
    /// counter and zeroes the other two, and a fourth in a row logs a run.
    /// </summary>
    private void checkLastTileMatched(string currentMatchName)
    {
        if (currentMatchName == GameGUI.lastTileMatched)
        {
            // Each colour accepts one "tile_" name and one "cube_" name, and the number paired
            // with a colour differs between the two prefixes.
            if (currentMatchName == "tile_dragons_1" || currentMatchName == "cube_dragons_2")
            {
                ++GameGUI.redDragonCounter;
                GameGUI.greenDragonCounter = 0;
                GameGUI.blackDragonCounter = 0;
                if (GameGUI.redDragonCounter == 4)
                {
                    Debug.Log("Red Dragon Run");
                }
            }
            else if (currentMatchName == "tile_dragons_2" || currentMatchName == "cube_dragons_3")
            {
                ++GameGUI.greenDragonCounter;
                GameGUI.redDragonCounter = 0;
                GameGUI.blackDragonCounter = 0;
                if (GameGUI.greenDragonCounter == 4)
                {
                    Debug.Log("Green Dragon Run");
                }
            }
            else if (currentMatchName == "tile_dragons_3" || currentMatchName == "cube_dragons_1")
            {
                ++GameGUI.blackDragonCounter;
                GameGUI.greenDragonCounter = 0;
                GameGUI.redDragonCounter = 0;
                if (GameGUI.blackDragonCounter == 4)
                {
                    Debug.Log("Black Dragon Run");
                }
            }
        }
    }
}

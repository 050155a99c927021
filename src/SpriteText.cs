using UnityEngine;
using System;
using Debug = UnityEngine.Debug;



public class SpriteText : MonoBehaviour
{

    /// <summary>
    /// Texture with characters
    /// </summary>
    public Texture2D sprite = null;

    /// <summary>
    /// How many pixels to add between characters
    /// </summary>
    public int fontSpacing;

    /// <summary>
    /// How many pixels to add between space characters
    /// </summary>
    public int spaceSpacing;

    /// <summary>
    /// This string must have all characters defined from left to right in the PNG
    /// </summary>
    public string usableLetters = "1234";

    /// <summary>
    /// How many characters in Sprite in dimensions
    /// </summary>
    public int spriteCols = 1;

    /// <summary>
    /// How many characters in Sprite in dimensions
    /// </summary>
    public int spriteRows = 1;

    /// <summary>
    /// Line height multiplier
    /// </summary>
    public float lineHeight = 1f;

    /// <summary>
    /// Text align
    /// </summary>
    public TextAlign textAlign;

    // Position of text start
    public Vector2 position = new Vector2(0, 0);

    /// <summary>
    /// Custom scale of end result
    /// </summary>
    public float customScale = 1f;

    private string _text = string.Empty;

    /// <summary>
    /// Actual GUITextures on screen
    /// </summary>
    GUITexture[] outputs = new GUITexture[0];

    /// <summary>
    /// The current Sprite in use
    /// </summary>
    SpriteCharacter[] textures;

    private int spriteWidth = -1, spriteHeight = -1;

    /// <summary>
    /// Text Align modes
    /// </summary>
    public enum TextAlign
    {
        left = 0,
        right = 1,
        center = 2
    }

    /// <summary>
    /// Where to continue drawing over multiple lines
    /// </summary>
    private Vector2 pointer = new Vector2(0, 0);

    public void Awake()
    {
        if (sprite == null)
        {
            Destroy(this);
            return;
        }

        CreatePieces();

        // Zero scale keeps the holder itself invisible; characters are drawn through pixelInset on
        // the child GUITextures.
        transform.localScale = Vector3.zero;

    }

    /// <summary>
    /// Cuts the sheet into spriteCols by spriteRows equal cells, read row by row from the top left,
    /// so cell index matches the position in usableLetters.
    /// </summary>
    void CreatePieces()
    {
        int cellCount = spriteCols * spriteRows;

        // Every usable letter needs its own cell; extra cells beyond the letter count are sliced
        // but never looked up.
        if (usableLetters.Length > cellCount)
        {
            throw new System.InvalidOperationException("Text sprite doesn't have enough stuff. There are " + usableLetters.Length + "pcs of usable letters and sprite has only " + cellCount + "pcs of letters.");
        }

        textures = new SpriteCharacter[cellCount];

        int width = sprite.width;
        int height = sprite.height;

        // Integer division drops remainder pixels, e.g. a 100 px wide sheet with 3 columns gives
        // 33 px cells and leaves 1 column unused.
        spriteWidth = Mathf.FloorToInt(width / spriteCols);
        spriteHeight = Mathf.FloorToInt(height / spriteRows);

        int texIndx = 0;
        for (int y = 0; y < spriteRows; y++)
        {
            for (int x = 0; x < spriteCols; x++)
            {
                Texture2D tex = new Texture2D(spriteWidth, spriteHeight, TextureFormat.ARGB32, false);
                // GetPixels counts y from the bottom, so row 0 (top of the sheet) starts at height
                // minus one cell height.
                Color[] cellPixels = sprite.GetPixels(spriteWidth * x, height - (spriteHeight * (y + 1)), spriteWidth, spriteHeight);
                tex.SetPixels(cellPixels);
                tex.Apply(true);

                textures[texIndx] = new SpriteCharacter(tex);
                texIndx++;
            }
        }
    }

    /// <summary>
    /// Get or set rendered string
    /// </summary>
    public string text
    {
        get
        {
            return _text;
        }
        set
        {
            this._text = value;

            // Every assignment redraws from the start position.
            pointer = new Vector2(position.x, position.y);

            // The cache only grows; shorter text reuses it and the extra slots get a null texture.
            if (value.Length > outputs.Length)
            {
                RebuildTextRenderCache(value.Length);
            }

            int charNum = 0;

            switch (textAlign)
            {
                case TextAlign.left:
                    for (charNum = 0; charNum < outputs.Length; charNum++)
                    {
                        SetCharacter(value, charNum);
                    }

                    break;

                case TextAlign.right:
                case TextAlign.center:

                    // Right and centre are laid out from the last character backwards into
                    // mirrored slots, so slot outputs.Length-1-i holds character i.
                    for (charNum = outputs.Length - 1; charNum >= 0; charNum--)
                    {
                        SetCharacter(value, charNum);
                    }

                    break;
            }

            // Centring shifts each finished right-aligned line by half its measured width, one
            // line at a time from the end of the text.
            if (textAlign == TextAlign.center)
            {
                int currentLineLastChar = value.Length - 1;

                for (charNum = value.Length - 1; charNum >= 0; charNum--)
                {
                    if (value[charNum] == '\n' || charNum == 0)
                    {
                        if (charNum == 0)
                        {
                            // Moving past index 0 makes the first line include its first character
                            // in the width and the shift loop.
                            charNum--;
                        }

                        int width = GetTextWidth(currentLineLastChar, charNum + 1);

                        for (int i = currentLineLastChar; i > charNum; i--)
                        {
                            outputs[outputs.Length - 1 - i].pixelInset = new Rect(outputs[outputs.Length - 1 - i].pixelInset.x + width / 2, outputs[outputs.Length - 1 - i].pixelInset.y, outputs[outputs.Length - 1 - i].pixelInset.width, outputs[outputs.Length - 1 - i].pixelInset.height);
                        }

                        currentLineLastChar = charNum - 1;
                    }
                }
            }
        }
    }

    public SpriteCharacter lastMeasuredGlyph;
    public SpriteCharacter firstMeasuredGlyph;

    public GUITexture gg1;
    public GUITexture gg2;

    /// <summary>
    /// Measures a laid-out line from the right edge of its last glyph to the left edge of its
    /// first, with side whitespace taken off. An empty line has no width, and characters that are
    /// not usable letters at either end are left out of the measure.
    /// </summary>
    int GetTextWidth(int from, int to)
    {
        if (from < to)
        {
            return 0;
        }
        while (from > to && usableLetters.IndexOf(_text[from]) == -1) from--;
        while (to < from && usableLetters.IndexOf(_text[to]) == -1) to++;

        if (from == to)
        {
            return spriteWidth;
        }

        SpriteCharacter f = textures[usableLetters.IndexOf(_text[from])];
        lastMeasuredGlyph = f;
        SpriteCharacter t = textures[usableLetters.IndexOf(_text[to])];
        firstMeasuredGlyph = t;


        int cord1 = (int)(outputs[outputs.Length - 1 - from].pixelInset.x + outputs[outputs.Length - 1 - from].pixelInset.width - f.whiteSpaceRight);
        int cord2 = (int)(outputs[outputs.Length - 1 - to].pixelInset.x + t.whiteSpaceLeft);

        return cord1 - cord2;
    }

    void SetCharacter(string val, int charNum)
    {
        SpriteCharacter outCharacter = null;

        // Right and centre modes fill slots in reverse so the mirrored index is used.
        int drawCharNum = textAlign == TextAlign.left ? charNum : outputs.Length - 1 - charNum;

        if (charNum < val.Length)
        {
            char character = val[charNum];
            int symbolNum = usableLetters.IndexOf(character);

            if (symbolNum > -1)
            {
                outCharacter = textures[symbolNum];
            }
            else if (character == '\n')
            {
                // Left layout moves down a line; the reversed layouts move the pointer up because
                // lines are visited last to first.
                pointer.y -= textAlign == TextAlign.left ? (spriteHeight * lineHeight) : -(spriteHeight * lineHeight);
                pointer.x = position.x;
                outputs[drawCharNum].texture = null;

                return;
            }
        }
        else
        {
            outputs[drawCharNum].texture = null;
            return;
        }

        outputs[drawCharNum].texture = outCharacter != null ? outCharacter.texture : null;

        // Characters not in usableLetters are drawn as blank spaces spaceSpacing wider than a
        // cell, scaled like the glyphs.
        if (outCharacter == null)
        {
            pointer.x += textAlign == TextAlign.left ? (spriteWidth + spaceSpacing) * customScale : -(spriteWidth + spaceSpacing) * customScale;
            return;
        }

        Rect symbolRect;
        if (textAlign == TextAlign.left)
        {
            symbolRect = new Rect(pointer.x + (fontSpacing - outCharacter.whiteSpaceLeft) * customScale, pointer.y, spriteWidth * customScale, (spriteHeight * customScale));
        }
        else
        {
            symbolRect = new Rect(pointer.x - (spriteWidth - (fontSpacing + outCharacter.whiteSpaceRight)) * customScale, pointer.y, spriteWidth * customScale, (spriteHeight * customScale));
        }

        outputs[drawCharNum].pixelInset = symbolRect;
        pointer.x = textAlign == TextAlign.left ? (symbolRect.x + (spriteWidth - outCharacter.whiteSpaceRight) * customScale) : (symbolRect.x + outCharacter.whiteSpaceLeft * customScale);
    }

    /// <summary>
    /// Old characters' objects are destroyed at once so the new ones can be added within the same
    /// frame.
    /// </summary>
    void RebuildTextRenderCache(int textLength)
    {
        if (outputs.Length > 0)
        {
            for (int i = 0; i < outputs.Length; i++)
            {
                DestroyImmediate(outputs[i].gameObject);
            }
        }

        outputs = new GUITexture[textLength];

        for (int i = 0; i < textLength; i++)
        {
            GameObject symbolObject = new GameObject();
            symbolObject.name = "Dynamic Character" + i;
            symbolObject.transform.parent = transform;
            symbolObject.transform.localPosition = transform.localPosition;

            GUITexture newOutput = symbolObject.AddComponent<GUITexture>();

            outputs[i] = newOutput;
        }
    }
}

/// <summary>
/// Measures the transparent margins of one character cell so glyphs can be packed closer than the
/// cell width.
/// </summary>
public class SpriteCharacter
{
    public Texture2D texture;

    public int whiteSpaceLeft = -1;
    public int whiteSpaceRight = -1;

    public SpriteCharacter(Texture2D t)
    {
        int xx = 0;
        int yy = 0;
        while (xx < t.width)
        {
            for (yy = 0; yy < t.height; yy++)
            {
                if (t.GetPixel(xx, yy).a == 0)
                {
                    continue;
                }

                // Set to one before the first column containing any visible pixel, and to 0 when
                // that is the first column.
                whiteSpaceLeft = xx > 0 ? xx - 1 : 0;
            }
            xx++;
            if (whiteSpaceLeft != -1)
            {
                break;
            }
        }

        // A fully transparent cell has no margin on the left.
        if (whiteSpaceLeft == -1)
        {
            whiteSpaceLeft = 0;
        }


        for (yy = 0; yy < t.height; yy++)
        {
            if (xx < t.width && t.GetPixel(xx, yy).a > 0)
            {
                yy--;
                xx++;
            }
        }

        // Right margin is the cell width minus the column reached by the scan above.
        whiteSpaceRight = t.width - xx;

        texture = t;
    }
}

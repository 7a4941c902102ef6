/*
 * NGUI label that swaps each "@e" plus three-character code in its text for a sprite of that name
 * from an atlas. SetText clears old sprites and shared state, then ShowEmotionLabel sizes the
 * label and resolves the codes one at a time. Each code is replaced by enough spaces to fit the
 * sprite, newlines are inserted when the blanks wrap or the sprite is taller than a text line, and
 * the sprite is placed at the laid-out position of the blanks. Layout is measured by writing
 * candidate text into the label itself and reading back NGUI's approximate character positions, so
 * the label text changes many times within one call. lastIndex and lastScale carry state from one
 * code to the next on the same line.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




public class RichText : UILabel
{


    /// <summary>
    /// Atlas for every emote sprite; it is assigned to each sprite when the sprite is created, so
    /// sprites made earlier keep the atlas they got.
    /// </summary>
    [SerializeField][HideInInspector]UIAtlas mAtlas;
    /// <summary>
    /// With auto width on, the width at which the label stops growing and wraps instead; 0 or less
    /// turns the limit off.
    /// </summary>
    [SerializeField][HideInInspector]int maxWidth = 0;
    /// <summary>
    /// With auto width on, anchors an unwrapped label at its top-right instead of its top-left.
    /// </summary>
    [SerializeField][HideInInspector]bool isRight = true;
    /// <summary>
    /// When set, the label sizes itself to its text up to maxWidth and is repositioned after each
    /// SetText.
    /// </summary>
    [HideInInspector][SerializeField]bool mAutoWidth = false;

    /// <summary>
    /// Text being rebuilt as codes are replaced; CutAndShowEmotionLabel and GenBlankString both
    /// write it, and it becomes the label text at the end.
    /// </summary>
    string m_newEmotionText = string.Empty;
    /// <summary>
    /// One entry per code found, in text order; the helpers fill in the last entry while its sprite
    /// is built.
    /// </summary>
    List<EmotionData> m_spriteList = new List<EmotionData>();



    /// <summary>
    /// Character index and number of blank lines added for the previous emote, so a second emote on
    /// the same line only adds the lines the first did not already add.
    /// </summary>
    int lastIndex = 0, lastScale = 1;

    public UIAtlas atlas
    {
        get
        {
            return mAtlas;
        }
        set
        {
            // Assigning the same atlas again does nothing; otherwise the widget is removed from
            // its panel before the swap.
            if (mAtlas != value)
            {
                RemoveFromPanel();

                mAtlas = value;
            }
        }
    }

    /// <summary>
    /// Assigning text directly leaves codes as plain text; this method is what turns them into
    /// sprites.
    /// </summary>
    public void SetText(string str)
    {

        if (this.mAutoWidth)
        {
            // Lets the label take its natural width so ShowEmotionLabel can compare it with
            // maxWidth.
            this.overflowMethod = UILabel.Overflow.ResizeFreely;
        }

        // Emote sprites from an earlier call are children of this label; they are destroyed and
        // the per-text state reset so indices start fresh.
        UISprite[] childs = GetComponentsInChildren<UISprite>();
        for (int i = 0; i < childs.Length; i++)
        {
            GameObject.Destroy(childs[i].gameObject);
        }
        m_spriteList.Clear();
        lastIndex = 0;
        lastScale = 1;
        this.text = str;

        ShowEmotionLabel();


        if (this.mAutoWidth)
        {
            // A full-width label has a top-left pivot at this point, so it is moved left by
            // maxWidth to keep its right edge where a top-right label would sit: maxWidth 300
            // gives x = -300.
            if (maxWidth > 0 && this.width >= maxWidth && isRight)
            {
                this.transform.localPosition = new Vector3(-maxWidth, 0, 0);
            }
            else
            {
                this.transform.localPosition = Vector3.zero;
            }
        }
    }

    [ContextMenu("Execute")]
    private void ShowEmotionLabel()
    {

        if (this.mAutoWidth)
        {

            // Labels within 30 units of maxWidth count as full: with maxWidth 300, a natural width
            // of 275 exceeds 270, so the width is fixed at 300 and the label grows in height
            // instead.
            if (maxWidth > 0 && this.width > maxWidth - 30)
            {

                this.overflowMethod = UILabel.Overflow.ResizeHeight;

                this.width = maxWidth;

                this.pivot = Pivot.TopLeft;
                UpdateNGUIText();
            }
            else
            {
                this.overflowMethod = UILabel.Overflow.ResizeFreely;
                if (isRight)
                {
                    this.pivot = Pivot.TopRight;
                }
                else
                {
                    this.pivot = Pivot.TopLeft;
                }
                UpdateNGUIText();
            }
        }



        // Codes are resolved against the current text; the result then becomes the label text, and
        // the sprites are shifted to suit the pivot.
        m_newEmotionText = string.Empty;

        string str = this.text;

        CutAndShowEmotionLabel(str);

        this.text = m_newEmotionText;

        UpdateNGUIText();

        SortAllSprite();


    }

    /// <summary>
    /// Handles the first remaining code, then recurses on the rebuilt text. The handled code has
    /// become blanks, so each pass finds the next code, and recursion stops when none is left. For
    /// example, "hi@e001 yo" splits into "hi@e001", whose code becomes blanks, and " yo", which is
    /// appended after them.
    /// </summary>
    private void CutAndShowEmotionLabel(string str)
    {
        EmotionData emoData = GetEmotionData(str);

        if (emoData != null)
        {
            m_spriteList.Add(emoData);
            string tramString = str.Substring(0, emoData.end_index);

            string returnStr = str.Substring(emoData.end_index);

            GenEmotionLabel(emoData, tramString);

            // GenEmotionLabel has already set m_newEmotionText to the processed prefix, so the
            // rest of the text is appended to it here.
            m_newEmotionText += returnStr;

            CutAndShowEmotionLabel(m_newEmotionText);

        }
        else
        {
            m_newEmotionText = str;

            return;
        }
    }

    /// <summary>
    /// Creates the sprite first, because its scaled size, in the label's local units, decides how
    /// many blanks and newlines the text needs.
    /// </summary>
    private void GenEmotionLabel(EmotionData emoData, string tramString)
    {
        GameObject returnSpriteGO = CreateEmotionSprite(emoData);

        float width = returnSpriteGO.GetComponent<UISprite>().width * returnSpriteGO.transform.localScale.x;
        float height = returnSpriteGO.GetComponent<UISprite>().height * returnSpriteGO.transform.localScale.y;

        Vector3 pos = CalcuEmotionSpritePosition(tramString, emoData.start_index, width, height);

        PlaceEmotionSprite(returnSpriteGO, pos);

        m_spriteList[m_spriteList.Count - 1].go = returnSpriteGO;
    }

    /// <summary>
    /// Inserts blank lines ahead of the emote's line when the sprite is taller than one text line,
    /// and returns how many newlines it added. Extra lines = ceil(sprite height / font height) - 1:
    /// with font size 20 at scale 1 and a 45-unit sprite, ceil(2.25) - 1 = 2.
    /// </summary>
    private int GenCarriageReturn(BetterList<Vector3> vectList, BetterList<int> indexList, ref string str, int startIndex, float spriteHeight, bool isWrap)
    {
        float normalFontHeight = fontSize * gameObject.transform.localScale.x;

        int currentScale = Mathf.CeilToInt(spriteHeight / normalFontHeight) - 1;



        // When the previous emote sat on this line, only lines beyond those already added are
        // inserted: lastScale 1 and 2 needed inserts 1 and sets lastScale to 2. A sprite needing
        // no more than lastScale adds none.
        if (CheckIfSameLine(vectList, indexList, startIndex, lastIndex))
        {
            if (lastScale < currentScale)
            {
                currentScale -= lastScale;

                lastScale = currentScale + lastScale;
            }
            else
            {
                currentScale = 0;
            }
        }
        else
        {
            lastScale = currentScale;
        }


        lastIndex = startIndex;

        string carriageReturn = string.Empty;

        for (int i = 0; i < currentScale; i++)
        {
            carriageReturn += '\n';
            lastIndex++;
        }

        // When the blanks did not wrap and extra lines are needed, one more newline is added and
        // counted in every tracker.
        if (!isWrap && currentScale > 0)
        {
            carriageReturn += '\n';
            currentScale++;
            lastIndex++;
            lastScale++;
        }

        // FindLineFirstIndex finds the first character of the line; inserting one position before
        // it puts the newlines ahead of that line.
        str = str.Insert(FindLineFirstIndex(vectList, indexList, startIndex) - 1, carriageReturn);

        return currentScale;
    }

    private Vector3 CalcuEmotionSpritePosition(string str, int startIndex, float spriteWidth, float spriteHeight)
    {
        Vector3 pos = GenBlankString(str, startIndex, spriteWidth, spriteHeight);

        return pos;
    }

    /// <summary>
    /// Replaces the code at startIndex with spaces, adds newlines as needed, stores the result in
    /// m_newEmotionText and returns the text-space position where the sprite belongs.
    /// </summary>
    private Vector3 GenBlankString(string str, int startIndex, float spriteWidth, float spriteHeight)
    {
        int index = startIndex;

        BetterList<Vector3> vecList = new BetterList<Vector3>();
        BetterList<int> indicList = new BetterList<int>();

        // str ends with the code here, so this is exactly the five code characters.
        string blankString = str.Substring(startIndex);


        // Spaces are taken as a fifth of the font size wide: a 36-unit sprite with font size 20 at
        // scale 1 needs ceil(36 / 4) = 9 spaces.
        int blankNeed = CaculateBlankNeed(spriteWidth);

        str = str.Replace(blankString, GenBlank(blankNeed));

        UpdateCharacterPosition(str, out vecList, out indicList);

        // Different y values at startIndex and startIndex + blankNeed mean the blanks run across a
        // line break, so a newline goes in front of them to keep them on one line.
        bool isWrap = NeedWrap(vecList, indicList, startIndex, startIndex + blankNeed);

        if (isWrap)
        {
            str = str.Insert(startIndex, "\n");
            index++;

            UpdateCharacterPosition(str, out vecList, out indicList);
        }

        //carriage return
        int returnNum = GenCarriageReturn(vecList, indicList, ref str, index, spriteHeight, isWrap);




        // index now points at where the blanks begin, after every newline inserted before them.
        index += returnNum;

        m_newEmotionText = str;
        //refetch char postion
        UpdateCharacterPosition(str, out vecList, out indicList);

        // line_index is the count of laid-out lines less the blank lines added for this line.
        m_spriteList[m_spriteList.Count - 1].line_index = CalcuLineIndex(vecList, indicList, startIndex) - lastScale;

        Vector3 retPos = new Vector3();
        //find the end position of the string
        if (isWrap)
        {
            // After a wrap the blanks start a line, so x comes from the first character position
            // and y from the blanks' own line.
            Vector3 ft = vecList[0];

            retPos = new Vector3(ft.x, vecList[GetIndexFormIndices(index, indicList)].y, vecList[0].z);

        }
        else
        {
            retPos = vecList[GetIndexFormIndices(index, indicList)];
        }



        return retPos;
    }


    /// <summary>
    /// The sprite starts far outside the visible area at (1000, 1000) until PlaceEmotionSprite
    /// moves it.
    /// </summary>
    private GameObject CreateEmotionSprite(EmotionData data)
    {
        GameObject go = new GameObject("(clone)emotion_sprite");
        NGUITools.SetLayer(go, 23);
        go.transform.parent = gameObject.transform;

        UISprite sprite = go.AddComponent<UISprite>();
        sprite.atlas = mAtlas;
        // One above the label's depth, so it draws over the text.
        sprite.depth = gameObject.GetComponent<UILabel>().depth + 1;
        sprite.spriteName = data.sprite_name;
        sprite.MakePixelPerfect();
        sprite.pivot = UIWidget.Pivot.BottomLeft;
        // Divides out the label's x scale, so the sprite ends up at 0.9 of its pixel-perfect size
        // relative to the label's parent; a label at scale 2 gives the sprite 0.45.
        float spriteScaleInverse = 0.9f / gameObject.transform.localScale.x;
        go.transform.localScale = new Vector3(spriteScaleInverse, spriteScaleInverse, spriteScaleInverse);
        go.transform.localPosition = new Vector3(1000, 1000, 0);
        return go;
    }

    /// <summary>
    /// The sprite's pivot is bottom-left, so lowering it by half its scaled height centres it
    /// vertically on the given position; the final position is also stored for SortAllSprite.
    /// </summary>
    private void PlaceEmotionSprite(GameObject go, Vector3 position)
    {

        float normalFontWidth = fontSize * gameObject.transform.localScale.x;
        float spriteWidth = normalFontWidth * go.transform.localScale.x / 2.0f;
        float spriteHight = go.GetComponent<UISprite>().height * go.transform.localScale.y / 2.0f;

        Vector3 position2 = new Vector3(position.x, position.y - spriteHight, position.z);
        go.transform.localPosition = position2;

        m_spriteList[m_spriteList.Count - 1].pos = position2;
    }

    private EmotionData GetEmotionData(string text)
    {
        EmotionData returnEmoData = null;
        int emo_index = text.IndexOf("@e");

        if (emo_index != -1 && emo_index + 5 <= text.Length)
        {
            returnEmoData = new EmotionData();

            returnEmoData.start_index = emo_index;
            returnEmoData.sprite_name = text.Substring(emo_index + 2, 3);

            returnEmoData.end_index = (emo_index + 2) + 3;
        }
        return returnEmoData;
    }

    /// <summary>
    /// Linear search for the list slot that holds a character index; when none matches it returns
    /// 0, so callers fall back to the first position.
    /// </summary>
    private int GetIndexFormIndices(int index, BetterList<int> list)
    {
        for (int i = 0; i < list.size; i++)
        {
            if (list[i] == index)
            {
                return i;
            }
        }
        return 0;
    }

    private int CaculateBlankNeed(float spriteWidth)
    {
        int returnNum = Mathf.CeilToInt(spriteWidth / (fontSize * gameObject.transform.localScale.x / 5f));

        return returnNum;
    }

    private string GenBlank(int count)
    {
        string returnStr = string.Empty;
        for (int i = 0; i < count; i++)
        {
            returnStr += " ";
        }
        return returnStr;
    }

    /// <summary>
    /// True when the two character indices map to positions with different y; CheckIfSameLine below
    /// is the same test inverted.
    /// </summary>
    private bool NeedWrap(BetterList<Vector3> vecList, BetterList<int> indicList, int startIndex, int endIndex)
    {
        int startIndicIndex = GetIndexFormIndices(startIndex, indicList);
        int endIndicIndex = GetIndexFormIndices(endIndex, indicList);

        Vector3 start = vecList[startIndicIndex];

        if (start.y == vecList[endIndicIndex].y)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when both indices map to positions with the same y; unmatched indices compare the first
    /// position.
    /// </summary>
    private bool CheckIfSameLine(BetterList<Vector3> vecList, BetterList<int> indicList, int firstIndex, int SecondIndex)
    {
        int startIndicIndex = GetIndexFormIndices(firstIndex, indicList);
        int endIndicIndex = GetIndexFormIndices(SecondIndex, indicList);

        Vector3 start = vecList[startIndicIndex];

        if (start.y == vecList[endIndicIndex].y)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks back while the previous recorded position shares this character's y and returns the
    /// index of the first character on its line; a character in list slot 0 or 1 gives 1.
    /// </summary>
    private int FindLineFirstIndex(BetterList<Vector3> vecList, BetterList<int> indicList, int index)
    {
        int firstIndicIndex = GetIndexFormIndices(index, indicList);

        if (firstIndicIndex > 1)
        {
            Vector3 currentChar = vecList[firstIndicIndex];
            if (currentChar.y == vecList[firstIndicIndex - 1].y)
            {
                index = FindLineFirstIndex(vecList, indicList, index - 1);
            }
            else
            {
                return index;
            }
        }
        else
            return 1;

        return index;
    }

    /// <summary>
    /// Counts each change of y along the whole position list, starting from a y of 0.
    /// </summary>
    private int CalcuLineIndex(BetterList<Vector3> vecList, BetterList<int> indicList, int index)
    {
        int firstIndicIndex = GetIndexFormIndices(index, indicList);
        int lineCount = 0;
        float currentYpos = 0;
        for (int i = 0; i < vecList.size; i++)
        {
            if (currentYpos != vecList[i].y)
            {
                lineCount++;
                currentYpos = vecList[i].y;
            }
        }

        return lineCount;
    }

    /// <summary>
    /// True when the character's y differs from the previous position's; slots 0 and 1 always give
    /// false.
    /// </summary>
    private bool CheckIfIsLineFirstCharacter(BetterList<Vector3> vecList, BetterList<int> indicList, int index)
    {
        int firstIndicIndex = GetIndexFormIndices(index, indicList);

        if (firstIndicIndex > 1)
        {
            Vector3 currentChar = vecList[firstIndicIndex];
            if (currentChar.y == vecList[firstIndicIndex - 1].y)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sort the sprite opponent to the rich text component
    /// </summary>
    private void SortAllSprite()
    {
        if (mAutoWidth)
        {
            for (int i = 0; i < m_spriteList.Count; i++)
            {
                if (pivot == Pivot.TopRight)
                {
                    var emoData = m_spriteList[i];
                    // Stored positions are shifted left by the label width to match the top-right
                    // pivot; other pivots leave sprites where PlaceEmotionSprite put them.
                    emoData.go.transform.localPosition = new Vector3(-1 * this.width + emoData.pos.x, emoData.pos.y, emoData.pos.z);
                }
            }
        }


    }

    /// <summary>
    /// Writes str into the label and refreshes NGUIText's settings before the position query, which
    /// lays out with those settings; the label text changes as a side effect.
    /// </summary>
    private void UpdateCharacterPosition(string str, out BetterList<Vector3> verts, out BetterList<int> indices)
    {
        text = str;
        UpdateNGUIText();
        BetterList<Vector3> tempVects = new BetterList<Vector3>();
        BetterList<int> tempIndices = new BetterList<int>();

        NGUIText.PrintApproximateCharacterPositions(str, tempVects, tempIndices);

        verts = tempVects;
        indices = tempIndices;
    }

    /// <summary>
    /// Record for one code: start_index and end_index bound the code in the text being processed,
    /// and pos and go describe its placed sprite.
    /// </summary>
    class EmotionData
    {
        public int start_index;
        public int end_index;
        public int line_index;
        public Vector3 pos;
        public string sprite_name;
        public GameObject go;
    }


}

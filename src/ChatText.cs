/*
 * Lays out chat text mixed with face sprites in a one-column UITable. Setting text splits it at
 * bracketed names found in faceAtlas into plain runs and face names, then Reposition wraps the
 * runs over as many cloned UILabels as needed, fills each face's place with spaces and records
 * that face's line and x offset. When the table finishes its layout, its onReposition callback
 * AddFace puts pooled UISprites over those gaps. Nothing is laid out while faceAtlas is null, and
 * the text setter runs Awake itself if it has not yet run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

[RequireComponent(typeof(UITable))]
public class ChatText : MonoBehaviour
{
	public UIAtlas faceAtlas;

	/// <summary>
	/// Added to a face's height when that face raises its line's height.
	/// </summary>
	public int labelHeightOffset = -5;

	/// <summary>
	/// Vertical offset of each face from its line's label.
	/// </summary>
	public int faceOffset = -16;

	public UIWidget.Pivot _pivot = UIWidget.Pivot.Left;

	private UITable table;

	private List<UILabel> labelGroup;

	private List<UISprite> faceGroup;

	/// <summary>
	/// One entry per face: x holds the index of its label line and y the x offset within that line
	/// where its spaces start.
	/// </summary>
	private Vector2[] spriteInfo;

	/// <summary>
	/// Always one more run than faces: run i comes before face i, and the last run ends the text.
	/// </summary>
	private List<string> sList;

	private List<string> fList;

	private bool isAddFace;

	private bool isInit;

	/// <summary>
	/// Lazy match, so "a[x]b[y]" yields "[x]" and "[y]" rather than one span; names not in the
	/// atlas stay as plain text.
	/// </summary>
	private static Regex REGEX = new Regex("\\[.+?\\]");

	private string _text;

	public string text
	{
		get
		{
			return this._text;
		}
		set
		{
			// Null becomes empty. Awake is called directly when Unity has not yet invoked it, as
			// happens on an inactive object.
			this._text = (string.IsNullOrEmpty(value) ? "" : value);
			if (this.faceAtlas != null)
			{
				if (!this.isInit)
				{
					this.Awake();
				}
				this.ReplaceFace();
				this.Reposition();
			}
		}
	}

	private float _width;

	public int width
	{
		get
		{
			return Mathf.FloorToInt(this._width);
		}
	}

	private float _height;

	public int height
	{
		get
		{
			return Mathf.FloorToInt(this._height);
		}
	}

	private int _minHeight;

	private int _maxWidth;

	private float _spaceWidth;

	private void ReplaceFace()
	{
		if (!this.isInit)
		{
			return;
		}
		MatchCollection matchCollection = ChatText.REGEX.Matches(this._text);
		this.sList.Clear();
		this.fList.Clear();
		BetterList<string> listOfSprites = this.faceAtlas.GetListOfSprites();
		int runStart = 0;
		for (int i = 0; i < matchCollection.Count; i++)
		{
			Match match = matchCollection[i];
			// Strips the brackets: a match "[x]" at index 1 with length 3 gives Substring(2, 1).
			string item = this._text.Substring(match.Index + 1, match.Length - 2);
			if (listOfSprites.Contains(item))
			{
				this.sList.Add(this._text.Substring(runStart, match.Index - runStart));
				this.fList.Add(item);
				runStart = match.Index + match.Length;
			}
		}
		this.sList.Add(this._text.Substring(runStart));
	}

	private void Reposition()
	{
		// Sets the first label to the full wrap width and loads its font settings into NGUIText,
		// which CalAllCharacterWidth then measures with.
		this.labelGroup[0].width = this._maxWidth;
		this.labelGroup[0].UpdateNGUIText();
		this.labelGroup[0].text = "1";
		StringBuilder sb = new StringBuilder();
		int lineIndex = 0;
		UILabel label = this.labelGroup[lineIndex];
		int lineHeight = this._minHeight;
		this._width = 0f;
		this._height = 0f;
		this.spriteInfo = new Vector2[this.fList.Count];
		for (int i = 0; i < this.sList.Count; i++)
		{
			if (!string.IsNullOrEmpty(this.sList[i]))
			{
				float[] charWidths = ChatText.CalAllCharacterWidth(this.sList[i]);
				for (int j = 0; j < charWidths.Length; j++)
				{
					// A character that would push the floored width past _maxWidth closes the
					// line: with a width of 200, 195 used and an 8-wide character, 203 wraps. The
					// closed label gets its height and text, and the next label is reused or
					// cloned.
					if (Mathf.FloorToInt(this._width + charWidths[j]) > this._maxWidth)
					{
						label.height = lineHeight;
						label.text = sb.ToString();
						this._height += lineHeight;
						label.gameObject.SetActive(true);
						sb.Length = 0;
						this._width = 0f;
						if (++lineIndex >= this.labelGroup.Count)
						{
							this.labelGroup.Add(ChatText.CreateLabel(label, this._pivot));
						}
						label = this.labelGroup[lineIndex];
						lineHeight = this._minHeight;
					}
					sb.Append(this.sList[i][j]);
					this._width += charWidths[j];
				}
			}
			if (i < this.fList.Count)
			{
				UISpriteData sprite = this.faceAtlas.GetSprite(this.fList[i]);
				if (Mathf.FloorToInt(this._width + sprite.width) > this._maxWidth)
				{
					label.height = lineHeight;
					label.text = sb.ToString();
					label.gameObject.SetActive(true);
					this._height += lineHeight;
					sb.Length = 0;
					this._width = 0f;
					if (++lineIndex >= this.labelGroup.Count)
					{
						this.labelGroup.Add(ChatText.CreateLabel(label, this._pivot));
					}
					label = this.labelGroup[lineIndex];
					lineHeight = this._minHeight;
				}
				this.spriteInfo[i] = new Vector2(lineIndex, this._width);
				// A face takes enough spaces to cover its width: a 30-wide sprite with 7-wide
				// spaces gives floor(30 / 7) + 1 = 5 spaces, 35 units.
				int cnt = Mathf.FloorToInt(sprite.width / this._spaceWidth) + 1;
				sb.Append(ChatText.CreateSpace(cnt));
				this._width += Mathf.FloorToInt(cnt * this._spaceWidth);
				// The line grows to the tallest face plus labelHeightOffset and never drops below
				// _minHeight.
				lineHeight = ((lineHeight <= sprite.height + this.labelHeightOffset) ? (sprite.height + this.labelHeightOffset) : lineHeight);
			}
		}
		label.height = lineHeight;
		label.text = sb.ToString();
		this._height += lineHeight;
		label.gameObject.SetActive(true);
		// A single line keeps its measured width; any wrap makes the block full width.
		this._width = ((lineIndex <= 0) ? this._width : this._maxWidth);
		// All faces are hidden until AddFace places them again, and labels past the last used line
		// are hidden but kept for reuse.
		for (int k = 0; k < this.faceGroup.Count; k++)
		{
			this.faceGroup[k].gameObject.SetActive(false);
		}
		for (int l = lineIndex + 1; l < this.labelGroup.Count; l++)
		{
			this.labelGroup[l].gameObject.SetActive(false);
		}
		// Tells the table's onReposition callback that face positions are pending.
		this.isAddFace = true;
		this.table.Reposition();
	}

	private void AddFace()
	{
		if (this.isAddFace)
		{
			this.labelGroup[0].width = Mathf.FloorToInt(this._width);
			for (int i = 0; i < this.fList.Count; i++)
			{
				Vector2 vector = this.spriteInfo[i];
				UISprite face;
				if (i >= this.faceGroup.Count)
				{
					face = ChatText.CreateSprite(base.gameObject, this._pivot);
					face.atlas = this.faceAtlas;
					this.faceGroup.Add(face);
				}
				face = this.faceGroup[i];
				face.spriteName = this.fList[i];
				face.MakePixelPerfect();
				Vector3 localPosition = this.labelGroup[(int)vector.x].transform.localPosition;
				// With a Left pivot the face sits at its recorded offset from the label's origin;
				// with Right it is also shifted left by the block width, since that label is
				// anchored at its right edge.
				if (this._pivot == UIWidget.Pivot.Left)
				{
					face.transform.localPosition = new Vector3(localPosition.x + vector.y, localPosition.y + this.faceOffset, localPosition.z);
				}
				else if (this._pivot == UIWidget.Pivot.Right)
				{
					face.transform.localPosition = new Vector3(localPosition.x + vector.y - this._width, localPosition.y + this.faceOffset, localPosition.z);
				}
				face.gameObject.SetActive(true);
			}
			this.isAddFace = false;
		}
	}

	private static UILabel CreateLabel(UILabel labelClone, UIWidget.Pivot pivot)
	{
		UILabel label = UnityEngine.Object.Instantiate<UILabel>(labelClone);
		label.transform.SetParent(labelClone.transform.parent, false);
		label.transform.localScale = Vector3.one;
		// Clones start at (1, 1, 1) and get their real place from the table's Reposition.
		label.transform.localPosition = Vector3.one;
		label.text = "";
		return label;
	}

	private static UISprite CreateSprite(GameObject parent, UIWidget.Pivot pivot)
	{
		UISprite sprite = NGUITools.AddSprite(parent, null, null);
		sprite.pivot = UIWidget.Pivot.Left;
		sprite.transform.localPosition = Vector3.zero;
		sprite.transform.localScale = Vector3.one;
		return sprite;
	}

	private static string CreateSpace(int cnt)
	{
		if (cnt > 0)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < cnt; i++)
			{
				stringBuilder.Append(" ");
			}
			return stringBuilder.ToString();
		}
		return "";
	}

	private static float[] CalAllCharacterWidth(string str)
	{
		NGUIText.Prepare(str);
		int length = str.Length;
		int ch = 0;
		int glyph = 0;
		float[] widths = new float[length];
		for (int i = 0; i < length; i++)
		{
			ch = str[i];
			// Control characters take no width.
			if (ch < 32 || ch == 10)
			{
				widths[i] = 0f;
			}
			else
			{
				float glyphWidth = NGUIText.GetGlyphWidth(ch, glyph);
				widths[i] = glyphWidth;
				// glyph tracks the last character that had width and is passed as the previous
				// character, so kerning pairs are measured correctly.
				if (glyphWidth != 0f)
				{
					glyph = ch;
				}
			}
		}
		return widths;
	}

	private void Awake()
	{
		if (this.isInit)
		{
			return;
		}
		this.labelGroup = new List<UILabel>();
		// The first child must carry a UILabel; its width and height become the wrap width and the
		// minimum line height.
		this.labelGroup.Add(base.transform.GetChild(0).GetComponent<UILabel>());
		this.labelGroup[0].alignment = NGUIText.Alignment.Left;
		this.labelGroup[0].pivot = this._pivot;
		this._maxWidth = this.labelGroup[0].width;
		this._minHeight = this.labelGroup[0].height;
		this.labelGroup[0].UpdateNGUIText();
		// Width of one space in that font, used to size the gaps left for faces.
		this._spaceWidth = NGUIText.CalculatePrintedSize(" ").x;
		this.faceGroup = new List<UISprite>();
		this.sList = new List<string>();
		this.fList = new List<string>();
		this.table = base.transform.GetComponent<UITable>();
		this.table.columns = 1;
		// Replaces any handler already set, so AddFace places the faces after each table layout.
		this.table.onReposition = new UITable.OnReposition(this.AddFace);
		this.isAddFace = false;
		this.isInit = true;
	}
}

/*
 * Lays out a string that mixes text with bracketed sprite names from faceAtlas inside an NGUI
 * UITable. Setting text splits it at tags that name atlas sprites, wraps the text pieces over a
 * stack of UILabels by measured glyph width, and reserves each sprite's spot with spaces. When the
 * table repositions, its onReposition callback (AddFace) places sprites over those gaps, using
 * spriteInfo and the isAddFace flag left by Reposition. Awake must run first; the first child must
 * carry a UILabel, which serves as the width, height and font template.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;


namespace DORVOZA.CCHalf.Util{

	/// <summary>
	/// 文字包含贴图的文本
	/// </summary>
	[RequireComponent(typeof(UITable))]
	public class CSText : MonoBehaviour {
		public int labelHeightOffset = -5;
		public int faceOffset = -16;
		public UIWidget.Pivot _pivot = UIWidget.Pivot.Left;
		public UIAtlas faceAtlas;
		private UITable table;
		private List<UILabel> labelGroup;
		private List<UISprite> faceGroup;
		/// <summary>
		/// One entry per face: x is the label (line) index, y is the horizontal offset within that
		/// line.
		/// </summary>
		private Vector2[] spriteInfo;
		private List<string> sList;
		private List<string> fList;
		private bool isAddFace;
		private bool isInit;
		/// <summary>
		/// Lazy match, so "[a][b]" yields two separate tags rather than one span.
		/// </summary>
		private static Regex REGEX = new Regex(@"\[.+?\]");
		private string _text;

		private float _width;
		private float _height;
		private int _minHeight;
		private int _maxWidth;
		private float _spaceWidth;

		public string text {
			get {
				return _text;
			}
			set {
				// Null or empty input is stored as "".
				if(string.IsNullOrEmpty(value)) {
					_text = "";
				} else {
					_text = value;
				}

				// Without an atlas the text is only stored and nothing is laid out.
				if(faceAtlas!=null) {
					if(!isInit) {
						Awake();
					}

					ReplaceFace();
					Reposition();
				}
			}
		}

		public int width {
			get {
				return Mathf.FloorToInt(_width);
			}
		}

		public int height {
			get {
				return Mathf.FloorToInt(_height);
			}
		}

		void ReplaceFace() {
			if(!isInit) {
				return;
			}

			// Builds sList with one more entry than fList: sList[k] is the text before face
			// fList[k], and the last entry is the remainder. For example, "hi[smile]yo" with
			// "smile" in the atlas gives sList ["hi","yo"] and fList ["smile"]. Tags that name no
			// sprite stay in the text.
			MatchCollection mcs = REGEX.Matches(_text);
			int start, strIndex, i;
			sList.Clear();
			fList.Clear();
			BetterList<string> list = faceAtlas.GetListOfSprites();
			string name;

			start = 0;
			strIndex = 0;

			for(i=0; i<mcs.Count; ++i) {
				Match m = mcs[i];
				// Strips the enclosing brackets.
				name = _text.Substring(m.Index+1, m.Length-2);

				if(list.Contains(name)) {
					sList.Add( _text.Substring(start, m.Index-start) );
					fList.Add( name );
					start = m.Index + m.Length;
					strIndex++;
				}
			}

			sList.Add( _text.Substring(start) );
		}

		private void Reposition() {
			// Restores full width and pushes label 0's settings to NGUIText so
			// CalAllCharacterWidth measures with its font.
			labelGroup[0].width = _maxWidth;
			labelGroup[0].UpdateNGUIText();
			labelGroup[0].text = "1";

			StringBuilder sb = new StringBuilder();
			int labelIndex = 0;
			UILabel currLabel = labelGroup[labelIndex];
			int currHeight = _minHeight;

			_width = 0;
			_height = 0;
			spriteInfo = new Vector2[fList.Count];

			for(int strIndex=0; strIndex<sList.Count; ++strIndex) {
				if(!string.IsNullOrEmpty(sList[strIndex])) {
					float[] charWidths = CalAllCharacterWidth(sList[strIndex]);

					for(int i=0; i<charWidths.Length; ++i) {
						// Wraps before a character that would overflow. With _maxWidth 100, _width
						// 95 and a glyph of 8, floor(103) > 100, so the buffer is flushed into the
						// current label and the next label is reused or cloned.
						if(Mathf.FloorToInt(_width+charWidths[i])>_maxWidth) {
							currLabel.height = currHeight;
							currLabel.text = sb.ToString();
							_height += currHeight;
							currLabel.gameObject.SetActive(true);
							//换行
							sb.Length = 0;
							_width = 0;

							if(++labelIndex>=labelGroup.Count) {
								// Clones the current label, inheriting its font and pivot.
								labelGroup.Add(CreateLabel(currLabel, _pivot));
							}

							currLabel = labelGroup[labelIndex];
							currHeight = _minHeight;
						}

						sb.Append(sList[strIndex][i]);
						_width += charWidths[i];
					}
				}

				if(strIndex<fList.Count) {
					UISpriteData sData = faceAtlas.GetSprite(fList[strIndex]);

					// Same wrap rule, applied to the face's pixel width.
					if(Mathf.FloorToInt(_width+sData.width)>_maxWidth) {
						currLabel.height = currHeight;
						currLabel.text = sb.ToString();
						currLabel.gameObject.SetActive(true);
						_height += currHeight;
						//换行
						sb.Length = 0;
						_width = 0;

						if(++labelIndex>=labelGroup.Count) {
							labelGroup.Add(CreateLabel(currLabel, _pivot));
						}

						currLabel = labelGroup[labelIndex];
						currHeight = _minHeight;
					}

					spriteInfo[strIndex] = new Vector2(labelIndex, _width);//保存表情位置
					// Reserves at least the sprite width. A width of 24 with 5 px spaces gives
					// floor(4.8)+1 = 5 spaces, or 25 px.
					int spaceCnt = Mathf.FloorToInt(sData.width/_spaceWidth)+1;
					sb.Append( CreateSpace(spaceCnt) );
					_width += Mathf.FloorToInt(spaceCnt*_spaceWidth);
					// The line height grows to the sprite height plus labelHeightOffset when that
					// is taller.
					currHeight = currHeight>sData.height+labelHeightOffset ? currHeight : sData.height+labelHeightOffset;
				}
			}

			currLabel.height = currHeight;
			currLabel.text = sb.ToString();
			currLabel.gameObject.SetActive(true);
			_height += currHeight;
			// Any wrapped layout reports the full width.
			_width = labelIndex>0 ? _maxWidth : _width;

			// Hides every face; AddFace re-shows only those in fList.
			for(int i=0; i<faceGroup.Count; ++i) {
				faceGroup[i].gameObject.SetActive(false);
			}

			for(int i=labelIndex+1; i<labelGroup.Count; ++i) {
				labelGroup[i].gameObject.SetActive(false);
			}

			// Lets the next AddFace call place sprites exactly once for this layout.
			isAddFace = true;
			
			table.Reposition();
		}

		private void AddFace() {
			if(isAddFace) {
				// Shrinks label 0 to the measured width.
				labelGroup[0].width = Mathf.FloorToInt(_width);
				UISprite sprite;

				for(int i=0; i<fList.Count; ++i) {
					Vector2 info = spriteInfo[i];

					if(i>=faceGroup.Count) {
						sprite = CreateSprite(gameObject, _pivot);
						sprite.atlas = faceAtlas;
						faceGroup.Add(sprite);
					}

					sprite = faceGroup[i];
					sprite.spriteName = fList[i];
					sprite.MakePixelPerfect();
					// Reads the label position after the table has stacked the labels, then
					// offsets it by the saved x.
					Vector3 pos = labelGroup[(int)info.x].transform.localPosition;

					if(_pivot==UIWidget.Pivot.Left) {
						sprite.transform.localPosition = new Vector3(pos.x+info.y, pos.y+faceOffset, pos.z);
					} else if(_pivot==UIWidget.Pivot.Right) {
						// For a right pivot the line's origin is its right edge, so the offset is
						// shifted left by _width.
						sprite.transform.localPosition = new Vector3(pos.x+info.y-_width, pos.y+faceOffset, pos.z);
					}

					sprite.gameObject.SetActive(true);
				}

				isAddFace = false;
			}
		}

		private static UILabel CreateLabel(UILabel labelClone, UIWidget.Pivot pivot) {
			UILabel label = GameObject.Instantiate<UILabel>(labelClone);
			label.transform.SetParent(labelClone.transform.parent, false);
			label.transform.localScale = Vector3.one;
			label.transform.localPosition = Vector3.one;
			label.text = "";

			return label;
		}

		private static UISprite CreateSprite(GameObject parent, UIWidget.Pivot pivot) {
			//NGUITools.AddSprite 管理器的其中一个方法 GameObject对象
			UISprite sprite = NGUITools.AddSprite(parent, null, null);
			sprite.pivot = UIWidget.Pivot.Left;
			sprite.transform.localPosition = Vector3.zero;
			sprite.transform.localScale = Vector3.one;

			return sprite;
		}

		private static string CreateSpace(int cnt) {
			// Zero or a negative count yields "".
			if(cnt<=0) {
				return "";
			}

			StringBuilder sb = new StringBuilder();

			for(int i=0; i<cnt; ++i) {
				sb.Append(" ");
			}

			return sb.ToString();
		}

		private static float[] CalAllCharacterWidth(string str) {
			// Relies on NGUIText state set by an earlier UpdateNGUIText call on label 0.
			NGUIText.Prepare(str);
			int len = str.Length;
			int prev = 0;
			int retVal = 0;
			float[] retValList = new float[len];

			for(int i=0; i<len; ++i) {
				retVal = str[i];

				// Control characters take zero width.
				if(retVal<32 || retVal==10) {//过滤控制符与回车
					retValList[i] = 0;
					continue;
				}

				float width = NGUIText.GetGlyphWidth(retVal, prev);

				retValList[i] = width;

				// Zero-width glyphs don't update prev, so kerning pairs skip them.
				if(width!=0) {//过滤重音字符等
					prev = retVal;
				}
			}

			return retValList;
		}

		void Awake() {
			// Guards the repeat call from the text setter.
			if(isInit) {
				return;
			}

			labelGroup = new List<UILabel>();
			labelGroup.Add( transform.GetChild(0).GetComponent<UILabel>() );
			labelGroup[0].alignment = NGUIText.Alignment.Left;
			labelGroup[0].pivot = _pivot;
			_maxWidth = labelGroup[0].width;
			_minHeight = labelGroup[0].height;
			labelGroup[0].UpdateNGUIText();
			// Uses label 0's font, as set up by UpdateNGUIText just above.
			_spaceWidth = NGUIText.CalculatePrintedSize(" ").x;

			faceGroup = new List<UISprite>();
			sList = new List<string>();
			fList = new List<string>();

			table = transform.GetComponent<UITable>();
			// A single column stacks the labels vertically, one per line.
			table.columns = 1;
			table.onReposition = AddFace;
			isAddFace = false;
			isInit = true;
		}
	}
}

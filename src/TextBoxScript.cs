/*
 * Single-line text input shown in a TextMesh. Focusing _textBoxFocus starts editing: a coroutine
 * reads typed characters each frame into Text, and a second coroutine blinks a trailing '|'. Enter
 * ends the input and unfocuses the box. The Text setter rejects values over _maxChars. It shows
 * the text either trimmed from the front to fit inside the focus object's width, or cut to its
 * last _maxVisibleChars characters.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(TextMesh))]
public class TextBoxScript : MonoBehaviour {

	private bool _overflowing;
	public bool Overflowing {
		get { return _overflowing; }
		private set { _overflowing = value; }
	}

	bool _isStarted;

	public FocusableScript _textBoxFocus;

	public bool _autoFit = true;
	public bool _autoCorrection;
	public bool _whiteSpaces;
	public bool _allowOverflow = true;
	public int _maxChars;
	public int _maxVisibleChars;
	
	private string _text = string.Empty;
	public string Text {
		get { return _text; }
		set {
			string toModify = _text;
			// Longer values are ignored; with _maxChars at 0 only the empty string is accepted, so
			// a typed character past the limit is lost.
			if(value.Length <= _maxChars) {
				_text = value;
				if(_autoFit) {
					TextMesh mesh = GetComponent<TextMesh>();
					mesh.text = _text;
					Overflowing = false;
					// Characters are dropped from the front until the mesh lies strictly inside
					// the box horizontally, so the end of the text stays visible while _text keeps
					// the full string. Without _allowOverflow the previous text is restored
					// instead.
					do {
						if(_textBoxFocus.renderer.bounds.min.x < mesh.renderer.bounds.min.x 
						   && _textBoxFocus.renderer.bounds.max.x > mesh.renderer.bounds.max.x) {
							break;
						}
						if(!_allowOverflow) {
							_text = toModify;
							mesh.text = toModify;
							break;
						}
						mesh.text = mesh.text.Substring(1);
						Overflowing = true;
					} while(mesh.text.Length > 0);
					if(Overflowing && mesh.text.Length == 0) {
						Debug.Log ("TextBoxSript : Your text is clearly outside your box area ...");
					}
					// The _maxVisibleChars cut below applies only when _autoFit is off: 12
					// characters with a limit of 8 show the last 8.
					return;
				} 
				if(_text.Length > _maxVisibleChars) {
					GetComponent<TextMesh>().text = _text.Substring(_text.Length - _maxVisibleChars);
				} else {
					GetComponent<TextMesh>().text = _text;
				}
			}
		}
	}

	public bool _isEditing;
	public event Action EditionStarted;
	public event Action EditionStopped;

	public void Start() {
		if (!_isStarted) {
			_isStarted = false;
			if(_textBoxFocus != null) {
					_textBoxFocus.Focused += PopupTextEdition;
					_textBoxFocus.UnFocused += CloseTextEdition;
			}

			EditionStarted += delegate {
				StartCoroutine("PipeFlickering");
			};

			EditionStopped += delegate {
			};
		}
	}

	private IEnumerator PipeFlickering() {
		TextMesh tm = GetComponent<TextMesh> ();
		// Works on the mesh text only, adding or removing a '|' every half second. The cursor is
		// stripped once editing ends.
		while (_isEditing) {
			if(tm.text.Length > 0 && tm.text[tm.text.Length-1] == '|')
				tm.text = tm.text.Substring(0, tm.text.Length-1);
			else
				tm.text += '|';
			yield return new WaitForSeconds(0.5f);
		}
		if (tm.text.Length > 0 && tm.text [tm.text.Length - 1] == '|')
			tm.text = tm.text.Substring (0, tm.text.Length - 1);
		yield return null;
	}

	// Start edition
	public void PopupTextEdition () {
		// The guard makes repeated focus events start only one edit session.
		if (!_isEditing) {
			_isEditing = true;
			EditionStarted();
			StartCoroutine("WaitForEditionEnd");
		}
	}

	public void CloseTextEdition() {
		if (_isEditing) {
			StopCoroutine("WaitForEditionEnd");
			_isEditing = false;
			EditionStopped();
		}
	}

	private IEnumerator WaitForEditionEnd () {
		bool stay = true;
		while (stay) {
			string input = Input.inputString;
			for(int i = 0; i < input.Length; ++i) {
				char typed = input[i];
				if(Text == null) {
					Debug.Log ("WATIFOUK ?");
				}
				// Backspace shortens by one and leaves an empty text empty.
				if(typed == 8) {
					Text = Text.Substring(0,Text.Length-1 >= 0 ? Text.Length-1 : 0);
				}
				else if(typed == 10 || typed == 13) {
					// Enter ends the session; any characters after it in the same frame are
					// discarded.
					stay = false;
					break;
				}
				else {
					if(typed == ' ' && !_whiteSpaces)
						continue;
					// Each character goes through the setter, so the length limit and fitting
					// apply per keystroke.
					Text += typed;
				}
			}
			yield return new WaitForSeconds(0);
		}
		if (_textBoxFocus != null) {
					_textBoxFocus.ManualUnFocus();
					_textBoxFocus.UnFocus();
		}

		yield return null;
	}
}

using UnityEngine;

/// <summary>
/// Wraps text to the width of the BoxCollider by inserting line breaks; also runs in the editor.
/// </summary>
[RequireComponent(typeof(TextMesh))]
[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class TextAreaScript : MonoBehaviour {

	private TextMesh _textMesh;
	private BoxCollider _box;
	private bool _isSetted;
	private string _text;

	public string Text {
		get { if (_text == null) _text = GetComponent<TextMesh>().text; return _text;}
		// Setting only marks the text; the layout is redone on the next Update.
		set { _text = value; _isSetted = true;}
	}

	// Use this for initialization
	void Start () {
		_textMesh = GetComponent<TextMesh> ();
		_box = GetComponent<BoxCollider> ();
		if (_text == null)
			Text = _textMesh.text;
	}
	
	// Update is called once per frame
	void Update () {
		if (_isSetted) {
			SetTextInRenderMesh(_text);
			_isSetted = false;
		}
	}

	private void SetTextInRenderMesh(string text) {
		if (_textMesh != null && _box != null) {
			_textMesh.text = string.Empty;
			int lastSep = -1;
			for(int i = 0; i < text.Length; ++i) {
				// Char 8 counts as a break point along with space, period and comma.
				if(text[i] == ' ' || text[i] == 8 || text[i] == '.' || text[i] == ',') {
					lastSep = i;
				}
				_textMesh.text += text[i];
				// When the rendered text sticks out of the box, the part after the last break
				// point moves to a new line. The break character itself is dropped. A word before
				// any break point stays whole on its line.
				if(lastSep >= 0 && (_textMesh.renderer.bounds.min.x < _box.bounds.min.x || _textMesh.renderer.bounds.max.x > _box.bounds.max.x)) {
					string toAdd = _textMesh.text.Substring(lastSep + 1, _textMesh.text.Length - lastSep-1);
					_textMesh.text = _textMesh.text.Substring(0, lastSep);
					_textMesh.text += "\n";
					_textMesh.text += toAdd;
				}
			}
		}
	}
}

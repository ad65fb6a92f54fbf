/*
 * Localizes the Text or TextMeshProUGUI on this object, using its current text as the StringLoader
 * key.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextElement : MonoBehaviour {

    Text _text;
    TextMeshProUGUI _textMesh;
	void Start () {
        _text = GetComponent<Text>();
        _textMesh = GetComponent<TextMeshProUGUI>();
        UpdateText();
	}

    /// <summary>
    /// The text is replaced by the lookup result, so each further call uses the already translated
    /// text as the key.
    /// </summary>
    public void UpdateText()
    {
        if(_text != null)
            _text.text = StringLoader.GetString(_text.text);
        if(_textMesh != null)
            _textMesh.text = StringLoader.GetString(_textMesh.text);
    }
}

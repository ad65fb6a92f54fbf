/*
 * Fills one trophy row: the localized title and description for the index, star sprites chosen by
 * the special flag, the progress text on every label, and a button that loads the trophy's scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyProgress : MonoBehaviour
{
    [SerializeField]
    Text _title;
    [SerializeField]
    Text _description;
    [SerializeField]
    Image[] _star;
    [SerializeField]
    Sprite _starSpriteNormal;
    [SerializeField]
    Sprite _starSpriteSpecial;
    [SerializeField]
    RectTransform _progressMask;
    [SerializeField]
    Text[] _progressText;
    [SerializeField]
    LoadSceneButton _button;

    public void Init(int index, bool special, int progress, int max)
    {
        _title.text = StringLoader.GetString(GameConstants.StringTrophyTitle(index));
        _description.text = StringLoader.GetString(GameConstants.StringTrophyDescription(index));
        // Scales the current mask width by progress/max, e.g. width 200, progress 3 and max 4 give
        // 150. Since the starting width is the current one, each call shrinks it further.
        _progressMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _progressMask.rect.width * progress / max);
        foreach (Image s in _star)
            s.sprite = special ? _starSpriteSpecial : _starSpriteNormal;
        foreach (Text t in _progressText)
            t.text = string.Empty + progress + "/" + max;
        _button.SetScene(GameConstants.GetTrophyScene(index));
    }
}

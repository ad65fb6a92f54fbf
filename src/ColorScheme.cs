using UnityEngine;

//crreate "New ColorScheme" menu item
[System.Serializable]
[CreateAssetMenu(menuName = "ColorScheme")]
public class ColorScheme : ScriptableObject
{
    public Color color = Color.white;
}

using UnityEngine;

//create "New ButtonColorScheme" menu item
[System.Serializable]
[CreateAssetMenu(menuName = "ButtonColorScheme")]
public class ButtonColorScheme : ScriptableObject
{
    [Header("Backgrounds")]
    public ColorScheme up;
    public ColorScheme down;
}

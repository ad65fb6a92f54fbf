/// <summary>
/// Shown while the final trophy is out of reach.
/// </summary>
public class PopupNoTrophy : Popup
{
}

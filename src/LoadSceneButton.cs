/*
 * Loads the scene set through SetScene or the Inspector when the button is clicked, and ignores
 * the click while that scene is NONE.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads its scene when clicked.
/// </summary>
public class LoadSceneButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private GameConstants.Scene _scene;

    public void SetScene(GameConstants.Scene scene)
    {
        _scene = scene;
    }

    public void OnPointerClick(PointerEventData data)
    {
        if (_scene != GameConstants.Scene.NONE)
            SceneManager.LoadScene(GameConstants.GetSceneName(_scene));
    }
}

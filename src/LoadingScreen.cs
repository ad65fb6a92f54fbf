using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class managing the loading screen
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    /// <summary>
    /// RectTransform containing the animated loading symbol
    /// </summary>
    [SerializeField]
    private RectTransform _loadingAnimation;

    /// <summary>
    /// Number of seconds to wait until another scene appears.
    /// </summary>
    private float _loadingTimer;

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        _loadingTimer = GameVariables.FakeLoadingTimer;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // wait until the intro or the menu is shown
        if (_loadingTimer > 0)
        {
            _loadingTimer -= Time.deltaTime;
            if (_loadingTimer <= 0)
            {
                GameConstants.Scene scene = GameProgress.IntroDone ? GameConstants.Scene.MENU : GameConstants.Scene.INTRO;
                SceneManager.LoadScene(GameConstants.GetSceneName(scene));
            }
        }

        // let the laoding animation run
        _loadingAnimation.Rotate(0, 0, 180 * Time.deltaTime);
    }
}

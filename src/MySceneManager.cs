using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves between the screens and remembers where the player is. Kept across scenes.
/// </summary>
public class MySceneManager : MonoBehaviour
{
    public enum EScene
    {
        MainMenu,
        MainScene,
    }

    private static MySceneManager _instance;
    public static MySceneManager Instance { get { return _instance ?? (_instance = FindObjectOfType<MySceneManager>()); } }

    public EScene ActiveSecne;
    public Environments CurrentEnv;
    /// <summary>
    /// The tab the shop opens on.
    /// </summary>
    public ShopPage.TabType ShopTab;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ToMainMenu()
    {
        Open(EScene.MainMenu, "MainMenu");
    }

    public void OpenWorldsPage()
    {
        Open(EScene.MainMenu, "Worlds");
    }

    public void OpenLevelsPage()
    {
        Open(EScene.MainMenu, "Levels");
    }

    public void OpenShopPage(ShopPage.TabType tab)
    {
        ShopTab = tab;
        Open(EScene.MainMenu, "Shop");
    }

    /// <summary>
    /// Each environment's game scene carries its name.
    /// </summary>
    public void StartGame(Environments env)
    {
        CurrentEnv = env;
        Open(EScene.MainScene, env.ToString());
    }

    private void Open(EScene scene, string sceneName)
    {
        ActiveSecne = scene;
        SceneManager.LoadScene(sceneName);
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}

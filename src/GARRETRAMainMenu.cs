using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu screen. Panels[0] is the panel shown on entry and the last entry of Panels is the
/// rate-us popup, so both ends of the array have fixed roles.
/// </summary>
public class GARRETRAMainMenu : MonoBehaviour
{
  /// <summary>
  /// Varaibles For Scene Management
  /// </summary>
  public Scenes NextScene;
  [Header("Audio")]
  public AudioSource ButtonFX;
  void Start()
  {
    // Instanciate Ads if Not exit
    AdsManager.Instance.RemoveAds(GameManager_Game.Instance.RemoveAds);

    // Always Make Start With the Normal TimeScale
    Time.timeScale = 1f;

    AdsManager.Instance.ShowBanner();
    AdsManager.Instance.LoadRewardedVideo();

    // Check and Update The Game Status
    if (!GameManager_Game.Instance.IsGameInitialized)
    {
      // Load Game From Player Prefs
      SaveLoad.Load();

      // Update Game Data To Game Manager
      GameData.Instance.UpdateDataToGameManager();

      // Get the GameManager Messege that Game Has Loaded Once
      GameManager_Game.Instance.IsGameInitialized = true;
    }

    // Closing every panel first leaves only the first panel open, even if panels were left active
    // in the scene.
    AllPanelClose();
    Panels[0].SetActive(true);

    // GetInt returns 0 for a missing key, so with the default of 3 the popup never shows on a
    // first launch. It shows only when the stored count equals RateUsPopUp exactly.
    if (PlayerPrefs.GetInt("RateUs") == RateUsPopUp)
    {
      Panels[Panels.Length - 1].SetActive(true);
    }
  }

  #region Buttons

  /// <summary>
  /// Method Called When Player Start The Game
  /// </summary>
  public void Play()
  {
    ButtonFX.Play();
    // Load The Next Scene
    SceneManager.LoadScene(NextScene.ToString());
  }
  /// <summary>
  /// Method Called For Rate Us
  /// </summary>
  public void RateUs()
  {
    ButtonFX.Play();
    AdsManager.Instance.OpenRateUs();
  }
  public GameObject[] Panels;
  public int RateUsPopUp = 3;

  public void Facebook()
  {
    ButtonFX.Play();
    AdsManager.Instance.OpenFacebook();
  }

  /// <summary>
  /// Method Called When Player Clicked On Youtube
  /// </summary>
  public void Youtube()
  {
    ButtonFX.Play();
    AdsManager.Instance.OpenYouTube();
  }
  /// <summary>
  /// Method Called When Player Click On More Apps
  /// </summary>
  public void MoreApps()
  {
    ButtonFX.Play();
    AdsManager.Instance.OpenMoreApps();
  }

  public void Sirvival()
  {
    // This only clears the level-based flag and loads no scene.
    GameManager_Game.Instance.LevelBased = false;
  }

  public void LoadGameplay()
  {
    bl_SceneLoaderUtils.GetLoader.LoadLevel(Scenes.GamePlay.ToString());
    AdsManager.Instance.ShowInterstatial();
  }
  public void AllPanelClose()
  {
    foreach (GameObject item in Panels)
    {
      item.SetActive(false);
    }
  }
  /// <summary>
  /// Method Called When Player Clicked On RemoveAds
  /// </summary>
  public void RemoveAds()
  {
    // The flag goes to the GameManager and the ads manager before saving, so ads stop now and not
    // only after the next launch.
    GameManager_Game.Instance.RemoveAds = true;
    AdsManager.Instance.RemoveAds(true);
    SaveLoad.Save();
  }
  #endregion
}

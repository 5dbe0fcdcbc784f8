using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GARRETRASplashScreen : MonoBehaviour
{
  /// <summary>
  /// Variables For Scene Management
  /// </summary>
  public Scenes NextScene;

  /// <summary>
  /// Variables to Wait for Game Load
  /// </summary>
  [Header("Variables")]
  public float delay;
  public GameObject TapToContinue;

  // Start is called before the first frame update
  void Start()
  {
    // Count this launch for the main menu's rate-us popup
    PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs") + 1);

    // This guard matches the one in the main menu, so the save is loaded once per session by
    // whichever scene runs first.
    if (!GameManager_Game.Instance.IsGameInitialized)
    {
      // Load The GameData
      SaveLoad.Load();

      // Take Those Data To GameManager
      GameData.Instance.UpdateDataToGameManager();

      // Mark As Loaded
      GameManager_Game.Instance.IsGameInitialized = true;
    }

    // Instanciate Ads if Not exit
    AdsManager.Instance.RemoveAds(GameManager_Game.Instance.RemoveAds);

    // Always Make Start With the Normal TimeScale
    Time.timeScale = 1f;

    // The prompt stays hidden until the delay passes. WaitForSeconds uses scaled time, and
    // timeScale is set to 1 just above, so the delay counts real seconds.
    TapToContinue.SetActive(false);

    StartCoroutine(ActiveTapToContinue(delay));
  }


  /// <summary>
  /// Method Called When a next Scene is Need just Like Level Scene
  /// </summary>
  public void Play()
  {
    SceneManager.LoadScene(NextScene.ToString());
  }

  private IEnumerator ActiveTapToContinue(float time)
  {
    yield return new WaitForSeconds(time);

    TapToContinue.SetActive(true);
  }
}

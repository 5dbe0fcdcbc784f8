/*
 * Builds the level selection screen. Each child of ButtonContainer becomes a numbered level
 * button, and buttons past the unlocked count are disabled. Choosing a level stores it in
 * GameManager_Game, marks the session as level based and swaps the level list for the ammo
 * purchase panel. The gameplay scene is loaded later through LoadNextScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GARRETRALevelSelection : MonoBehaviour
{
    #region ButtonProperties
    public Scenes NextScene,PreviousScene;
    #endregion  

    #region LevelProperties

    [Header("UI")]
    //MainCanvas UI parts
    public GameObject ButtonContainer;
    public bool UnlockAllLevel = false;

    [Header("Audio")]
    //FX for buttons
    public AudioSource ButtonFX;
    public AudioClip Clip;

    public GameObject AmmoPurchase;
    public GameObject LevelUI;

    //To store the buttons
    private Button[] LevelButtons;

    #endregion

    #region UnityFunctions
    void Start()
    {
        if (!GameManager_Game.Instance.IsGameInitialized)
        {
            SaveLoad.Load();
            GameData.Instance.UpdateDataToGameManager();
            GameManager_Game.Instance.IsGameInitialized = true;
        }
        InitializeLevel();
    }
    #endregion

    #region MyCustomFunction

    void InitializeLevel()
    {
        // Every container child needs a Button whose first child has a Text label.
        LevelButtons= new Button[ButtonContainer.transform.childCount];
        for (int i = 0; i < ButtonContainer.transform.childCount; i++)
        {
            LevelButtons[i] = ButtonContainer.transform.GetChild(i).GetComponent<Button>();

            // Clears listeners added at runtime, so running this setup again does not stack
            // handlers.
            LevelButtons[i].onClick.RemoveAllListeners();
            // Copied on each pass so every listener keeps its own index rather than the loop
            // variable's final value. Labels are 1-based, so index 0 reads Level 1.
            int levelnum = i;
            LevelButtons[i].transform.GetChild(0).GetComponent<Text>().text = "Level "+ (levelnum+1).ToString();
            LevelButtons[i].onClick.AddListener(() =>
             {
                 SetLevel(levelnum);
             });
        }

        // Example: UnlockedLevel 2 leaves buttons 0 and 1 enabled and disables the rest, unless
        // UnlockAllLevel is set.
        for (int i = GameManager_Game.Instance.UnlockedLevel; i < LevelButtons.Length; i++)
        {
            if(!UnlockAllLevel)
                LevelButtons[i].interactable = false;
        }
    }
    void SetLevel(int levelNumber)
    {
        ButtonFX.PlayOneShot(Clip);
        GameManager_Game.Instance.CurrentLevel = levelNumber;
        GameManager_Game.Instance.LevelBased = true;
        AmmoPurchase.SetActive(true);
        LevelUI.SetActive(false);
    }
    public void Back()
    {
        ButtonFX.Play();
        SceneManager.LoadScene(PreviousScene.ToString());
    }
    public void LoadNextScene()
    {
        bl_SceneLoaderUtils.GetLoader.LoadLevel(NextScene.ToString());
    }
    #endregion
}

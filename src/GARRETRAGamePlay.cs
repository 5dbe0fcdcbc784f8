/*
 * Runs one gameplay scene. On start it loads saved data if needed, takes the level from
 * GameManager_Game, and then either activates that level with its first objective or switches to
 * survival mode. Objectives advance one at a time through TaskCompelete until the last one
 * completes the level, while an optional countdown in Update fails the level when it runs out.
 * Completion and failure freeze the game with Time.timeScale 0 and show a panel, and completion
 * also pays rewards, unlocks the next level and saves. The resume, menu, retry and next-level
 * buttons restore timeScale to 1 before continuing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GARRETRAGamePlay : MonoBehaviour
{
    public Scenes PreviousScene;
    [Header("UI Info")]
    public UIGamePlay UIElement;
    [Header("Audio Info")]
    public AudioGamePlay AudioElement;
    [Header("Level Info")]
    public int PlayableLevel;
    public Level[] Levels;
    public GameObject Sirvival;
    [Header("Debug Level")]
    public bool DebugGameplay;
    public int CurrentLevel;

    public int CurrentObjective;

    public delegate void OnLevelEnd(bool Completed);
    /// <summary>
    /// Raised with true on completion and with false from TaskFailed. Being static, it is shared by
    /// every instance and keeps its subscribers across scene loads unless they remove themselves.
    /// </summary>
    public static OnLevelEnd LevelEndEvent;

    private FPSPlayer fps_player;

    #region UnityFunctions
    void Start()
    {
        Time.timeScale = 1;
        fps_player = FindObjectOfType<FPSPlayer>();
        // When the scene is opened without going through the menus, save data is loaded here and
        // DebugGameplay is forced on, so the inspector's CurrentLevel is used instead of
        // GameManager_Game's.
        if (!GameManager_Game.Instance.IsGameInitialized)
        {
            SaveLoad.Load();
            GameData.Instance.UpdateDataToGameManager();
            DebugGameplay = true;
            GameManager_Game.Instance.IsGameInitialized = true;
        }
        if (!DebugGameplay)
            CurrentLevel = GameManager_Game.Instance.CurrentLevel;
        CurrentObjective = 0;
        // LevelBased is set by level selection; otherwise every level object is hidden and only
        // the survival object is shown.
        if (GameManager_Game.Instance.LevelBased)
        {
            InitializeLevel();
            InitilaizeObjectives();
            Sirvival.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                Levels[i].LevelObject.SetActive(false);
            }
            Sirvival.gameObject.SetActive(true);
        }
        // Runs in both modes, so Levels[CurrentLevel] must exist, with a player and a spawn point,
        // even in survival.
        InitializePlayer();
    }

    private bool StartTimer;
    private TimeSpan timespan;

    private bool PlaySoundTickOnce;

    /// <summary>
    /// Keeps the timeout from calling LevelFailed every frame once the clock stays at zero.
    /// </summary>
    bool CallLevelFailedOnce=false;
    float time;
    void Update()
    {
        // The clock counts down in scaled seconds, so it stops while Time.timeScale is 0 during
        // pause, completion or failure.
        if (StartTimer)
        {
            time -= Time.deltaTime;
            time = Mathf.Max(0, time);
            timespan = TimeSpan.FromSeconds(time);
            if (timespan.Minutes < 1)
            {
                UIElement.Time.color = UIElement.LessTimeColor;
                if (!PlaySoundTickOnce)
                {
                    StartCoroutine(PlayTickSound());
                    PlaySoundTickOnce = true;
                }
            }
            // TimeSpan components truncate, so with 0.4 s left both Minutes and Seconds are 0 and
            // the level fails once less than a second remains. This path calls LevelFailed
            // directly, so LevelEndEvent is not raised.
            if (timespan.Minutes <= 0 && timespan.Seconds <= 0 && !CallLevelFailedOnce)
            {
                LevelFailed();
                CallLevelFailedOnce = true;
            }
            // Example: 75.6 s left gives Minutes 1 and Seconds 15, which is shown as 01:15.
            UIElement.Time.text = timespan.Minutes.ToString("00") + ":" + timespan.Seconds.ToString("00");
        }
    }
    /// <summary>
    /// Ticks once per second while 31 to 59 seconds remain, then twice per second. WaitForSeconds
    /// uses scaled time, so ticking pauses along with the game.
    /// </summary>
    IEnumerator PlayTickSound()
    {
        while (timespan.Minutes < 1 && timespan.Seconds > 30)
        {
            AudioElement.TickSound.Play();
            yield return new WaitForSeconds(1);
        }
        while (timespan.Seconds < 31)
        {
            AudioElement.TickSound.Play();
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }
    #endregion

    #region MyCustomFunction

    /// <summary>
    /// Only the chosen level's object stays active. Example: a level set to 2 minutes 15 seconds
    /// starts the clock at 135.
    /// </summary>
    void InitializeLevel()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].LevelObject.SetActive(false);
        }
        Levels[CurrentLevel].LevelObject.SetActive(true);
        if (Levels[CurrentLevel].IsTimeBased)
        {
            StartTimer = true;
            time = Levels[CurrentLevel].Minutes * 60 + Levels[CurrentLevel].Seconds;
        }
        else
            UIElement.Timer.SetActive(false);
    }

    /// <summary>
    /// Hides every objective prefab of the level, then shows only the one at CurrentObjective, so
    /// objectives appear one at a time.
    /// </summary>
    void InitilaizeObjectives()
    {
        for (int i = 0; i < Levels[CurrentLevel].Objectives.Length; i++)
        {
            if (Levels[CurrentLevel].Objectives[i].ObjectivePrefab != null)
            {
                Levels[CurrentLevel].Objectives[i].ObjectivePrefab.SetActive(false);
            }
            else
            {
                Debug.LogWarning("No Objective Assigned. Please Check Level Number "+CurrentLevel+" Objective "+i);
            }
        }
        ActiveObjective(CurrentLevel, CurrentObjective);
    }

    /// <summary>
    /// Shows the objective's prefab and copies its instruction to the UI. A missing prefab or an
    /// empty instruction only logs a warning.
    /// </summary>
    void ActiveObjective(int currentLevel, int currentObjective)
    {
        if (Levels[currentLevel].Objectives[currentObjective].ObjectivePrefab != null)
        {
            Levels[currentLevel].Objectives[currentObjective].ObjectivePrefab.SetActive(true);
        }
        else
        {
            Debug.LogWarning("No Objective Assigned. Please Check Level Number " + CurrentLevel + " Objective " + CurrentObjective);
        }
        if (Levels[currentLevel].Objectives[currentObjective].Instruction != string.Empty)
        {
            UIElement.Instruction.text = Levels[currentLevel].Objectives[currentObjective].Instruction;
        }
        else
        {
            Debug.LogWarning("No Instruction Assigned. Please Check Level Number " + CurrentLevel + " Objective " + CurrentObjective);
        }
    }

    void InitializePlayer()
    {
        Levels[CurrentLevel].Player.Player.transform.position = Levels[CurrentLevel].Player.SpawnPosition.position;
    }
    #region Success/Failed
    /// <summary>
    /// Example: with 3 objectives and CurrentObjective 2, 2 + 1 &gt;= 3, so the level completes. At
    /// CurrentObjective 0 it moves to 1 and reruns objective setup.
    /// </summary>
    public void TaskCompelete()
    {
        
        if (CurrentObjective + 1 >= Levels[CurrentLevel].Objectives.Length)
        {
            LevelCompelete();
        }
        else
        {
            CurrentObjective += 1;
            InitilaizeObjectives();
        }
    }
    /// <summary>
    /// Listeners are notified before the game is frozen. RewardType.Other only logs a message.
    /// </summary>
    void LevelCompelete()
    {

        // Notify That Level is ended
        if (LevelEndEvent != null)
            LevelEndEvent.Invoke(true);

        AudioElement.LevelComplete.Play();
        UIElement.LevelComplete.SetActive(true);
        Time.timeScale = 0;
        if (Levels[CurrentLevel].GiveReward)
        {
            switch (Levels[CurrentLevel].LevelReward.Type)
            {
                case RewardType.Coins:
                    GameManager_Game.Instance.Coins += Levels[CurrentLevel].LevelReward.Amount;
                    break;
                case RewardType.Other:
                    Debug.Log("Give Other Reward");
                    break;
            }
        }
        print(CurrentLevel+"    "+(GameManager_Game.Instance.UnlockedLevel-1));
        // UnlockedLevel counts how many level buttons are enabled, so finishing the highest
        // unlocked level unlocks the next one. With UnlockedLevel 3, finishing level 2 sets it to
        // 4, while replaying level 0 changes nothing.
        if (CurrentLevel >= GameManager_Game.Instance.UnlockedLevel - 1)
            GameManager_Game.Instance.UnlockedLevel = CurrentLevel + 2;
        // Persists the coin reward and the unlock right away.
        SaveLoad.Save();
    }
    /// <summary>
    /// Setting timeScale to 0 also stops the countdown; ResumeGame sets it back.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        UIElement.Paused.SetActive(true);
        AdsManager.Instance.ShowInterstatial();
     }
    /// <summary>
    /// Unlike the timeout path, this raises LevelEndEvent with false before showing the failure
    /// panel.
    /// </summary>
    public void TaskFailed()
    {
        if (LevelEndEvent != null)
            LevelEndEvent.Invoke (false);

        LevelFailed();
    }
    void LevelFailed()
    {
        AudioElement.LevelFailed.Play();
        UIElement.LevelFailed.SetActive(true);
        Time.timeScale = 0;
    }

    void StopAllAudioSourceAndPlayThis(AudioSource Source)
    {

    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        UIElement.Paused.SetActive(false); 
    }
    /// <summary>
    /// Time.timeScale is global and persists across scene loads, so it is reset before leaving a
    /// frozen scene. Zombies are cleared through the scene's WaveSpawner, which must exist.
    /// </summary>
    public void MainMenu()
    {
        Time.timeScale = 1;
        FindObjectOfType<WaveSpawner>().DestroyAllZombies();
        bl_SceneLoaderUtils.GetLoader.LoadLevel(PreviousScene.ToString());
        AdsManager.Instance.ShowInterstatial();
    }
    /// <summary>
    /// Reloads the gameplay scene, whose Start reads the unchanged GameManager_Game.CurrentLevel.
    /// </summary>
    public void RetryLevel(GameObject ParentPanel)
    {
        Time.timeScale = 1;
        FindObjectOfType<WaveSpawner>().DestroyAllZombies();
        bl_SceneLoaderUtils.GetLoader.LoadLevel(Scenes.GamePlay.ToString());
        AdsManager.Instance.ShowInterstatial();
    }
    /// <summary>
    /// Moves GameManager_Game.CurrentLevel to the next level, staying on the last one, and reloads
    /// the gameplay scene.
    /// </summary>
    public void NextLevel(GameObject ParentPanel)
    {
        if (CurrentLevel + 1 < Levels.Length)
            GameManager_Game.Instance.CurrentLevel = CurrentLevel + 1;
        // Same teardown as RetryLevel; the reloaded scene's Start then picks up the new
        // CurrentLevel.
        Time.timeScale = 1;
        FindObjectOfType<WaveSpawner>().DestroyAllZombies();
        bl_SceneLoaderUtils.GetLoader.LoadLevel(Scenes.GamePlay.ToString());
        AdsManager.Instance.ShowInterstatial();
    }
    #endregion
    void OnApplicationQuit()
    {
        // Saves progress again when the application quits.
        SaveLoad.Save();
    }
    #endregion
}

/*
 * Keeps session state shared across scenes, such as the chosen level, unlock count, currencies and
 * kill counters, in a lazily created plain C# singleton. It also forwards task outcomes to the
 * gameplay component found in the current scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager_Game
{
    #region Properties
    private static GameManager_Game _instance;
    public static GameManager_Game Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameManager_Game();
            return _instance;
        }
    }
    #endregion

    #region Game Settings
    public bool IsGameInitialized;
    public bool RemoveAds = false;
    #endregion

    #region GamePlay Settings
    public bool LevelBased;
    public int Barrels, Ammo;
    public bool dontdestroy;
    public WaveSpawner Spawner;
    public int CurrentLevel, UnlockedLevel, CurrentPlayer;
    public int Coins, Diamond, Ruby;
    public int HeadShot, Killed, Spawned;
    public List<GameData.GunsStats> Stats = new List<GameData.GunsStats>();
    #endregion

    #region GamePLay Actions
    /// <summary>
    /// Needs an GARRETRAGamePlay in the loaded scene; that is found at call time.
    /// </summary>
    public void TaskCompelete()
    {
        Object.FindObjectOfType<GARRETRAGamePlay>().TaskCompelete();
    }
    /// <summary>
    /// Goes through TaskFailed, so LevelEndEvent fires before the failure panel appears.
    /// </summary>
    public void LevelFailed()
    {
        Object.FindObjectOfType<GARRETRAGamePlay>().TaskFailed();
    }
    /// <summary>
    /// Clears only the headshot, kill and spawn counters; progress and currencies are kept.
    /// </summary>
    public void Reset()
    {
        HeadShot = 0;
        Killed = 0;
        Spawned = 0;
    }
    #endregion
}

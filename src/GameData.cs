using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
[System.Serializable]
public class GameData
{
  private static GameData _instance;
  /// <summary>
  /// Created on first use with the field defaults below. Those defaults act as a new player's
  /// values until a loaded record is copied in.
  /// </summary>
  public static GameData Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new GameData();
      }
      return _instance;
    }
  }



  /// <summary>
  /// Use To Store all Data
  /// <param> Note: Same Name as GameManager</param> 
  /// </summary>
  public int currentLevel = 1;
  public int Coins = 500;
  public int Diamond = 5;
  public int Ruby = 10;
  public int Barrels = 2;
  public int Ammo = 2;
  public bool RemoveAds;
  /// <summary>
  /// GunsStats is a struct, so each copied list holds its own entries. Changing a gun in one list
  /// never changes another.
  /// </summary>
  [System.Serializable]
  public struct GunsStats
  {
    [HorizontalGroup("Split")]
    [VerticalGroup("Split/Left")]
    public int ID;
    [VerticalGroup("Split/Right")]
    public bool LockedState;
  }
  public List<GunsStats> Stats = new List<GunsStats>();

  /// <summary>
  /// Method Called When Game Start To Transfer Datas From Player Prefs
  /// And Update To Game Manager
  /// <param> Game Data is Load From Player Pref at the start of the Game</param> 
  /// </summary>
  public void UpdateDataToGameManager()
  {
    // Update Level Unlock
    GameManager_Game.Instance.UnlockedLevel = this.currentLevel;

    // Update Coins
    GameManager_Game.Instance.Coins = this.Coins;

    // Update Remove Ads
    GameManager_Game.Instance.RemoveAds = this.RemoveAds;


    GameManager_Game.Instance.Diamond = this.Diamond;

    // Update Ruby
    GameManager_Game.Instance.Ruby = this.Ruby;

    // Update Guns Stats
    GameManager_Game.Instance.Stats = new List<GameData.GunsStats>(Stats);

    GameManager_Game.Instance.Barrels = this.Barrels;
    GameManager_Game.Instance.Ammo = this.Ammo;
  }

  /// <summary>
  /// Called to Save the GameData
  /// <param> Update GameData From the Game Manager</param> 
  /// </summary>
  public void UpdateDataToGameData()
  {
    // This is the reverse of UpdateDataToGameManager, where currentLevel maps to UnlockedLevel. A
    // new field must be added to all three copy methods.
    this.currentLevel = GameManager_Game.Instance.UnlockedLevel;
    this.Coins = GameManager_Game.Instance.Coins;
    this.RemoveAds = GameManager_Game.Instance.RemoveAds;
    this.Ruby = GameManager_Game.Instance.Ruby;
    this.Diamond = GameManager_Game.Instance.Diamond;
    this.Stats = new List<GameData.GunsStats>(GameManager_Game.Instance.Stats);
    this.Barrels = GameManager_Game.Instance.Barrels;
    this.Ammo = GameManager_Game.Instance.Ammo;
  }

  /// <summary>
  /// Called to Copy Loaded Gamedata Into the Shared Instance
  /// </summary>
  public static void UpdateDataToGameData(GameData data)
  {
    // Copies a loaded record into the shared instance. The new List throws if data.Stats is null.
    Instance.currentLevel = data.currentLevel;
    Instance.Coins = data.Coins;
    Instance.RemoveAds = data.RemoveAds;
    Instance.Ruby = data.Ruby;
    Instance.Diamond = data.Diamond;
    Instance.Stats = new List<GameData.GunsStats>(data.Stats);
    Instance.Barrels = data.Barrels;
    Instance.Ammo = data.Ammo;
  }
}

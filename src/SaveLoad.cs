using UnityEngine;

/// <summary>
/// Keeps GameData as JSON in PlayerPrefs.
/// </summary>
public static class SaveLoad
{
    private const string Key = "GameData";

    /// <summary>
    /// Copies GameManager_Game into GameData and stores it.
    /// </summary>
    public static void Save()
    {
        GameData.Instance.UpdateDataToGameData();
        PlayerPrefs.SetString(Key, JsonUtility.ToJson(GameData.Instance));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Copies the stored record into GameData; with none stored, GameData keeps a new player's values.
    /// </summary>
    public static void Load()
    {
        if (PlayerPrefs.HasKey(Key))
        {
            GameData.UpdateDataToGameData(JsonUtility.FromJson<GameData>(PlayerPrefs.GetString(Key)));
        }
    }
}

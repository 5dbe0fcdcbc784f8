using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIGamePlay
{
    public Text Time, Instruction;
    public Color LessTimeColor;
    public GameObject Timer, LevelComplete, LevelFailed, Paused;
}

[System.Serializable]
public class AudioGamePlay
{
    public AudioSource TickSound, LevelComplete, LevelFailed;
}

/// <summary>
/// One level of the gameplay scene: its objects, its objectives in order, where the player starts,
/// an optional time limit and an optional reward.
/// </summary>
[System.Serializable]
public class Level
{
    public GameObject LevelObject;
    public bool IsTimeBased;
    public int Minutes, Seconds;
    public Objective[] Objectives;
    public PlayerSpawn Player;
    public bool GiveReward;
    public Reward LevelReward;
}

[System.Serializable]
public class Objective
{
    public GameObject ObjectivePrefab;
    public string Instruction;
}

[System.Serializable]
public class PlayerSpawn
{
    public GameObject Player;
    public Transform SpawnPosition;
}

[System.Serializable]
public class Reward
{
    public RewardType Type;
    public int Amount;
}

public enum RewardType { Coins, Other }

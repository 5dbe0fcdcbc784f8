/*
 * Relays inspector-wired calls to GameManager_Game for task completion or failure.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
    public void TaskComplete()
    {
        GameManager_Game.Instance.TaskCompelete();
    }

    public void TaskFailed()
    {
        GameManager_Game.Instance.LevelFailed();
    }
}

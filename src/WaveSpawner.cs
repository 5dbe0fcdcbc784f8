using UnityEngine;

/// <summary>
/// Holds the zombies of the running wave as its child objects.
/// </summary>
public class WaveSpawner : MonoBehaviour
{
    public void DestroyAllZombies()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}

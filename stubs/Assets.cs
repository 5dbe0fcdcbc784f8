// Stand-ins for three store assets that the scripts use: the Odin Inspector attributes
// (Sirenix.OdinInspector, editor layout only), the scene loader (bl_SceneLoaderUtils, which hands
// on to SceneManager.LoadScene) and the first-person controller (FPSPlayer, an empty script).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string groupPath)
        {
        }
    }
}

public static class bl_SceneLoaderUtils
{
    public static bl_SceneLoader GetLoader => new bl_SceneLoader();
}

public class bl_SceneLoader
{
    public void LoadLevel(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}

public class FPSPlayer : MonoBehaviour
{
}

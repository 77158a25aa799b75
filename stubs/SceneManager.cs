// Stand-in for the engine's scene loading: see UnityEngine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene { public int buildIndex; }

public static class SceneManager
{
    public static Action[] scenes;
    public static readonly List<GameObject> objects = new();
    static Scene active;
    public static Scene GetActiveScene() => active;
    /// <summary>
    /// This loads at once and returns nothing, unlike Unity, which loads over later frames and
    /// returns an AsyncOperation.
    /// </summary>
    public static void LoadSceneAsync(int buildIndex) { objects.Clear(); active.buildIndex = buildIndex; scenes[buildIndex](); }
}

using System;
using UnityEngine;
using Xunit;

// The stand-in's world is static: scenes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with nothing stored and no touch, and unloads its scene at the end.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Input.touches = new Touch[0];
    }

    public void Dispose()
    {
        PlayerLoop.UnloadScene();
        PlayerPrefs.DeleteAll();
    }

    protected static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        return gameObject.AddComponent<T>();
    }

    protected static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}

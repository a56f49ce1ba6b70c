using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's and GameData's static state: one at a time, each from a new host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene through the host's commands, as a player would, and reads what it shows.
/// </summary>
public static class Play
{
    public static Host Start(string sceneName) => new Host(sceneName, new StringWriter());

    public static string Scene => SceneManager.GetActiveScene().name;

    public static Transform Find(string name) => GameObject.Find(name).transform;

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static Rigidbody Ball => GameObject.Find("Ball").GetComponent<Rigidbody>();

    public static Animator Hand(string name) => GameObject.Find(name).GetComponent<Animator>();

    // The turn about the object's own x axis, in degrees, from -180 to 180.
    public static float Pitch(Transform turned)
    {
        Vector3 forward = turned.localRotation * new Vector3(0, 0, 1);
        return MathF.Atan2(-forward.y, forward.z) * 180f / MathF.PI;
    }

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}

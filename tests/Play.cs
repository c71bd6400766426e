using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the host does: a fresh scene, typed commands, what is shown.</summary>
static class Play
{
    /// <summary>Empty PlayerPrefs, no input held, the host's scene opened and one frame run.</summary>
    public static void Open(int scene, string rider = "JustMovement")
    {
        PlayerPrefs.DeleteAll();
        Input.ResetInputAxes();
        Input.acceleration = Vector3.zero;
        Host.Rider = rider;
        Host.Open(scene);
        Host.Apply("run 1");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Apply(command);
        }
    }

    /// <summary>That component of the active object of that name, or null when none is shown.</summary>
    public static T Shown<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    public static GameObject Rider => GameObject.FindGameObjectWithTag("Player");
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>A fresh run: empty PlayerPrefs, no input held, the scene opened and started.</summary>
    internal static void Open(int scene, string rider = "JustMovement")
    {
        PlayerPrefs.DeleteAll();
        Input.ResetInputAxes();
        Input.acceleration = Vector3.zero;
        Host.Rider = rider;
        Host.Open(scene);
        Host.Apply("run 1");
    }

    internal static T Shown<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void PlayLoadsTheGameSceneThroughTheLoadingScreen()
    {
        Open(0);
        Host.Apply("click MenuScript.LoadGameScene");
        Assert.Null(GameObject.Find("MenuObjects"));
        Assert.Null(GameObject.Find("Plane001"));
        Slider slider = Shown<Slider>("LoadingScreen");
        Host.Apply("run 2");
        Assert.Equal(0.6f, slider.value, 3);
        Host.Apply("run 1");
        Assert.Equal(1, slider.value);
        Assert.Equal(1, Application.loadedLevel);
        Host.Apply("run 1");
        Assert.Equal(15, GameObject.FindGameObjectWithTag("Player").GetComponent<JustMovement>().speed, 1);
    }
}

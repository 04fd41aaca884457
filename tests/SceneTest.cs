using System;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh install with an empty scene "Test", and builds its scene's objects as the engine does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Test");
        Appodeal.loaded = 0;
        Appodeal.closesEarly = false;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// An object created inactive, the component added and its fields set, then activated.
    /// </summary>
    protected static T Add<T>(Action<T> set = null, bool active = true, string tag = "Untagged") where T : Component, new()
    {
        var go = Obj(false);
        go.tag = tag;
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>
    /// Sets each public field still empty to a new object of its type, as a scene's references are; panels start hidden.
    /// </summary>
    protected static void Wire<T>(T c) where T : Component
    {
        foreach (var f in typeof(T).GetFields())
        {
            if (f.IsStatic || f.GetValue(c) != null)
            {
                continue;
            }
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, Obj(false));
            }
            else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip))
            {
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            else if (f.FieldType.IsSubclassOf(typeof(Component)))
            {
                f.SetValue(c, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(Obj(), null));
            }
        }
    }

    protected static GameObject Obj(bool active = true)
    {
        var go = new GameObject("object");
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A private serialized field, set as the engine sets it from the scene.
    /// </summary>
    protected static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A video of the ad stand-in plays to its end, and the frames after it pass.
    /// </summary>
    protected static void VideoEnds() => Frames(10);

    protected static void SetScreen(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        Add<AspectRatioSetter>();
    }

    protected static ButtonControle Buttons(Player player = null, SpriteRenderer sr = null) => Add<ButtonControle>(b =>
    {
        b.Player = player;
        b.sr = sr;
        b.black = Add<Image>(i => i.color = new Color(0f, 0f, 0f, 0f));
        b.anim = Add<Animator>(active: false);
        b.animForMenu = Add<Animator>();
        b.blackScreen = Obj(false);
    });

    /// <summary>
    /// The fade animation reaches full black, and a frame passes.
    /// </summary>
    protected static void FadeEnds(ButtonControle buttons)
    {
        buttons.black.color = new Color(0f, 0f, 0f, 1f);
        Frames();
    }

    protected static string Through(Action<ButtonControle> press)
    {
        var buttons = Buttons();
        press(buttons);
        FadeEnds(buttons);
        return Scene;
    }
}

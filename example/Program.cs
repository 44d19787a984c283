// The host's part, as the Unity player and the AR tracker play it: builds level 0 in code and turns
// typed commands into taps, tracker calls and frames of the UnityEngine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

Player.report = Console.WriteLine;
Player.Start(Scene.Build);
// Points are relative to the camera that sees each box, so "tap 300 0" through nyoba at (0, 0,
// -10) hits blender at (300, 0, 0).
foreach (var tap in Scene.taps)
    Console.WriteLine("tap " + tap.Value.x + " " + tap.Value.y + " for " + tap.Key);
string line;
while (!Player.quit && (line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float x = 0, y = 0;
    if (word.Length == 3 && word[0] == "tap" && float.TryParse(word[1], out x) && float.TryParse(word[2], out y))
        Player.Frame(new Vector3(x, y, 0));
    else if (line == "found" || line == "lost")
    {
        if (line == "found")
            Scene.story.kedetek();
        else
            Scene.story.lostDetect();
        // The frame lets Update and due coroutines react, and it advances the clock 20 ms.
        Player.Frame();
    }
    else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], out x))
        Player.Wait(x);
    else if (line == "back")
        Player.Frame(null, KeyCode.Escape);
    else
        Console.WriteLine("usage: tap X Y | found | lost | wait SECONDS | back");
}

/// <summary>
/// Level 0 with placeholders for the art: every tappable thing is a 50 by 50 box, 10 units in front
/// of the camera that sees it, at the screen point kept in taps.
/// </summary>
public static class Scene
{
    public static animimagetarget story;
    public static tombolPalsu palsu;
    public static Dictionary<string, Vector3> taps = new Dictionary<string, Vector3>();

    public static void Build()
    {
        story = new GameObject("ImageTarget").AddComponent<animimagetarget>();
        // Each public GameObject field of the story script gets a root object named after the
        // field, with an Animation, and each AudioSource field gets one with an AudioSource. This
        // must run first, because the cameras and boxes below read camerascene2, blender and
        // narator from these fields.
        foreach (var field in typeof(animimagetarget).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(story, In(null, field.Name).AddComponent<Animation>().gameObject);
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(story, In(null, field.Name).AddComponent<AudioSource>());
        }
        // Cameras sit 1000 units apart in y, so a 50-unit box seen by one camera never lies on a
        // ray cast from another.
        story.nyoba = Eye("nyoba", null, 0);
        story.cameranarator = Eye("cameranarator", null, 1000);
        story.menangre1 = Eye("menangre1", story.camerascene2, 2000);
        story.menangre2 = Eye("menangre2", story.camerascene3, 3000);
        story.menangre = Eye("menangre", story.camerascene4, 4000);
        Box(In(null, "Object003"), story.nyoba, 0, 0);
        Box(In(null, "talenan"), story.nyoba, 100, 0);
        Box(In(null, "keranutama"), story.nyoba, 200, 0);
        Box(story.blender, story.nyoba, 300, 0);
        Box(In(story.narator, "Object002"), story.cameranarator, 0, 100);
        // All three buttons share the name replay1, so taps keeps one entry, (0, 200), which lands
        // on the button under whichever camera casts the ray.
        Box(In(story.camerascene2, "replay1"), story.menangre1, 0, 200);
        Box(In(story.camerascene3, "replay1"), story.menangre2, 0, 200);
        Box(In(story.camerascene4, "replay1"), story.menangre, 0, 200);

        palsu = new GameObject("tombolPalsu").AddComponent<tombolPalsu>();
        palsu.salam = new AudioClip { name = "salam" };
        palsu._man = In(null, "_man");
        palsu._man.AddComponent<AudioSource>();
        Box(In(palsu._man, "objbajudankaki"), story.nyoba, 400, 0);
        palsu.narator = story.narator;
        palsu.musik = story.musik;
        palsu.nyoba = story.nyoba;

        // These are hidden while report is still null, so no hidden lines are logged, and Raycast
        // skips boxes under a hidden scene until it is shown.
        foreach (var name in "camerascene1 camerascene2 camerascene3 camerascene4 narator air before apple snowwhiteobject snowwhitenyuci snowwhiteblender".Split())
            GameObject.Find(name).SetActive(false);
    }

    static GameObject In(GameObject parent, string name)
    {
        var thing = new GameObject(name);
        thing.transform.parent = parent?.transform;
        return thing;
    }

    static Camera Eye(string name, GameObject scene, float y)
    {
        var eye = In(scene, name).AddComponent<Camera>();
        eye.transform.position = new Vector3(0, y, -10);
        return eye;
    }

    static void Box(GameObject thing, Camera eye, float x, float y)
    {
        var at = eye.transform.position;
        // z is 0, which lies on the ray cast from the camera at z -10 along +z, and the collider
        // accepts taps within 25 units of the kept point.
        thing.transform.position = new Vector3(at.x + x, at.y + y, 0);
        thing.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        taps[thing.name] = new Vector3(x, y, 0);
    }
}

// The start: plays the host's part for one puzzle. It lays out the scene as the puzzle's prefab
// would, shows the panel, runs frames and passes on the player's taps, one object path a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- NAME [SELECTED], then one object path a line");
    return 1;
}
// The optional second argument names the object made under "room" and stored as the manager's
// selectOBJ; without it the selection is "LookItem_key".
GameObject panel = Scene.Build(args[0], args.Length > 1 ? args[1] : "LookItem_key");
if (panel == null)
{
    Console.WriteLine("no puzzle named " + args[0]);
    return 1;
}
// One second is 60 frames: the first starts the new behaviours, and the rest let the 0.3 s
// scale-in of the panel finish before the first print.
Host.Run(1);
// Printing starts from the scene root, so "room" and the puzzle's panel both show, and a panel
// that has closed drops out of the print.
Scene.Print(panel.transform.parent, 0);
string line;
while ((line = Console.ReadLine()) != null)
{
    // An empty line taps nothing but still runs a second of frames, so a running animation can be
    // watched to its end.
    if (line != string.Empty)
    {
        Scene.Tap(panel, line);
    }
    Host.Run(1);
    Scene.Print(panel.transform.parent, 0);
}
return 0;

/// <summary>
/// The scene's part: root "scene" with gameSceneManager, and its panels "room" and the puzzle's.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Builds the scene and shows the puzzle's panel; null when there is no puzzle of that name.
    /// </summary>
    public static GameObject Build(string name, string selected)
    {
        // The scene is active, so its gameSceneManager wakes at once and becomes
        // gameSceneManager.instance before any puzzle is added.
        GameObject scene = new GameObject("scene");
        gameSceneManager manager = scene.AddComponent<gameSceneManager>();
        // "room" is made before the puzzle's panel, so the panel is the last active child and is
        // the one lastPanel closes; once it is hidden, "room" is the top.
        manager.selectOBJ = Child(Child(scene.transform, "room").transform, selected);
        GameObject panel = Child(scene.transform, name);
        // The panel stays hidden while it is set up, so its behaviours do not wake until their
        // fields are filled; SetActive(true) at the end wakes them all at once.
        panel.SetActive(false);
        // The order shared by the keypad puzzles; the tests open them by tapping 3, then 1, then
        // 2.
        string answer = "3,1,2";
        switch (name)
        {
            case "changePosOP_shudu":
                changePosOP_shudu shudu = panel.AddComponent<changePosOP_shudu>();
                // 34 is the sum of each row and column of the 4x4 square the tests use, such as
                // 16+3+2+13.
                shudu.ansNumb = 34;
                Transform btn = Child(panel.transform, "btn").transform;
                Transform seleRoot = Child(panel.transform, "seleRoot").transform;
                // Each of the 16 tiles starts with numb holding 1 to 16, a Button, 16 hidden
                // children named 1 to 16 for its shown value, and a hidden marker of the same name
                // under seleRoot.
                for (int i = 1; i <= 16; i++)
                {
                    shudu.numb.Add(i);
                    GameObject tile = Child(btn, i + string.Empty);
                    tile.AddComponent<Button>();
                    for (int n = 1; n <= 16; n++)
                    {
                        Child(tile.transform, n + string.Empty).SetActive(false);
                    }
                    Child(seleRoot, i + string.Empty).SetActive(false);
                }
                break;
            case "chose1to2":
                panel.AddComponent<chose1to2>().seleRoot = new Transform[] { Child(panel.transform, "1").transform, Child(panel.transform, "2").transform };
                break;
            case "colorChange":
                colorChange fade = panel.AddComponent<colorChange>();
                fade.changeImage = Child(panel.transform, "image").AddComponent<Image>();
                fade.spr = Child(panel.transform, "sprite").AddComponent<SpriteRenderer>();
                fade.time = 1.5f;
                fade.EndValue = 1;
                break;
            case "common_show_look":
                panel.AddComponent<Image>();
                Child(panel.transform, "image").AddComponent<Image>();
                Child(panel.transform, "return").AddComponent<Button>();
                panel.AddComponent<common_show_look>();
                break;
            case "click_by_one_by":
                panel.AddComponent<click_by_one_by>().Answerstr = answer;
                break;
            case "click_by_one_by1":
                panel.AddComponent<click_by_one_by1>().Answerstr = answer;
                break;
            case "click_by_one_by2":
                panel.AddComponent<click_by_one_by2>().Answerstr = answer;
                break;
            case "click_by_one_by3":
                click_by_one_by3 lever = panel.AddComponent<click_by_one_by3>();
                // Unlike the other keypad puzzles, this one opens on 2, 1, 2 and has a "Tick"
                // object to tilt.
                lever.Answerstr = "2,1,2";
                lever.Tick = Child(panel.transform, "Tick").transform;
                break;
            case "click_by_one_by4":
                panel.AddComponent<click_by_one_by4>().Answerstr = answer;
                break;
            case "click_by_one_by_move":
                panel.AddComponent<click_by_one_by_move>().Answerstr = answer;
                break;
            default:
                return null;
        }
        // Every keypad puzzle gets the digits 0 to 9, each with a Button and a hidden "light"; a
        // tap sends "Click1" to the panel with the digit's object as its argument.
        if (name.StartsWith("click_by_one_by"))
        {
            Transform btn = Child(panel.transform, "btn").transform;
            for (int i = 0; i <= 9; i++)
            {
                GameObject digit = Child(btn, i + string.Empty);
                digit.AddComponent<Button>();
                GameObject light = Child(digit.transform, "light");
                light.SetActive(false);
                // The flash of click_by_one_by2 fades its light in from clear.
                light.AddComponent<Image>().color.a = name == "click_by_one_by2" ? 0 : 1;
                EventInterface.AddOnEvent(digit, panel, "Click1", "onClick");
            }
        }
        panel.SetActive(true);
        return panel;
    }

    /// <summary>
    /// A new object is active and goes after its parent's other children, so sibling order is the
    /// order of creation.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// The object at path under the panel, such as "btn/3"; null when there is none.
    /// </summary>
    public static Transform Find(GameObject panel, string path)
    {
        Transform t = panel.transform;
        // The path is walked one name at a time because Transform.Find matches only a direct
        // child; once a step misses, t stays null, so "btn/3/light" needs "btn", then "3", then
        // "light".
        foreach (string part in path.Split('/'))
        {
            t = t == null ? null : t.Find(part);
        }
        return t;
    }

    /// <summary>
    /// Taps the Button at path; a hidden object takes no tap, as in Unity.
    /// </summary>
    public static void Tap(GameObject panel, string path)
    {
        Transform t = Find(panel, path);
        if (t == null)
        {
            Console.WriteLine("nothing at " + path);
        }
        else if (t.gameObject.activeInHierarchy && t.GetComponent<Button>() != null)
        {
            t.GetComponent<Button>().onClick.Invoke();
        }
    }

    /// <summary>
    /// Each active object on a line, indented by depth, with what differs from the default.
    /// </summary>
    public static void Print(Transform t, int depth)
    {
        // The test is activeSelf, so a hidden object hides its whole subtree from the print even
        // when its children are themselves active.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        List<string> parts = new List<string> { new string(' ', depth * 2) + t.gameObject.name };
        Image image = t.GetComponent<Image>();
        SpriteRenderer spr = t.GetComponent<SpriteRenderer>();
        // Alpha comes from the Image, else from the SpriteRenderer, else counts as 1; only an
        // alpha other than 1 is printed.
        float alpha = image ? image.color.a : spr ? spr.color.a : 1;
        if (alpha != 1)
        {
            parts.Add("alpha=" + alpha.ToString("0.00"));
        }
        if (image && image.sprite)
        {
            parts.Add("sprite=" + image.sprite.name + " " + image.size.x + "x" + image.size.y);
        }
        // Only scale x, angle z and height y are printed, and only when they differ from their
        // defaults.
        if (t.localScale.x != 1)
        {
            parts.Add("scale=" + t.localScale.x.ToString("0.##"));
        }
        if (t.localEulerAngles.z != 0)
        {
            parts.Add("z=" + t.localEulerAngles.z.ToString("0.#"));
        }
        if (t.localPosition.y != 0)
        {
            parts.Add("y=" + t.localPosition.y.ToString("0.#"));
        }
        Console.WriteLine(string.Join(" ", parts));
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1);
        }
    }
}

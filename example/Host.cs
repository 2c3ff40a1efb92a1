/*
 * Drives the game from text commands. start resets the engine, optionally seeds Random, clears the
 * save and registers scenes before loading "talk". command then turns one line into engine steps
 * or simulated input. Clicks, presses and releases find an object by path, refuse it when a
 * disabled Canvas sits on it or above it, and pass pointer events up its transform chain. Swipes
 * fake a touch over several fixed steps, and show reports the scene, visible texts, open canvases,
 * sounds and world objects sorted by x.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What Unity's player does around the scripts: starts the first scene, runs the loop and turns
/// commands into touches, pointer events and app pauses.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every Engine.Run and Engine.Step call here advances time by this many seconds.
    /// </summary>
    public const float step = 0.02f;

    /// <summary>A fresh start of the program: nothing from an earlier run is kept but the stored preferences.</summary>
    public static void start(int? seed)
    {
        Engine.Reset();
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        // The save is cleared so the loaded scene starts a new game; Play.startFrom sets
        // Game.saveData again after start to begin from a given save.
        Game.gameReason = "first_game";
        Game.saveData = null;
        Scenes.register();
        Engine.LoadScene("talk");
    }

    /// <summary>The app is closed: Unity writes the stored preferences.</summary>
    public static void quit()
    {
        PlayerPrefs.Save();
    }

    public static string command(string line)
    {
        // At most two parts, so an argument with spaces stays whole; e.g. "click UIInfo/Button"
        // gives ["click", "UIInfo/Button"], and a blank line gives no parts and empty output.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return string.Empty;
        }
        string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "wait":
                // The invariant culture reads "0.1" the same whatever LANG the tests set; a
                // missing or malformed number throws out of command.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture), step);
                return string.Empty;
            case "click":
                return pointer(argument, true, true);
            case "press":
                return pointer(argument, true, false);
            case "release":
                return pointer(argument, false, true);
            case "swipe":
                swipe(float.Parse(argument, CultureInfo.InvariantCulture));
                return string.Empty;
            case "pause":
                // Pause and resume come back to back, with no engine step between them.
                Engine.ApplicationPause(true);
                Engine.ApplicationPause(false);
                return string.Empty;
            case "show":
                return show();
            default:
                return "unknown command: " + parts[0];
        }
    }

    /// <summary>A tap is a press and a release in the same moment; each event goes to the first object up the path that handles it.</summary>
    static string pointer(string path, bool down, bool up)
    {
        GameObject target = GameObject.Find(path);
        if (target == null || !onScreen(target))
        {
            return path + " is not on screen";
        }
        // click sends down, up and click; press sends only down; release sends only up and click.
        PointerEventData data = new PointerEventData(EventSystem.current);
        if (down)
        {
            deliver<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }
        if (up)
        {
            deliver<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            deliver<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }
        return string.Empty;
    }

    static bool onScreen(GameObject go)
    {
        // Starts at the object itself and walks to the root; an object with no Canvas anywhere
        // above it counts as on screen.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled)
            {
                return false;
            }
        }
        return true;
    }

    static void deliver<T>(GameObject target, Action<T> handle)
    {
        // Delivery stops at the first transform with at least one T, so a child without handlers
        // passes the event to its nearest handling ancestor. Every handler there runs, and an
        // exception is reported rather than stopping the rest.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length > 0)
            {
                foreach (T handler in handlers)
                {
                    try
                    {
                        handle(handler);
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e);
                    }
                }
                return;
            }
        }
    }

    /// <summary>A finger goes down away from the buttons, moves by the pixels in 20-pixel frames and lifts.</summary>
    static void swipe(float pixels)
    {
        // One frame per 20 pixels, rounded up: 45 px gives 3 frames of 15 px, and 0 px still gives
        // 1 frame.
        int frames = Math.Max(1, (int)Math.Ceiling(Math.Abs(pixels) / 20));
        // Scripts asking IsPointerOverGameObject then treat the touch as one on the world, not on
        // UI.
        EventSystem.current.pointerOverUI = false;
        Input.touchCount = 1;
        Input.anyKey = true;
        Input.anyKeyDown = true;
        Input.mousePosition = new Vector3(500, 300);
        Engine.Step(step);
        // anyKeyDown is seen only on the first step, the frame the finger lands.
        Input.anyKeyDown = false;
        for (int i = 1; i <= frames; i++)
        {
            Input.mousePosition = new Vector3(500 + pixels * i / frames, 300);
            Engine.Step(step);
        }
        // The last step is the lift, with no touch and no key held.
        Input.touchCount = 0;
        Input.anyKey = false;
        Engine.Step(step);
    }

    public static string path(GameObject go)
    {
        // Names joined by "/" from the root down, the same form the commands take as paths.
        return go.transform.parent == null ? go.name : path(go.transform.parent.gameObject) + "/" + go.name;
    }

    static string label(GameObject go)
    {
        // Copies are listed under their prefab's name.
        return go.name.Replace("(Clone)", string.Empty);
    }

    /// <summary>The level generator and groups such as an enemy pack only hold what stands in the world.</summary>
    static void addToWorld(GameObject go, List<GameObject> world)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeSelf)
        {
            return;
        }
        // An object with more than one component is one world entry and its children are not
        // searched; the level generator is always searched through instead.
        if (go.GetComponent<FondGenScript>() == null && go.GetComponents<Component>().Length > 1)
        {
            world.Add(go);
            return;
        }
        foreach (Transform child in go.transform)
        {
            addToWorld(child.gameObject, world);
        }
    }

    /// <summary>The scene and time, the texts on screen, open panels, sounds playing and the world from left to right.</summary>
    public static string show()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("scene " + Engine.ActiveScene + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
        List<string> open = new List<string>();
        List<string> sounds = new List<string>();
        foreach (GameObject go in Engine.SceneObjects(true))
        {
            if (!onScreen(go))
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            // Line breaks become " / " so each text stays on one report line.
            if (text != null && text.text.Length > 0)
            {
                screen.AppendLine(path(go) + ": " + text.text.Replace("\n", " / "));
            }
            if (go.GetComponent<Canvas>() != null)
            {
                open.Add(path(go));
            }
            foreach (AudioSource source in go.GetComponents<AudioSource>())
            {
                sounds.AddRange(source.Playing.Select(clip => clip.name));
            }
        }
        screen.AppendLine("open: " + string.Join(", ", open));
        screen.AppendLine("sounds: " + string.Join(", ", sounds));
        List<GameObject> world = new List<GameObject>();
        foreach (GameObject root in Engine.Roots)
        {
            // Roots named in Scenes.screens are UI, not world, and are left out.
            if (!Scenes.screens.Contains(root.name))
            {
                addToWorld(root, world);
            }
        }
        // Sorted left to right by x; e.g. an object at x 3.25 prints as "3.2" or "3.3" with one
        // decimal.
        screen.Append("world: " + string.Join(", ", world.OrderBy(go => go.transform.position.x)
            .Select(go => label(go) + " " + go.transform.position.x.ToString("F1", CultureInfo.InvariantCulture))));
        return screen.ToString();
    }
}

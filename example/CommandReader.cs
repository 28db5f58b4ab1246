// The start's command reader: it does Unity's part. It fills the scene list, loads "Splace" and
// turns typed lines into button taps, waits, vehicle moves and prints of the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns console lines into game input on the stub engine. The constructor resets the engine,
/// registers the scene builders, listens for Application.quitting and asks for "Splace". Of its two
/// frames, the first builds that scene at its end and the second runs the new scripts' Start.
/// Execute dispatches on a line's first word, and taps and moves end in Step so their effects show
/// before the next line is read. Show prints one line per recognised component of the active
/// objects, in creation order, then the listener volume, time scale and player.
/// </summary>
public class CommandReader
{
    readonly TextWriter output;
    public bool Quit { get; private set; }

    public CommandReader(TextWriter output)
    {
        this.output = output;
        Engine.Output = output;
        Engine.Reset();
        Scenes.Register();
        Application.quitting += OnQuit;
        SceneManager.LoadScene("Splace");
        Engine.Frames(2);
    }

    void OnQuit()
    {
        Quit = true;
        // Application.quitting is static and Engine.Reset does not clear it, so the handler
        // removes itself once the flag is set.
        Application.quitting -= OnQuit;
    }

    /// <summary>Runs one line; false when it was not understood.</summary>
    public bool Execute(string line)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so "  wait   1
        // " gives ["wait", "1"]. A blank line counts as understood.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "quit": Application.Quit(); return true;
            case "wait":
                if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    // Seconds become whole frames of Time.frame (0.02) whatever the time scale:
                    // "wait 1" runs 50 frames and "wait 0.5" runs 25.
                    Engine.Frames((int)Math.Round(seconds / Time.frame));
                    return true;
                }
                break;
            case "move": if (words.Length == 3) return Move(words[1], words[2]); break;
            case "show": Show(); return true;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) output.WriteLine(kv.Key + " = " + kv.Value);
                return true;
            case "gizmos": Engine.Broadcast("OnDrawGizmos"); return true;
            default:
                int dot = words[0].IndexOf('.');
                // "Level.Play 3" taps Level.Play with 3. A dot at the start or more than one
                // argument falls through to the unknown-command message, and any later dots stay
                // in the method name.
                if (dot > 0 && words.Length <= 2) return Tap(words[0].Substring(0, dot), words[0].Substring(dot + 1), words.Length == 2 ? words[1] : null);
                break;
        }
        output.WriteLine("Unknown command: " + line.Trim());
        return false;
    }

    bool Tap(string className, string method, string argument)
    {
        // The class name must equal the runtime type's name exactly, so base classes don't match.
        // The first active match in creation order wins, and whether it is enabled is not checked.
        Component target = Engine.Components.FirstOrDefault(c => c.GetType().Name == className && c.gameObject.activeInHierarchy);
        if (target == null)
        {
            output.WriteLine("No active " + className);
            return false;
        }
        object arg = null;
        if (argument != null)
        {
            // Only integers are taken; Engine.Invoke converts the value to the method's parameter
            // type.
            if (!int.TryParse(argument, out int value))
            {
                output.WriteLine("Not a number: " + argument);
                return false;
            }
            arg = value;
        }
        if (!Engine.Invoke(target, method, arg))
        {
            output.WriteLine("No method " + className + "." + method);
            return false;
        }
        Step();
        return true;
    }

    /// <summary>The driving stand-in: puts an object at the target's position; the physics does the rest.</summary>
    bool Move(string name, string targetName)
    {
        GameObject go = Lookup(name), target = Lookup(targetName);
        // The Unity-style bool test is false for null and for destroyed objects.
        if (!go || !target)
        {
            output.WriteLine("No active object " + (!go ? name : targetName));
            return false;
        }
        go.transform.position = target.transform.position;
        Step();
        return true;
    }

    static GameObject Lookup(string name)
    {
        // A name is tried before a tag, so "Player" finds an object called Player ahead of the
        // first object tagged Player.
        return GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);
    }

    /// <summary>One frame; a scene that loaded at its end gets a frame of its own.</summary>
    void Step()
    {
        // A load asked for during the frame is built at its end, and the new scene's Start calls
        // run only in the next frame, hence the extra one.
        int loads = Engine.SceneLoads;
        Engine.Frame();
        if (Engine.SceneLoads != loads) Engine.Frame();
    }

    void Show()
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Each component gives at most one line; a sound or animation that is not playing prints
        // nothing.
        foreach (Component c in Engine.Components.Where(c => c.gameObject.activeInHierarchy))
        {
            GameObject go = c.gameObject;
            if (c is Canvas canvas) output.WriteLine("canvas " + go.name + (canvas.enabled ? " on" : " off"));
            else if (c is Text text) output.WriteLine("text " + go.name + ": " + text.text);
            else if (c is Image image) output.WriteLine("image " + go.name + " fill " + Number(image.fillAmount));
            else if (c is RawImage raw) output.WriteLine("raw image " + go.name + ": " + (raw.texture ? raw.texture.name : "none") + (raw.enabled ? "" : " (hidden)"));
            else if (c is Button button) output.WriteLine("button " + go.name + (button.interactable ? " interactable" : " locked"));
            else if (c is AudioSource sound && sound.isPlaying) output.WriteLine("sound " + go.name + " playing");
            else if (c is Animation anim && anim.isPlaying) output.WriteLine("animation " + go.name + ": " + anim.playingClip + " speed " + anim[anim.playingClip].speed.ToString(CultureInfo.InvariantCulture));
            else if (c is Arrow) output.WriteLine("arrow heading " + c.transform.eulerAngles.y.ToString("0.#", CultureInfo.InvariantCulture));
            else if (c is BTScale) output.WriteLine("size " + go.name + " " + ((RectTransform)c.transform).sizeDelta);
            else if (c is Camera camera) output.WriteLine("camera " + go.name + (camera.enabled ? " on" : " off"));
            else if (c is RCC_Camera rcc) output.WriteLine("rcc camera " + go.name + ": " + rcc.cameraMode);
            else if (c is RCC_CarControllerV3) Vehicle(go);
        }
        output.WriteLine("listener volume " + Number(AudioListener.volume));
        output.WriteLine("time scale " + Number(Time.timeScale));
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player) output.WriteLine("player " + player.name + " at " + player.transform.position);
    }

    /// <summary>A vehicle's body (kinematic, constraints) and its first wheel (steer, motor, brake).</summary>
    void Vehicle(GameObject go)
    {
        Rigidbody body = go.GetComponent<Rigidbody>();
        WheelCollider wheel = go.GetComponentInChildren<WheelCollider>();
        output.WriteLine("vehicle " + go.name + ": " + (body.isKinematic ? "kinematic" : "dynamic") + ", constraints " + body.constraints
            + ", wheel steer " + Number(wheel.steerAngle) + " motor " + Number(wheel.motorTorque) + " brake " + Number(wheel.brakeTorque));
    }

    /// <summary>
    /// Gives up to two decimals with a dot in any culture: 0.5 prints "0.5", 1 prints "1" and 0.256
    /// prints "0.26".
    /// </summary>
    static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }
}

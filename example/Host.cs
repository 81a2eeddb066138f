// The engine's part at run time: turns typed lines into the player's keys, mouse, touches and
// button clicks, runs the frames, and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class Host
{
    public bool Quit { get; private set; }

    /// <summary>Registers the scenes and loads MainMenu.</summary>
    public Host()
    {
        Scenes.Register();
        Application.quitting += () => Quit = true;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    /// <summary>
    /// Plays one line: "click Name" presses a button of the active menu for a frame; otherwise the
    /// line's keys (KeyCode names, MouseX=n, MouseY=n) are held and the objects it names touched
    /// for its number of frames (1 if none). Returns the screen, or null for a blank line.
    /// </summary>
    public string Play(string line)
    {
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        if (words[0] == "click")
        {
            string name = words.ElementAtOrDefault(1) ?? "";
            var buttons = Scenes.Menus.Where(menu => menu.Key.activeInHierarchy).Select(menu => menu.Value).FirstOrDefault(menu => menu.ContainsKey(name));
            if (buttons == null) return "skipped: no active menu has a button '" + name + "'";
            buttons[name]();
            Engine.Frame();
            return Screen();
        }

        int frames = 1;
        var keys = new List<KeyCode>();
        var mouse = new Vector2(0, 0);
        var touched = new List<GameObject>();
        var player = GameObject.Find("Player");
        foreach (var word in words)
        {
            if (int.TryParse(word, out int count)) frames = count;
            else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
            else if (word.StartsWith("MouseX=")) mouse.x = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else if (word.StartsWith("MouseY=")) mouse.y = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else if (Nearest(word, player) is GameObject body) touched.Add(body);
            else return "skipped: nothing here answers to '" + word + "'";
        }
        for (int frame = 0; frame < frames && !Quit; frame++)
        {
            bool first = frame == 0;
            Input.SetFrame(keys, mouse, first);
            Engine.Frame(() => Touch(player, touched, first));
        }
        return Screen();
    }

    /// <summary>The scene's name, the active canvases and the text of each active label.</summary>
    public string Screen() => string.Join(" | ", new[] { SceneManager.GetActiveScene().name }
        .Concat(Object.FindObjectsOfType<Canvas>().Select(c => "[" + c.gameObject.name + "]"))
        .Concat(Object.FindObjectsOfType<TextMeshProUGUI>().Select(label => label.text).Where(text => text != "")));

    /// <summary>The active body nearest the player whose name, or its prefab's, is the word or begins with it and a space.</summary>
    static GameObject Nearest(string word, GameObject player) => player == null ? null : Object.FindObjectsOfType<Collider>()
        .Select(c => c.gameObject)
        .Where(o => o != player && (o.name.Replace("(Clone)", "") + " ").StartsWith(word + " "))
        .OrderBy(o => Vector3.Distance(o.transform.position, player.transform.position))
        .FirstOrDefault();

    /// <summary>
    /// A trigger and the player are told of each other on the first frame; a solid body and the
    /// player on the first frame and every frame after, the contact's normal the body's up.
    /// </summary>
    static void Touch(GameObject player, List<GameObject> touched, bool first)
    {
        foreach (var body in touched.Where(b => b.activeInHierarchy && player.activeInHierarchy))
        {
            bool trigger = body.GetComponent<Collider>().isTrigger;
            if (first) Tell(body, player, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
            if (!trigger) Tell(body, player, "OnCollisionStay");
        }
    }

    static void Tell(GameObject body, GameObject player, string message)
    {
        bool trigger = message == "OnTriggerEnter";
        body.SendMessage(message, trigger ? player.GetComponent<Collider>() : new Collision(player, body.transform.up));
        player.SendMessage(message, trigger ? body.GetComponent<Collider>() : new Collision(body, body.transform.up));
    }
}

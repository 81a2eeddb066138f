// The engine's part of the scenes: makes the objects of the MainMenu and Runner scenes in code, as
// Unity's scene files would, and sets their serialized fields as its scene loader does.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>The layer of the floor and the side wall, the one whatIsGround holds.</summary>
    public const int Ground = 3;

    /// <summary>The buttons of each menu canvas, by name.</summary>
    public static readonly Dictionary<GameObject, Dictionary<string, Action>> Menus = new Dictionary<GameObject, Dictionary<string, Action>>();

    /// <summary>
    /// Host's constructor calls this before it loads MainMenu, so both names are known before any
    /// load is asked for.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Runner", Runner);
    }

    static void MainMenu()
    {
        Menus.Clear();
        var menu = new GameObject("Menu");
        menu.AddComponent<Canvas>();
        var manager = menu.AddComponent<MenuManager>();
        // The actions are bound to this MenuManager instance, so a click runs StartGame or Quit on
        // the canvas's own script.
        Menus[menu] = new Dictionary<string, Action> { ["Start"] = manager.StartGame, ["Quit"] = manager.Quit };
    }

    /// <summary>
    /// While a scene is being made, Engine.Awaken returns early, so every script here first gets
    /// Awake only after the whole builder has set its fields. Start and the updates then go in the
    /// order the objects were made, and each object's scripts in the order they were added.
    /// </summary>
    static void Runner()
    {
        Menus.Clear();
        // Body gives the player a solid collider, which Host uses as the other side of each
        // trigger message.
        var player = Body("Player", new Vector3(0, 1, 0));
        player.tag = "Player";
        var playerBody = player.AddComponent<Rigidbody>();
        var orientation = new GameObject("Orientation");
        var camera = new GameObject("Camera");
        // Serialize reaches private fields too, so FollowPlayer's Player field is set as the scene
        // loader would set it.
        Serialize(camera.AddComponent<FollowPlayer>(), "Player", player);

        var wall = new GameObject("Wall");
        wall.tag = "Wall";
        wall.transform.position = new Vector3(0, 1, -20);
        wall.AddComponent<Rigidbody>();
        // Trigger returns the object, not the script, hence the GetComponent. Wall's two
        // references are assigned directly rather than through Serialize.
        var wallScript = Trigger<Wall>(wall).GetComponent<Wall>();
        wallScript.Player = player;
        wallScript.playerRb = playerBody;

        var spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(0, 0, 20);
        var roomSpawn = spawner.AddComponent<RoomSpawn>();
        // Prefabs stay out of the scene, so these 22 rooms and the power-up are invisible to Find
        // and FindObjectsOfType until they are copied in. Host's word "Room" still matches a copy
        // such as "Room Hard 4(Clone)", because "(Clone)" is dropped and "Room Hard 4 " begins
        // with "Room ".
        for (int i = 0; i < 11; i++)
        {
            roomSpawn.StartSet[i] = Trigger<MoveRoom>(GameObject.Prefab("Room Start " + i));
            roomSpawn.HardSet[i] = Trigger<MoveRoom>(GameObject.Prefab("Room Hard " + i));
        }
        roomSpawn.PowerUp = Trigger<GivePower>(GameObject.Prefab("PowerUp"));

        var save = new GameObject("Save");
        save.tag = "save";
        save.AddComponent<Save>();

        var main = new GameObject("MainCanvas").AddComponent<Canvas>();
        // The parent matters only for activity. Host.Screen shows a label's text only while the
        // label and MainCanvas are both active and the text is not empty.
        TextMeshProUGUI Label(string name, bool hidden = false, string text = "")
        {
            var label = new GameObject(name).AddComponent<TextMeshProUGUI>();
            label.transform.SetParent(main.transform);
            label.text = text;
            if (hidden) label.gameObject.AddComponent<HideOnStart>();
            return label;
        }
        // Each key names a TextHandler field, and Serialize fills it below, so each value must fit
        // that field's type.
        var handler = new Dictionary<string, object>
        {
            ["TimePlayed"] = Label("Time"), ["Speed"] = Label("Speed"),
            ["Distance"] = Label("Distance"), ["Room"] = Label("Rooms"),
            ["DeathText"] = Label("Death", true, "You died! R restarts"), ["Score"] = Label("Score", true),
            ["Highscore"] = Label("HighScore", true), ["MainCanvas"] = main,
        };
        // One label serves both PowerText's ThisText and Power's UpgradeText, so both scripts hold
        // the same object.
        var powerLabel = Label("Power", true);
        Serialize(powerLabel.gameObject.AddComponent<PowerText>(), "ThisText", powerLabel);

        // The pause canvas is both a TextHandler field and a menu. Its Unpause and Quit buttons
        // can be clicked only while it is active, and its Quit is the pause manager's, not
        // MainMenu's.
        var pause = new GameObject("PauseMenu");
        handler["PauseMenu"] = pause.AddComponent<Canvas>();
        var pauseManager = pause.AddComponent<PauseManager>();
        pause.AddComponent<HideOnStart>();
        Menus[pause] = new Dictionary<string, Action> { ["Unpause"] = pauseManager.Unpause, ["Quit"] = pauseManager.Quit };

        var movement = player.AddComponent<PlayerMovement>();
        movement.playerCam = camera.transform;
        movement.orientation = orientation.transform;
        // Ground is 3, so the mask is 1 << 3 = 8 and only layer 3 counts.
        movement.whatIsGround = 1 << Ground;
        var textHandler = player.AddComponent<TextHandler>();
        foreach (var field in handler) Serialize(textHandler, field.Key, field.Value);
        Serialize(player.AddComponent<Power>(), "UpgradeText", powerLabel);

        Body("Floor", new Vector3(0, 0, 0)).layer = Ground;
        var sideWall = Body("SideWall", new Vector3(5, 1, 0));
        sideWall.layer = Ground;
        // Turning 90° about Z makes the wall's up (-1, 0, 0), which Host sends as the contact
        // normal. The floor's up stays (0, 1, 0).
        sideWall.transform.rotation = Quaternion.Euler(0, 0, 90);
        Trigger<MoveRoom>(new GameObject("Room")).transform.position = new Vector3(0, 0, 20);
        Trigger<DropWall>(new GameObject("DropWall")).transform.position = new Vector3(0, 1, 10);
        Body("Lava", new Vector3(0, -5, 60)).AddComponent<Lava>();
        Body("UpBlock", new Vector3(-8, 0, 30)).AddComponent<MoveUp>();
        Body("DownBlock", new Vector3(8, 0, 30)).AddComponent<MoveDown>();
        Body("LeftBlock", new Vector3(-8, 2, 50)).AddComponent<MoveLeft>();
        Body("RightBlock", new Vector3(8, 2, 50)).AddComponent<MoveRight>();
        Body("Spinner", new Vector3(0, 4, 40)).AddComponent<Spin>();
    }

    /// <summary>
    /// isTrigger stays false, so when Host touches this body it gives OnCollisionEnter and
    /// OnCollisionStay, not OnTriggerEnter.
    /// </summary>
    static GameObject Body(string name, Vector3 position)
    {
        var body = new GameObject(name);
        body.transform.position = position;
        body.AddComponent<Collider>();
        return body;
    }

    /// <summary>
    /// AddComponent needs T to have a parameterless constructor. The object comes back so the
    /// caller can position it or keep it.
    /// </summary>
    static GameObject Trigger<T>(GameObject body) where T : MonoBehaviour, new()
    {
        body.AddComponent<Collider>().isTrigger = true;
        body.AddComponent<T>();
        return body;
    }

    /// <summary>
    /// GetField finds public and non-public instance fields, but not private fields declared on a
    /// base class. A missed name gives null, and SetValue then throws NullReferenceException; a
    /// value of the wrong type throws ArgumentException.
    /// </summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}

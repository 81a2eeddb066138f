// Each test plays the game as the program does: the scenes of example/, its own PlayerPrefs file,
// a fixed seed, and a run already started from the main menu.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected Host host;

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        UnityEngine.Random.InitState(1);
        host = new Host();
        host.Play("click Start");
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected string Run(string line) => host.Play(line);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static PlayerMovement Movement => Get<PlayerMovement>("Player");

    protected static Rigidbody Body => Get<Rigidbody>("Player");

    protected static Transform At(string name) => GameObject.Find(name).transform;

    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    protected static T Field<T>(object script, string name) => (T)script.GetType().GetField(name, Any).GetValue(script);

    protected static void SetField(object script, string name, object value) => script.GetType().GetField(name, Any).SetValue(script, value);
}

// Test helper: a run of the start in a fresh working directory, driven through its command reader.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    public readonly StringWriter Out = new StringWriter();
    public CommandReader Reader { get; private set; }

    public Play()
    {
        string dir = Path.Combine(Path.GetTempPath(), "zoo-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
        Connection.Off();
        Reader = new CommandReader(Out);
    }

    /// <summary>Quits (saving the prefs) and starts again in the same directory.</summary>
    public void Restart()
    {
        Run("quit");
        Reader = new CommandReader(Out);
    }

    public void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Reader.Execute(line), line);
    }

    /// <summary>The output written since the last call.</summary>
    public string Take()
    {
        string text = Out.ToString();
        Out.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>From the menu into a level, as a player does it.</summary>
    /// <summary>What `show` prints now.</summary>
    public string Show()
    {
        Take();
        Run("show");
        return Take();
    }

    public static Play Level(int level, string mode = "Deluxe_Mode")
    {
        var play = new Play();
        PlayerPrefs.SetInt("unlockLevel", 24);
        play.Run("Splace.play_click", "ChooseMode." + mode, "Chooselevel.LevelClick " + level, "wait 2.1");
        Assert.Equal("Transport mapNew", Scene);
        return play;
    }

    public static GameObject Main { get { return GameObject.FindGameObjectWithTag("MainCamera"); } }
    public static Level Lvl { get { return Main.GetComponent<Level>(); } }
    public static Play_Area Area { get { return Main.GetComponent<Play_Area>(); } }
    public static GameObject Truck { get { return Main.GetComponent<BRAVELINSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyTruck")]; } }
    public static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

    /// <summary>Parks the truck and waits for the bar and the first bike (3.4 s and 3 s).</summary>
    public void Park() { Run("move Player parkingplace(Clone)", "wait 7"); }

    public void LoadBikes()
    {
        while (Player != Truck) Run("move Player BikeParkT");
    }

    public void Deliver()
    {
        Park();
        LoadBikes();
        Run("wait 1", "move Player Zooparking(Clone)");
        for (int i = 0; i < 500 && !Area.GameWinC.enabled; i++) Run("wait 0.02");
    }

    public static T Get<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go, name);
        return go.GetComponent<T>();
    }

    public static string Texture(string rawImage) { return Get<RawImage>(rawImage).texture.name; }
    public static bool On(string canvas) { return Get<Canvas>(canvas).enabled; }
    public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}

/// <summary>A loopback HTTP listener that answers every request with 200; the default proxy points at it, so "http://google.com" answers.</summary>
public sealed class Connection : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Thread thread;

    public Connection()
    {
        listener.Start();
        System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    void Serve()
    {
        try
        {
            while (true)
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(answer, 0, answer.Length);
                }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    public void Dispose()
    {
        Off();
        listener.Stop();
    }

    /// <summary>Points the default proxy at a loopback port that nothing listens on: no connection.</summary>
    public static void Off()
    {
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }
}

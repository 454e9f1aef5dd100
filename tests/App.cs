// Drives the start's own scene and commands against the server stand-in, run in-process.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class App : IDisposable
{
    public readonly Backend Server = new Backend();
    readonly HttpListener listener;
    public readonly string Address;

    public App()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        listener = Backend.Listen(port, Server);
        Address = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "maps.googleapis.com=" + Address);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + port + ".json"));
        Restart();
    }

    /// A new start of the app: the scene and DataClass as a fresh process has them.
    public void Restart()
    {
        foreach (var field in typeof(DataClass).GetFields(BindingFlags.Static | BindingFlags.Public))
            field.SetValue(null, field.FieldType == typeof(int) ? (object)0 : null);
        DataClass.address = Address;
        Scene.Build();
        Player.Run(0.5f);
    }

    public string Do(params string[] lines) { return string.Concat(lines.Select(Program.Execute)); }

    public string Show(string path) { return Program.Execute("show " + path); }

    public void Dispose()
    {
        listener.Close();
        File.Delete(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
    }
}

public static class Steps
{
    public const string Driver = "Canvas/Add_V/Content/DriverAddPage/", Ceo = "Canvas/Add_V/Content/CeoAddPage/";

    /// Signs up a driver of region 3, sub-region 1 (the CEO's default region below).
    public static string SignUpDriver(this App app, string id, string pw = "pw")
    {
        return app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 1",
            "type " + Driver + "driverText[0] " + id, "press UIManager SearchID_Button",
            "type " + Driver + "driverText[1] " + pw, "type " + Driver + "driverText[2] " + pw,
            "type " + Driver + "driverText[3] mixer", "type " + Driver + "driverText[4] Kim",
            "type " + Driver + "driverText[5] 010-1111", "type " + Driver + "driverText[6] 12가3456",
            "type " + Driver + "driverText[7] 2015", "choose " + Driver + "carStanding_1 3",
            "choose " + Driver + "carStanding_2 1", "press UIManager AddSelect_InputEndBtn 1");
    }

    public static string SignUpCeo(this App app, string id, string pw = "pw")
    {
        return app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 2",
            "type " + Ceo + "ceoText[0] " + id, "press UIManager SearchID_Button",
            "type " + Ceo + "ceoText[1] " + pw, "type " + Ceo + "ceoText[2] " + pw,
            "type " + Ceo + "ceoText[3] Lee", "type " + Ceo + "ceoText[4] 010-2222",
            "type " + Ceo + "ceoText[5] Daejeon", "type " + Ceo + "ceoText[6] LeeCo",
            "type " + Ceo + "ceoText[7] 042-333", "choose " + Ceo + "ceoWorkzonDropdown[0] 3",
            "choose " + Ceo + "ceoWorkzonDropdown[1] 1", "press UIManager AddSelect_InputEndBtn 2");
    }

    public static string LogIn(this App app, string id, string pw = "pw")
    {
        return app.Do("type Canvas/Login_/ID " + id, "type Canvas/Login_/PW " + pw, "press UIManager Login_BtnGroup 1");
    }
}

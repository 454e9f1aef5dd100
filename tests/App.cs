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

/// <summary>
/// Each test builds its own App: a Backend served over HTTP on a free loopback port, with the app's
/// map host and PlayerPrefs file redirected to it through environment variables, and then a freshly
/// built scene. The assembly attribute turns off parallel tests because DataClass statics,
/// environment variables and Player state are shared by the whole process. Dispose closes the
/// listener and deletes the prefs file.
/// </summary>
public sealed class App : IDisposable
{
    /// <summary>
    /// Holds all accounts, works and records; tests seed it directly through Post and read it back
    /// the same way to check what the app sent.
    /// </summary>
    public readonly Backend Server = new Backend();
    readonly HttpListener listener;
    public readonly string Address;

    public App()
    {
        // Binding port 0 lets the OS pick a free port; the probe is stopped at once so
        // Backend.Listen can bind the same number.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        listener = Backend.Listen(port, Server);
        Address = "http://127.0.0.1:" + port;
        // Points requests for maps.googleapis.com at this server, so the map textures the GPS
        // panels show come from the local listener.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "maps.googleapis.com=" + Address);
        // The prefs file is named by port, so each App has its own file; Restart keeps it, which
        // lets a remembered login survive a restart, and Dispose deletes it.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + port + ".json"));
        Restart();
    }

    /// A new start of the app: the scene and DataClass as a fresh process has them.
    public void Restart()
    {
        // Every public static field of DataClass is reset: int fields get 0 and all others get
        // null, so no login or selection carries over into the next start.
        foreach (var field in typeof(DataClass).GetFields(BindingFlags.Static | BindingFlags.Public))
            field.SetValue(null, field.FieldType == typeof(int) ? (object)0 : null);
        // Set after the reset, which would otherwise leave it null; DoFailing changes it for a
        // while and puts it back.
        DataClass.address = Address;
        Scene.Build();
        Player.Run(0.5f);
    }

    /// <summary>
    /// Each line goes to Program.Execute in order and the outputs are joined with no separator; an
    /// empty line, as SignUpDriver passes when send is false, is executed like the rest.
    /// </summary>
    public string Do(params string[] lines) { return string.Concat(lines.Select(Program.Execute)); }

    /// Runs the lines while every request of the app fails (the server answers 404 under that address).
    public string DoFailing(params string[] lines)
    {
        // The finally block restores the real address even when a line throws, so later steps in
        // the same test reach the server again.
        DataClass.address = Address + "/down";
        try { return Do(lines); }
        finally { DataClass.address = Address; }
    }

    /// What the screen shows under path, a line an object, without the indentation.
    public string Show(string path) { return string.Join("\n", Program.Execute("show " + path).Split('\n').Select(l => l.Trim())); }

    /// Posts a form to the server stand-in as the app would, for what a test needs to be there already.
    public string Post(string path, params string[] pairs)
    {
        var form = new System.Collections.Generic.Dictionary<string, string>();
        // Arguments are read as key, value pairs, so their count must be even; a repeated key
        // keeps its last value.
        for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
        // Calls the Backend directly, without HTTP, so seeding does not depend on the app's scene.
        return Server.Answer(path, form);
    }

    /// <summary>
    /// Returns today shifted by fromToday days as zero-padded year-month-day text, the form in
    /// which works' start dates are posted and shown; Day(-3) is three days back.
    /// </summary>
    public static string Day(int fromToday) { return DateTime.Today.AddDays(fromToday).ToString("yyyy-MM-dd"); }

    /// A work of the CEO "boss" in region 3-1 (2 cars, 5 loads, 150000 a load unless told).
    public void Work(string id, string start, string car = "2", string carry2 = "17:00", string user = "boss")
    {
        // The region "3-1" matches the regions that SignUpCeo, SignUpDriver and Driver choose, so
        // the app's lists include these works. The name is the company and the id joined by "_";
        // profile and history rows show the part before the underscore as the company.
        Post("/Work_list.php", "waypoint", "work_add", "work_id", id, "user_id", user, "work_name", "LeeCo_" + id, "work_addr", "Daejeon_Road",
            "work_start", start, "work_end", start, "work_sec0", "3-1", "work_sec1", "4.대전,세종", "work_sec2", "논산계룡", "carry_time", "8:30",
            "carry2_time", carry2, "work_peono", "042-333", "work_car", car, "work_cash", "2", "work_cnt", "5", "work_amount", "",
            "work_money", "150000", "work_memo", "memo " + id, "work_date", start);
    }

    /// <summary>
    /// The name, phone and car number are the id with a letter prefix, so tests can expect values
    /// such as "Nkim" or "Ckim". The optional position is latitude and longitude joined by "_", for
    /// example "36.35_127.38".
    /// </summary>
    public void Driver(string id, string position = null)
    {
        Post("/User_info.php", "waypoint", "driver_input", "user_id", id, "user_pw", "pw", "user_name", "N" + id, "user_phone", "P" + id,
            "user_carno", "C" + id, "user_caryear", "2015", "user_part", "mixer", "user_sec", "3-1", "user_sec1", "4", "user_sec2", "1", "user_joindate", "");
        if (position != null) Post("/User_info.php", "waypoint", "lat_lon", "user_id", id, "user_gps", position, "gps_date", "");
    }

    public void Sign(string work, string driver, string sign)
    {
        // In the tests, sign codes mean: 1 when a driver asks for a work, 2 once it is approved, 3
        // after the driver cancels and 0 after the CEO cancels.
        Post("/Driver_record.php", "waypoint", "request_work", "work_id", work, "user_id", driver, "work_sign", sign, "sign_date", "", "carry_cnt", "5", "carry_end", "");
    }

    public void Dispose()
    {
        listener.Close();
        File.Delete(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
    }
}

public static class Steps
{
    /// <summary>
    /// Both paths end in "/" so that field names can be appended; StartTests trims the slash to
    /// show the page itself.
    /// </summary>
    public const string Driver = "Canvas/Add_V/Content/DriverAddPage/", Ceo = "Canvas/Add_V/Content/CeoAddPage/";

    /// Signs up a driver of region 3, sub-region 1 (the CEO's default region below).
    public static string SignUpDriver(this App app, string id, string pw = "pw", bool send = true)
    {
        // Login_BtnGroup 2 opens sign-up and AddSelect_BtnGroup 1 picks the driver form. Choices 3
        // and 1 store region "3-1". With send false the form is left filled and unsent, so a test
        // can submit it itself, for example under DoFailing.
        return app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 1",
            "type " + Driver + "driverText[0] " + id, "press UIManager SearchID_Button",
            "type " + Driver + "driverText[1] " + pw, "type " + Driver + "driverText[2] " + pw,
            "type " + Driver + "driverText[3] mixer", "type " + Driver + "driverText[4] Kim",
            "type " + Driver + "driverText[5] 010-1111", "type " + Driver + "driverText[6] 12가3456",
            "type " + Driver + "driverText[7] 2015", "choose " + Driver + "carStanding_1 3",
            "choose " + Driver + "carStanding_2 1", send ? "press UIManager AddSelect_InputEndBtn 1" : "");
    }

    public static string SignUpCeo(this App app, string id, string pw = "pw", bool send = true)
    {
        // Dropdown choices are zero-based, so choice 3 picks the fourth region entry; the login
        // reply then shows that entry's label as user_sec1.
        return app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 2",
            "type " + Ceo + "ceoText[0] " + id, "press UIManager SearchID_Button",
            "type " + Ceo + "ceoText[1] " + pw, "type " + Ceo + "ceoText[2] " + pw,
            "type " + Ceo + "ceoText[3] Lee", "type " + Ceo + "ceoText[4] 010-2222",
            "type " + Ceo + "ceoText[5] Daejeon", "type " + Ceo + "ceoText[6] LeeCo",
            "type " + Ceo + "ceoText[7] 042-333", "choose " + Ceo + "ceoWorkzonDropdown[0] 3",
            "choose " + Ceo + "ceoWorkzonDropdown[1] 1", send ? "press UIManager AddSelect_InputEndBtn 2" : "");
    }

    public static string LogIn(this App app, string id, string pw = "pw")
    {
        // Types the ID and password, then presses login button 1.
        return app.Do("type Canvas/Login_/ID " + id, "type Canvas/Login_/PW " + pw, "press UIManager Login_BtnGroup 1");
    }
}

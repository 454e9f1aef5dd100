// The serial gyro library against the device stand-in (stubs/gyro-device.sh).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MIRITIA.SerialLibrary;
using Xunit;

public class GyroTests : IDisposable
{
    /// <summary>
    /// GyroController reads and writes "Serial Config.txt" in the current directory, so each test
    /// runs in its own temporary folder. The current directory is process-wide, which parallel
    /// tests would break.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("gyro").FullName;
    readonly string previous = Directory.GetCurrentDirectory();

    public GyroTests() { Directory.SetCurrentDirectory(folder); }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(previous);
        Directory.Delete(folder, true);
    }

    static string Script()
    {
        // Walks up from the build output directory until it finds the folder holding Project.slnx.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Project.slnx"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "gyro-device.sh");
    }

    [Fact]
    public void ValuesFollowTheDeviceAfterCalibration()
    {
        var port = Path.Combine(folder, "port");
        File.WriteAllLines("Serial Config.txt", new[] { "PORT=" + port, "BAUD=115200" });
        var device = Process.Start(new ProcessStartInfo("bash", new[] { Script(), port }) { RedirectStandardInput = true });
        // Waits up to 100 × 50 ms, that is 5 s, for the script to create the port.
        for (int i = 0; i < 100 && !File.Exists(port); i++) Thread.Sleep(50);
        // These lines are queued before start. Later the steady "12.5,8" against the "10,5" lines
        // gives LastRoll 2.5 (12.5 − 10) and LastPitch 3 (8 − 5).
        foreach (var line in new[] { "5", "10,5", "10,5", "10,5" }) device.StandardInput.WriteLine(line);
        var gyro = new GyroController();
        gyro.Gyro_Start();
        var sending = true;
        var writer = Task.Run(() => { while (sending) { device.StandardInput.WriteLine("12.5,8"); device.StandardInput.Flush(); Thread.Sleep(20); } });
        // Polls for up to 5 s because readings arrive on the library's own schedule.
        for (int i = 0; i < 100 && gyro.LastPitch != 3f; i++) Thread.Sleep(50);
        Assert.Equal(3f, gyro.LastPitch);
        Assert.Equal(2.5f, gyro.LastRoll);
        gyro.Gyro_Quit();
        // After Gyro_Quit, no file descriptor of this process links to the port's target, so the
        // port was closed.
        var pty = File.ResolveLinkTarget(port, true).FullName;
        Assert.DoesNotContain(pty, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
        sending = false;
        writer.Wait();
        // Neither a silent port nor one whose device has exited may keep Gyro_Quit from returning
        // within 5 s.
        var silent = new GyroController();
        silent.Gyro_Start();
        Thread.Sleep(1000);
        Assert.True(Task.Run(silent.Gyro_Quit).Wait(5000));
        var unplugged = new GyroController();
        unplugged.Gyro_Start();
        Thread.Sleep(1000);
        device.StandardInput.Close();
        device.WaitForExit();
        Thread.Sleep(1000);
        Assert.True(Task.Run(unplugged.Gyro_Quit).Wait(5000));
    }

    [Fact]
    public void MissingConfigIsWrittenAndMissingOrEmptyPortIsLoggedAndStopsReading()
    {
        // Redirects standard error during start and quit, then restores it even on failure, and
        // returns what was logged.
        string StartAndQuit()
        {
            var log = new StringWriter();
            var error = Console.Error;
            Console.SetError(log);
            try
            {
                var gyro = new GyroController();
                gyro.Gyro_Start();
                gyro.Gyro_Quit();
            }
            finally { Console.SetError(error); }
            return log.ToString();
        }
        var missing = StartAndQuit();
        // A missing config is written with these defaults, and the missing default port is logged.
        Assert.Equal(new[] { "PORT=COM8", "BAUD=115200", "PitchMaxLeft=15", "PitchMaxRight=-9", "RollMaxUp=15", "RollMaxDown=-9" }, File.ReadAllLines("Serial Config.txt"));
        Assert.Contains("COM8", missing);
        Assert.Contains("Program QUIT", missing);
        File.WriteAllLines("Serial Config.txt", new[] { "PORT=", "BAUD=115200" });
        // An empty PORT value gets a log naming PortName.
        Assert.Contains("PortName", StartAndQuit());
    }
}

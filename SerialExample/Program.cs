// Example of MIRITIA.SerialLibrary: starts the gyro (it reads "Serial Config.txt" in the current
// folder), prints LastPitch and LastRoll a few times, then stops it.
using System;
using System.Threading;
using MIRITIA.SerialLibrary;

public static class Program
{
    public static void Main()
    {
        var gyro = new GyroController();
        gyro.Gyro_Start();
        for (int i = 0; i < 5; i++)
        {
            Thread.Sleep(500);
            Console.WriteLine("pitch " + gyro.LastPitch + "  roll " + gyro.LastRoll);
        }
        gyro.Gyro_Quit();
    }
}

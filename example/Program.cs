// Runs the game: points its server setting at the local stand-in, starts, and reads typed lines (see README).
using System;

public static class Program
{
    public static void Main()
    {
        if (Environment.GetEnvironmentVariable("DOMINO_SERVER") == null) AppSetting.server = "http://127.0.0.1:20020/";
        Host.Start();
        string last = "";
        for (string line = ""; line != null && line.Trim() != "quit" && !UnityEngine.Application.quitRequested; line = Console.ReadLine())
        {
            string said = Host.Do(line);
            if (said != "") Console.WriteLine(said);
            string screen = Host.Screen_();
            if (screen != last) Console.Write(last = screen);
            Console.Write("> ");
        }
    }
}

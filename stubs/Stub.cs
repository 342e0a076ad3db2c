// Stand-in for the program the launcher embeds, which can't be had:
// it says where it started, writes its settings file beside itself and exits.
using System;
using System.IO;
using System.Reflection;

static class Stub
{
    static void Main()
    {
        string path = Assembly.GetExecutingAssembly().Location;
        Console.WriteLine("Stand-in started from " + path);
        File.WriteAllText(Path.ChangeExtension(path, "NAS"), "");
    }
}

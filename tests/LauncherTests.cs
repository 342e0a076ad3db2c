using System.Diagnostics;
using System.Xml.Linq;
using Xunit;

public class LauncherTests
{
    // Starts the built launcher under Mono as its users do
    static Process Start(string home, string tmp)
    {
        var info = new ProcessStartInfo("mono", Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48/AlroRio.exe"));
        info.RedirectStandardOutput = true;
        info.Environment["HOME"] = home;
        info.Environment["TMPDIR"] = tmp;
        info.Environment["MONO_IOMAP"] = "all";
        return Process.Start(info);
    }

    static string Layers(string home)
    {
        return home + "/.mono/registry/CurrentUser/software/microsoft/windows nt/currentversion/appcompatflags/layers/values.xml";
    }

    [Fact]
    public void RunsTheEmbeddedProgramAsXpAndCleansUp()
    {
        string home = Directory.CreateTempSubdirectory().FullName;
        string tmp = Directory.CreateDirectory(home + "/tmp").FullName;
        Process p = Start(home, tmp);
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        Assert.StartsWith("Stand-in started from " + tmp, output);
        Assert.Empty(Directory.GetFileSystemEntries(tmp));

        var values = XElement.Load(Layers(home)).Elements().ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
        Assert.Equal("~ WINXPSP3", values[output.Substring("Stand-in started from ".Length)]);
        Assert.Equal("~ WINXPSP3", values.Single(v => v.Key.StartsWith("\\")).Value);
    }

    [Fact]
    public void ShortTempPathWaitsOnItsMessage()
    {
        string home = Directory.CreateTempSubdirectory().FullName;
        Process p = Start(home, "/");
        try
        {
            Assert.False(p.WaitForExit(5000));
            Assert.Empty(Directory.GetFiles("/", "*.exe"));
            Assert.False(File.Exists(Layers(home)));
        }
        finally
        {
            p.Kill();
        }
    }
}

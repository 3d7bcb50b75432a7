using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

// Gives the device stand-in (stubs/fakedevice) the data of a test: the shipped data file plus the test's lines.
// Loading also clears what earlier Set escapes and mode changes stored.
static class FakeDevice
{
    [DllImport("libfakedevice.so")]
    static extern void FakeDev_Load(string path);

    public static void Load(params string[] lines)
    {
        Load(line => true, lines);
    }

    // The shipped lines that keep takes, then the test's lines.
    public static void Load(Func<string, bool> keep, params string[] lines)
    {
        string dir = Path.GetDirectoryName(new Uri(typeof(FakeDevice).Assembly.CodeBase).LocalPath);
        string path = Path.Combine(Path.GetTempPath(), "fakedevice-test.txt");
        File.WriteAllLines(path, File.ReadAllLines(Path.Combine(dir, "fakedevice.txt")).Where(keep).Concat(lines));
        FakeDev_Load(path);
    }
}

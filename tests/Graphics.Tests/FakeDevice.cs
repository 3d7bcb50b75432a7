using System;
using System.IO;
using System.Runtime.InteropServices;

// Gives the device stand-in (stubs/fakedevice) the data of a test: the shipped data file plus the test's lines.
// Loading also clears what earlier Set escapes and mode changes stored.
static class FakeDevice
{
    [DllImport("libfakedevice.so")]
    static extern void FakeDev_Load(string path);

    public static void Load(params string[] lines)
    {
        string dir = Path.GetDirectoryName(new Uri(typeof(FakeDevice).Assembly.CodeBase).LocalPath);
        string path = Path.Combine(Path.GetTempPath(), "fakedevice-test.txt");
        File.WriteAllText(path, File.ReadAllText(Path.Combine(dir, "fakedevice.txt")) + "\n" + string.Join("\n", lines) + "\n");
        FakeDev_Load(path);
    }
}

using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;
using static Host;

// Driver registry settings, defaults and events, frame buffer size,
// theater mode and call tracing, from the host's start (new ATIDEMGX, GetIDEMI).
public class DriverSettingsJobsTests
{
    // A second physical adapter with its own attached display (DEM adapter 2); the shipped data gives it no
    // restore, user-selection or theater-mode replies.
    const string SecondAdapter = @"adapter bus=2 dev=0 fn=0 pnp=PCI\VEN_FFFF&DEV_0002&SUBSYS_00000000&REV_00\4&2&0&0010 desc=""Second Adapter""";
    const string SecondDisplay = @"display adapter=1 name=\\.\DISPLAY3 flags=attached mode=800x600x32@60 pos=1824,0";

    /// <summary>
    /// Each property gets its own AspectSetting with a single feature, so read[n] answers the nth
    /// property passed in.
    /// </summary>
    static AspectSetting[] Aspects(params AspectSetting.Property[] properties)
    {
        return properties.Select(p => new AspectSetting { FeatureList = new[] { new AspectSetting.Feature { PropertyList = new[] { p } } } }).ToArray();
    }

    static AspectSetting.Property WriteRead(string name, string value)
    {
        return new AspectSetting.Property { WriteRead = new AspectSetting.PropertyEntry { PropertyName = name, PropertyValue = value } };
    }

    [Fact]
    public void KeysAndTheAspectTreeGoToTheDriverRegistryAndBack()
    {
        // Device 1's string "Quality" under Main3D is what the ReadOnly entry in read[1] must come
        // back with.
        FakeDevice.Load("registry device=1 name=Main3D str=Quality");
        IDEM dem = new ATIDEMGX();
        var settings = Feature<IDEMDriverSettings_0601>(dem);
        int i = 0;
        // Starting at 0 and null shows that the gets below wrote the results.
        string s = null;
        Assert.Equal(0, settings.Set(0, "K", 5));
        Assert.Equal(0, settings.Get(0, "K", ref i));
        Assert.Equal(5, i);
        Assert.Equal(0, settings.Set(0, "S", "v"));
        Assert.Equal(0, settings.Get(0, "S", ref s));
        Assert.Equal("v", s);

        Assert.Equal(0, settings.Set(0, Aspects(WriteRead("Gamma", "2.2"))));
        // ReadOnly wins over WriteRead on a get: only the ReadOnly entry is filled.
        var both = WriteRead("Gamma", null);
        both.ReadOnly.PropertyName = "Main3D";
        AspectSetting[] read = Aspects(WriteRead("Gamma", null), both);
        Assert.Equal(0, settings.Get(0, read));
        Assert.Equal("2.2", read[0].FeatureList[0].PropertyList[0].WriteRead.PropertyValue);
        Assert.Equal("Quality", read[1].FeatureList[0].PropertyList[0].ReadOnly.PropertyValue);
        Assert.Null(read[1].FeatureList[0].PropertyList[0].WriteRead.PropertyValue);

        // 1010 addresses the adapter by bus/device/function.
        var bdf = new BDFDataStruct { BusNo = 1 };
        Assert.Equal(0, Feature<IDEMDriverSettings_1010>(dem).Set(0, bdf, "K", 9));
        Assert.Equal(0, Feature<IDEMDriverSettings_1010>(dem).Get(0, bdf, "K", ref i));
        Assert.Equal(9, i);
    }

    [Fact]
    public void OutOfRangePathsMissingKeysAndUnknownBusesFail()
    {
        // One value sits at each edge, 50 for reads and 65535 for writes, so a limit that is off
        // by one makes these calls fail.
        FakeDevice.Load("registry device=50 name=K u32=1", "registry device=65535 name=K u32=2");
        IDEM dem = new ATIDEMGX();
        var settings = Feature<IDEMDriverSettings_0601>(dem);
        var v1010 = Feature<IDEMDriverSettings_1010>(dem);
        // i must become 1 from the read at path 50 and then stay 1 through every failing call; s
        // must be overwritten with "".
        int i = -1;
        string s = "x";
        // Reads take path options 0..50, writes 0..65535.
        Assert.Equal(0, settings.Get(0, 50, "K", ref i));
        Assert.Equal(1, i);
        Assert.Equal(-8, settings.Get(0, 51, "K", ref i));
        Assert.Equal(0, settings.Set(0, 65535, "K", 3));
        Assert.Equal(-8, settings.Set(0, 65536, "K", 3));
        Assert.Equal(1, i);
        // A key the driver does not have: not found (7), the value stays; a string read gives "" and 7 too.
        Assert.Equal(7, settings.Get(0, "Missing", ref i));
        Assert.Equal(1, i);
        Assert.Equal(7, settings.Get(0, "Missing", ref s));
        Assert.Equal("", s);
        // 1010: no bus (-1) or a bus with no adapter fails a DWORD read.
        Assert.Equal(-1, v1010.Get(0, new BDFDataStruct { BusNo = -1 }, "K", ref i));
        Assert.NotEqual(0, v1010.Get(0, new BDFDataStruct { BusNo = 7 }, "K", ref i));
        Assert.Equal(1, i);
    }

    [Fact]
    public void RestoreFlushesSavedDataAndEventsGoToThePrimaryAdapter()
    {
        FakeDevice.Load(SecondAdapter, SecondDisplay);
        IDEM dem = new ATIDEMGX();
        var settings = Feature<IDEMDriverSettings_0601>(dem);
        int flushed = 0;
        // The flush key is absent before the restore, so the 0x2A read afterwards can only come
        // from the flush.
        Assert.Equal(7, settings.Get(0, 0, "DALFlushKey", ref flushed));
        // The restore is followed by a flush: the driver's saved record lands in the registry (path 0).
        Assert.Equal(0, settings.RestoreACEDefaults(0));
        Assert.Equal(0, settings.Get(0, 0, "DALFlushKey", ref flushed));
        Assert.Equal(0x2A, flushed);
        Assert.Equal(0, Feature<IDEMDriverSettings_1011>(dem).RestoreACEDefaults(0, new BDFDataStruct { BusNo = 1 }));

        // Registered through adapter 2 (the second adapter), the event is still the primary adapter's.
        IntPtr handle = new IntPtr(0x1234);
        // Before registering, the trigger fails with 2; after UnRegisterEvent it fails the same
        // way, so the registration is fully removed.
        Assert.Equal(2, settings.TriggerEvent(0, 5, handle));
        Assert.Equal(0, settings.RegisterEvent(2, 5, handle));
        Assert.Equal(0, settings.TriggerEvent(0, 5, handle));
        Assert.Equal(0, settings.UnRegisterEvent(0, 5, handle));
        Assert.Equal(2, settings.TriggerEvent(0, 5, handle));
    }

    [Fact]
    public void RestoreFailsWithoutBusOrDriverSupportAndThenDoesNotFlush()
    {
        FakeDevice.Load(SecondAdapter, SecondDisplay);
        IDEM dem = new ATIDEMGX();
        var settings = Feature<IDEMDriverSettings_0601>(dem);
        int flushed = 0;
        Assert.Equal(-1, Feature<IDEMDriverSettings_1011>(dem).RestoreACEDefaults(0, new BDFDataStruct { BusNo = -1 }));
        // Adapter 2 has no restore reply, so the call fails with 2 and nothing is flushed: the key
        // is still missing under adapter 2.
        Assert.Equal(2, settings.RestoreACEDefaults(2));
        Assert.Equal(7, settings.Get(2, 0, "DALFlushKey", ref flushed));
    }

    [Fact]
    public void FrameBufferSizeSelectionIsSetAndReadBack()
    {
        FakeDevice.Load();
        var uma = Feature<IDEMUMAFrameBufferSettings_0601>(new ATIDEMGX());
        int current = 0, count = 0;
        Assert.True(uma.IsUMAFrameBufferSupport(0));
        Assert.Equal(0, uma.GetUMAFrameBufferInfo(0, ref current, ref count, out int[] sizes));
        Assert.Equal((1, 4), (current, count));
        Assert.Equal(0, uma.SetUMAFrameBufferInfo(0, 2, 4));
        Assert.Equal(0, uma.GetUMAFrameBufferInfo(0, ref current, ref count, out sizes));
        Assert.Equal((2, 4), (current, count));
        // The size list is a fixed 32-slot array: the four choices, then zeros.
        Assert.Equal(new[] { 32, 64, 128, 256, 0 }, sizes.Take(5));
        Assert.Equal(32, sizes.Length);
    }

    [Fact]
    public void TheaterModeIsSetAndReadBack()
    {
        FakeDevice.Load();
        var theater = Feature<IDEMVideoTheaterModeSettings_0601>(new ATIDEMGX());
        int mode = 0, saved = 0;
        Assert.Equal(0, theater.GetVideoTheaterModeInfo(0, ref mode, ref saved));
        // (2, 1) is the shipped data's theater state, and the set must replace both values.
        Assert.Equal((2, 1), (mode, saved));
        Assert.Equal(0, theater.SetVideoTheaterModeInfo(0, 1, 5));
        Assert.Equal(0, theater.GetVideoTheaterModeInfo(0, ref mode, ref saved));
        Assert.Equal((1, 5), (mode, saved));
    }

    [Fact]
    public void D27_AnAdapterWithoutTheseEscapesAnswersUnsupportedAndLeavesTheValues()
    {
        FakeDevice.Load(SecondAdapter, SecondDisplay);
        IDEM dem = new ATIDEMGX();
        var uma = Feature<IDEMUMAFrameBufferSettings_0601>(dem);
        // Both start at 7, so the failing gets can be seen to leave them untouched.
        int a = 7, b = 7;
        Assert.False(uma.IsUMAFrameBufferSupport(2));
        Assert.Equal(2, uma.GetUMAFrameBufferInfo(2, ref a, ref b, out int[] sizes));
        Assert.Equal(2, Feature<IDEMVideoTheaterModeSettings_0601>(dem).GetVideoTheaterModeInfo(2, ref a, ref b));
        Assert.Equal((7, 7), (a, b));
    }

    // The host's config turns tracing on; DemTracing reads it once per application domain, so each
    // configuration runs in a domain of its own, with that file as its config.
    static string[] TraceRecords(string settings)
    {
        string dir = Path.GetDirectoryName(new Uri(typeof(DriverSettingsJobsTests).Assembly.CodeBase).LocalPath);
        // A fresh GUID per call keeps each configuration's log and config apart, so records from
        // different runs never mix.
        string log = Path.Combine(Path.GetTempPath(), "demtrace-" + Guid.NewGuid() + ".log");
        string config = log + ".config";
        File.WriteAllText(config, "<configuration><appSettings>" + settings + "</appSettings><system.diagnostics>"
            + "<trace autoflush=\"true\" /><sources><source name=\"DemTracing\" switchValue=\"Information\"><listeners>"
            + "<add name=\"file\" type=\"System.Diagnostics.TextWriterTraceListener\" initializeData=\"" + log + "\" />"
            + "</listeners></source></sources></system.diagnostics></configuration>");
        // ApplicationBase is the test output folder, so the new domain can load the host
        // assemblies; the config file is what tracing reads.
        AppDomain domain = AppDomain.CreateDomain("host", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = config });
        try
        {
            domain.DoCallBack(HostCalls);
        }
        finally
        {
            // Unloading in finally drops the domain even when a host call throws, so the next
            // configuration starts with its settings not yet read.
            AppDomain.Unload(domain);
        }
        // A record can span lines, hence Singleline, and the lazy match keeps each DemCall
        // separate. No log file means nothing was traced.
        return File.Exists(log) ? Regex.Matches(File.ReadAllText(log), "<DemCall>.*?</DemCall>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).ToArray() : new string[0];
    }

    /// <summary>
    /// This is static with no captured state, so DoCallBack can run it in the other domain. It
    /// makes two theater-mode calls and one UMA call: three driver calls when nothing is filtered.
    /// </summary>
    static void HostCalls()
    {
        IDEM dem = new ATIDEMGX();
        int m = 0, s = 0;
        Feature<IDEMVideoTheaterModeSettings_0601>(dem).SetVideoTheaterModeInfo(0, 1, 5);
        Feature<IDEMVideoTheaterModeSettings_0601>(dem).GetVideoTheaterModeInfo(0, ref m, ref s);
        Feature<IDEMUMAFrameBufferSettings_0601>(dem).IsUMAFrameBufferSupport(0);
    }

    [Fact]
    public void TheHostConfigTracesOneXmlRecordPerDriverCallOfTheChosenInterface()
    {
        FakeDevice.Load();
        string[] records = TraceRecords("<add key=\"TraceEnabled\" value=\"true\" /><add key=\"TraceInterface0\" value=\"IDEMVideoTheaterModeSettings_0601\" />");
        // The interface filter drops the UMA call, and the set (0x40011D) is traced before the get
        // (0x40011C), in call order.
        Assert.Equal(2, records.Length);
        Assert.Contains("<Digest>DEM:Escape# 0x40011D</Digest>", records[0]);
        Assert.Contains("<field name=\"ulOvlSavedSettings\" type=\"System.UInt32\">5</field>", records[0]);
        Assert.Contains("<Digest>DEM:Escape# 0x40011C</Digest>", records[1]);
        Assert.All(records, r => Assert.Contains("<CallContext>IDEMVideoTheaterModeSettings_0601</CallContext>", r));
        Assert.All(records, r => Assert.Contains("<Returns>0</Returns>", r));
    }

    [Fact]
    public void TypeFiltersDepthAndTheSwitchDecideWhatIsTraced()
    {
        FakeDevice.Load();
        // A type filter with a stack depth: only that class's call, with its innermost callers.
        string[] records = TraceRecords("<add key=\"TraceEnabled\" value=\"true\" /><add key=\"TraceDepth\" value=\"3\" />"
            + "<add key=\"TraceType0\" value=\"PRIRETIA.ACE.DEM.Graphics.UMAFrameBufferSettings_0601\" />");
        Assert.Single(records);
        Assert.Contains("<Digest>DEM:Escape# 0x400124</Digest>", records[0]);
        // A depth of 3 gives exactly three stack frames in the record.
        Assert.Equal(3, Regex.Matches(records[0], "<Frame ").Count);
        Assert.Contains("method=\"Boolean IsUMAFrameBufferSupport(Int32)\"", records[0]);
        // No filters: every driver call; TraceEnabled missing or not a boolean: none.
        Assert.Equal(3, TraceRecords("<add key=\"TraceEnabled\" value=\"true\" />").Length);
        Assert.Empty(TraceRecords("<add key=\"TraceEnabled\" value=\"yes\" />"));
    }
}

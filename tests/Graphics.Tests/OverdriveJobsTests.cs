using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;
using static Host;

// Part 004: overclocking, temperature, fans, 3D and compute toggles, reached as the
// host reaches them (new ATIDEMGX(), GetIDEMI) through the XP driver family on the device stand-in's data:
// the shipped file plus the lines each test gives (later seeds and pairs of the same code override).
public class OverdriveJobsTests
{
    /// <summary>
    /// The OD5 and fan calls find the adapter by this UDID. A UDID that differs in the device ID
    /// and instance reaches no driver, as the unknown-UDID test shows.
    /// </summary>
    const string Udid = @"PCI\VEN_FFFF&DEV_0001&SUBSYS_00000000&REV_00\4&1&0&0008";

    // The Set/Get pairs the jobs rest on (also in the shipped data): OD3 clock config into clock info, PM user
    // state clocks per type, OD5 levels and fan speed per type.
    static readonly string[] Pairs =
    {
        "pair get=0x110038 set=0x110039 val=in:+4:4>out:+4,in:+8:4>out:+24,in:+12:4>out:+56",
        "pair get=0xC000B set=0xC000C sel=in:+4:4 val=in:+8:4>out:+20,in:+12:4>out:+40",
        "pair get=0xC0017 set=0xC0019 val=in:+8:12>out:+4,in:+20:12>out:+16,in:+32:12>out:+28",
        "pair get=0xC0013 set=0xC0014 reset=0xC0015 sel=in:+8:4 val=in:+8:8>out:+4",
    };

    static IDEM Start(params string[] lines)
    {
        // The pairs go first so that a test's own seeds and pairs of the same code, given later,
        // override them.
        FakeDevice.Load(Pairs.Concat(lines).ToArray());
        return new ATIDEMGX();
    }

    // ADAPTERPOWERCAPS: two power states (state 0 has the overdrive flag 16), caps flags, overdrive version.
    static string Caps(int flags, int version)
    {
        // Each power state takes eight values (flags, memory clock, core clock, refresh rate, four
        // zeros). Counting the size as word 0, state 1's core clock 25000 is word 13. After the 32
        // zeros the caps flags sit at word 51 and the version at word 54, shifted left by 8, so
        // version 3 goes in as 768.
        return "seed 0x11000C size=224 u32=224,1,2,16,45000,55000,60,0,0,0,0,1,35000,25000,60,0,0,0,0,"
            + string.Join(",", Enumerable.Repeat("0", 32)) + "," + flags + ",0,0," + (version << 8);
    }

    // CICALSTATUS listing one CAL device with the given registry path.
    static string Cal(string path)
    {
        // The path follows the fixed header as two hex digits per ASCII byte. Non-ASCII characters
        // would be written as '?'.
        return "seed 0x400142 size=6772 hex=741a0000 00000000 01000000 48010000 00000000 00000000 "
            + string.Concat(Encoding.ASCII.GetBytes(path).Select(b => b.ToString("x2")));
    }

    static List<ODPerformanceLevel> Levels(params int[] v)
    {
        var levels = new List<ODPerformanceLevel>();
        // Values come in threes (core, memory, voltage), so Levels(1, 2, 3) is one level. A count
        // not divisible by 3 throws IndexOutOfRangeException at the last partial level.
        for (int i = 0; i < v.Length; i += 3)
        {
            levels.Add(new ODPerformanceLevel { CoreClock = v[i], MemoryClock = v[i + 1], CoreVoltage = v[i + 2] });
        }
        return levels;
    }

    [Fact]
    public void LegacyOverdriveEnableCapsAndClocks()
    {
        // The 0x110013 seed holds memory in the first block of eight values and core in the
        // second. Each block runs default, current, max, min.
        IDEM dem = Start(Caps(16, 0), "seed 0x11000A sel=10 u32=32,10,1,0,0,0,0,0", "seed 0x110029 sel=1 size=64 u32=64,1,0",
            "seed 0x110013 u32=80,0,41000,42000,43000,40000,0,0,0,0,51000,52000,53000,50000,0,0,0,0,0,0",
            "seed 0x110038 u32=80,3,41000,42000,43000,40000,41000,10,0,0,51000,52000,53000,50000,51000,10,0,0,0,0");
        var od = Feature<IDEMOverdriveSettings_0601>(dem);
        var od3 = Feature<IDEMOverdrive3Settings_0601>(dem);

        bool supported = false, enabled = false;
        // Without the version flag (64): adapter config 10 bit 0 and a power state with flag 16.
        Assert.Equal(0, od.GetOverDriveSupport(0, ref supported));
        Assert.True(supported);
        Assert.Equal(0, od.SetOverdrive(0, true));
        Assert.Equal(0, od.GetOverdrive(0, ref enabled));
        Assert.True(enabled);

        var caps = new OverdriveAdapterPowerCapsStruct();
        Assert.Equal(0, od.GetOverdrivePowerCaps(0, ref caps));
        Assert.Equal(2u, caps.NumberOfPowerStates);
        Assert.Equal(new uint[] { 16, 45000, 55000, 60 }, new[] { caps.PowerState[0].Flags, caps.PowerState[0].MemoryClock, caps.PowerState[0].CoreClock, caps.PowerState[0].RefreshRate });
        Assert.Equal(25000u, caps.PowerState[1].CoreClock);

        OverdriveClockInfo core = new OverdriveClockInfo(), memory = new OverdriveClockInfo();
        Assert.Equal(0, od.GetOverdriveAdapterClock(0, ref core, ref memory));
        Assert.Equal(new uint[] { 51000, 52000, 53000, 50000 }, new[] { core.DefaultClock, core.CurrentClock, core.MaxClock, core.MinClock });
        Assert.Equal(42000u, memory.CurrentClock);

        // OD3 by probe: caps flag 16 and a readable OD clock info.
        int od3Support = -1;
        Assert.Equal(0, od3.GetOverDrive3Support(0, ref od3Support));
        Assert.Equal(1, od3Support);
        // Through the 0x110038 pair the memory value lands at byte 24 and the core value at byte
        // 56, the requested slots of the seed's memory and core blocks. The Get therefore reads
        // 42500 and 52500 back, while max 53000 and step 10 stay as seeded.
        Assert.Equal(0, od3.SetOverdrive3AdapterODClock(0, true, false, 42500, 52500));
        Overdrive3ClockInfo core3 = new Overdrive3ClockInfo(), memory3 = new Overdrive3ClockInfo();
        var mode = new Overdrive3StateStruct();
        Assert.Equal(0, od3.GetOverdrive3AdapterODClock(0, ref core3, ref memory3, ref mode));
        Assert.Equal(52500u, core3.RequestedClock);
        Assert.Equal(42500u, memory3.RequestedClock);
        Assert.Equal(53000u, core3.MaxClock);
        Assert.Equal(10u, core3.Step);
        Assert.True(mode.For3DOnly);
    }

    // With the version flag (64) the caps' overdrive version alone decides: 2 is OD2, 3 is OD3, 255 is OD3 level 2.
    [Theory]
    [InlineData(2, true, 0)]
    [InlineData(3, false, 1)]
    [InlineData(255, false, 2)]
    [InlineData(0, false, 0)]
    public void OverdriveSupportFollowsTheCapsVersion(int version, bool od2, int od3)
    {
        // The adapter config still reports overdrive here, so only the caps version can turn
        // either answer off. Version 0 turns both off.
        IDEM dem = Start(Caps(64 | 16, version), "seed 0x11000A sel=10 u32=32,10,1,0,0,0,0,0");
        // supported starts opposite to the expected answer and level at -1, so a call that never
        // writes them cannot pass.
        bool supported = !od2;
        int level = -1;
        Assert.Equal(0, Feature<IDEMOverdriveSettings_0601>(dem).GetOverDriveSupport(0, ref supported));
        Assert.Equal(0, Feature<IDEMOverdrive3Settings_0601>(dem).GetOverDrive3Support(0, ref level));
        Assert.Equal(od2, supported);
        Assert.Equal(od3, level);
    }

    [Fact]
    public void PMOverdriveUserStateClocks()
    {
        // Per type the seed runs min, max, default, requested, step for core, then the same five
        // for memory.
        IDEM dem = Start("seed 0xC000B u32=48,0,30000,70000,61000,61000,100,40000,60000,51000,51000,100",
            "seed 0xC0003 u32=20,30000,66000,40000,56000");
        var pm = Feature<IDEMPMOverdriveSettings_0601>(dem);

        // User state type 2 is the pair's selector, so this Set changes only the type 2 copy of
        // the clocks.
        Assert.Equal(0, pm.SetPMOverdriveAdapterODClock(0, 2, 52000, 62000));
        PMOverdriveClockInfo core = new PMOverdriveClockInfo(), memory = new PMOverdriveClockInfo();
        Assert.Equal(0, pm.GetPMOverdriveAdapterODClock(0, 2, ref core, ref memory));
        Assert.Equal(new uint[] { 62000, 61000, 70000, 30000, 100 }, new[] { core.RequestedClock, core.DefaultClock, core.MaxClock, core.MinClock, core.Step });
        Assert.Equal(52000u, memory.RequestedClock);
        // The current clocks are the maximum ones the current-clock query reports.
        Assert.Equal(66000u, core.CurrentClock);
        Assert.Equal(56000u, memory.CurrentClock);
    }

    [Fact]
    public void CurrentClocksFallBackToTheRequestedOnesPerUserState()
    {
        // The shipped data answers no current-clock query; the Set reaches its own user state type only.
        IDEM dem = Start("seed 0xC000B u32=48,0,30000,70000,61000,61000,100,40000,60000,51000,51000,100");
        var pm = Feature<IDEMPMOverdriveSettings_0601>(dem);
        Assert.Equal(0, pm.SetPMOverdriveAdapterODClock(0, 2, 52000, 62000));
        PMOverdriveClockInfo core = new PMOverdriveClockInfo(), memory = new PMOverdriveClockInfo();
        Assert.Equal(0, pm.GetPMOverdriveAdapterODClock(0, 2, ref core, ref memory));
        Assert.Equal(62000u, core.CurrentClock);
        Assert.Equal(52000u, memory.CurrentClock);
        // Type 1 got no Set, so both its requested and current clock are the seeded 61000.
        Assert.Equal(0, pm.GetPMOverdriveAdapterODClock(0, 1, ref core, ref memory));
        Assert.Equal(61000u, core.RequestedClock);
        Assert.Equal(61000u, core.CurrentClock);
    }

    [Fact]
    public void OD5PerformanceLevelsActivityAndEvents()
    {
        // The parameter seed holds the level count 2, then core, memory and voltage ranges as min,
        // max, step (core 31000 to 81000 by 250). The current levels are read from 0xC0017 and the
        // defaults from 0xC0018.
        IDEM dem = Start("seed 0xC0001 sel=1 u32=20,1,1,1,5", "seed 0xC0016 u32=56,2,1,0,0,31000,81000,250,41000,71000,250,950,1250,10",
            "seed 0xC0017 u32=28,31000,41000,950,61000,61000,1150", "seed 0xC0018 u32=28,32000,42000,960,62000,62000,1160",
            "seed 0xC001A u32=40,45000,46000,1020,73,1,2500,16,16,0", "seed 0xC0011 u32=8,7");
        var od5 = Feature<IDEMPMOverdrive5Settings_0703>(dem);

        bool supported = false, activity = false;
        Assert.Equal(0, od5.GetOD5FeatureSettings(0, Udid, 1, ref supported));
        Assert.True(supported);

        var range = new ODParameters();
        List<ODPerformanceLevel> current, defaults;
        Assert.Equal(0, od5.GetOD5ParameterInfo(0, Udid, ref range, out current, out defaults, ref activity));
        Assert.Equal(new[] { 31000, 81000, 250 }, new[] { range.CoreClockRange.Min, range.CoreClockRange.Max, range.CoreClockRange.Step });
        Assert.Equal(1250, range.CoreVoltageRange.Max);
        Assert.True(activity);
        Assert.Equal(Levels(31000, 41000, 950, 61000, 61000, 1150), current);

        // The level count comes from the parameters (2); the set levels become the current ones, not the defaults.
        Assert.Equal(0, od5.SetOD5PerformanceLevels(0, Udid, Levels(35000, 45000, 1000, 65000, 65000, 1200)));
        Assert.Equal(0, od5.GetOD5ParameterInfo(0, Udid, ref range, out current, out defaults, ref activity));
        Assert.Equal(Levels(35000, 45000, 1000, 65000, 65000, 1200), current);
        Assert.Equal(Levels(32000, 42000, 960, 62000, 62000, 1160), defaults);

        var live = new ODPerformanceLevel();
        int percent = 0, level = 0, events = 0;
        Assert.Equal(0, od5.GetOD5Activity(0, Udid, ref live, ref percent, ref level));
        Assert.Equal(new[] { 45000, 46000, 1020, 73, 1 }, new[] { live.CoreClock, live.MemoryClock, live.CoreVoltage, percent, level });
        // The event count is only on the 0709 interface; the 0xC0011 seed answers 7.
        Assert.Equal(0, Feature<IDEMPMOverdrive5Settings_0709>(dem).GetOD5CountOfEvent(0, Udid, 1, ref events));
        Assert.Equal(7, events);
    }

    // OD5 is feature 1 at feature version 5 only, however the driver answers for other IDs and versions.
    [Theory]
    [InlineData(1, 4)]
    [InlineData(2, 5)]
    public void OD5SupportNeedsFeatureOneAtVersionFive(int feature, int version)
    {
        // The seed reports the feature as supported, so only the ID and version checks can turn it
        // down.
        IDEM dem = Start($"seed 0xC0001 sel={feature} u32=20,1,1,1,{version}");
        bool supported = false;
        Assert.Equal(0, Feature<IDEMPMOverdrive5Settings_0703>(dem).GetOD5FeatureSettings(0, Udid, feature, ref supported));
        Assert.False(supported);
    }

    [Fact]
    public void D19_D20_AnUnknownAdapterUdidReachesNoDriver()
    {
        // Without a bus/device/function for the UDID no escape is sent and the calls fail with -1.
        var od5 = Feature<IDEMPMOverdrive5Settings_0703>(Start());
        const string other = @"PCI\VEN_FFFF&DEV_0002&SUBSYS_00000000&REV_00\4&2&0&0008";
        bool supported = false, activity = false;
        var range = new ODParameters();
        List<ODPerformanceLevel> current, defaults;
        List<FanSpeedInfo> fans;
        int temperature = 0, offset = 0;
        Assert.Equal(-1, od5.GetOD5FeatureSettings(0, other, 1, ref supported));
        Assert.False(supported);
        Assert.Equal(-1, od5.GetOD5ParameterInfo(0, other, ref range, out current, out defaults, ref activity));
        // On failure the parameter lists come back null, while the fan list below comes back
        // empty.
        Assert.Null(current);
        Assert.Null(defaults);
        Assert.Equal(-1, od5.SetOD5PerformanceLevels(0, other, Levels(1, 2, 3)));
        Assert.Equal(-1, od5.GetFanSpeedInfo(0, other, out fans));
        Assert.Empty(fans);
        Assert.Equal(-1, od5.SetFanSpeed(0, other, 1, 60));
        Assert.Equal(-1, od5.GetOD5TemperatureAndOffset(0, other, ref temperature, ref offset));
    }

    [Fact]
    public void FanSpeedInfoSetAndReset()
    {
        // Flags 15 advertise both fan types, the RPM type being 4|8. The percent range is 10 to 90
        // and the RPM range 500 to 3000, and each type's speed is read with its own selector, 1 or
        // 2.
        IDEM dem = Start("seed 0xC0012 u32=28,15,10,90,500,3000,0", "seed 0xC0013 sel=1 u32=20,1,35,1,0", "seed 0xC0013 sel=2 u32=20,2,1200,0,0");
        var od5 = Feature<IDEMPMOverdrive5Settings_0703>(dem);
        List<FanSpeedInfo> fans;

        Assert.Equal(0, od5.GetFanSpeedInfo(0, Udid, out fans));
        Assert.Equal(2, fans.Count);
        Assert.Equal(new[] { 1, 10, 90, 35, 35, 2 }, new[] { fans[0].speedType, fans[0].MinSpeed, fans[0].MaxSpeed, fans[0].CurrentSpeed, fans[0].DefaultSpeed, fans[0].SpeedControlMode });
        Assert.Equal(new[] { 2, 500, 3000, 1200, 1 }, new[] { fans[1].speedType, fans[1].MinSpeed, fans[1].MaxSpeed, fans[1].CurrentSpeed, fans[1].SpeedControlMode });
        Assert.True(fans[0].ReadSupport && fans[0].WriteSupport && fans[1].ReadSupport && fans[1].WriteSupport);

        // The default speed is taken from the current reading, so it follows the set speed.
        Assert.Equal(0, od5.SetFanSpeed(0, Udid, 1, 60));
        Assert.Equal(0, od5.GetFanSpeedInfo(0, Udid, out fans));
        Assert.Equal(new[] { 60, 60, 1200 }, new[] { fans[0].CurrentSpeed, fans[0].DefaultSpeed, fans[1].CurrentSpeed });

        // The reset goes through the pair's reset code and brings speed type 1 back to its seeded
        // 35.
        Assert.Equal(0, od5.ResetDefaultFanSpeed(0, Udid));
        Assert.Equal(0, od5.GetFanSpeedInfo(0, Udid, out fans));
        Assert.Equal(35, fans[0].CurrentSpeed);
    }

    // No fan flags: success with no fans. An advertised fan (RPM, flags 4|8) whose speed cannot be read: -1.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(12, -1)]
    public void FansWithoutAReadableSpeedAreLeftOut(int flags, int result)
    {
        // Flags 12 (4|8) advertise only the RPM fan, and no seed answers its speed read.
        var od5 = Feature<IDEMPMOverdrive5Settings_0703>(Start($"seed 0xC0012 u32=28,{flags},10,90,500,3000,0"));
        List<FanSpeedInfo> fans;
        Assert.Equal(result, od5.GetFanSpeedInfo(0, Udid, out fans));
        Assert.Empty(fans);
    }

    [Fact]
    public void TemperatureFromTheThermalHelperAndFromPM()
    {
        // The first three calls read the thermal line; the OD5 call reads the 0xC0010 seed
        // instead.
        IDEM dem = Start("thermal temp=71 offset=3", "seed 0xC0010 u32=8,58000");
        int temperature = 0, offset = 0;
        Assert.Equal(0, Feature<IDEMOverdriveSettings_0601>(dem).GetRemoteTemperatureAndOffset(ref temperature, ref offset));
        Assert.Equal(new[] { 71, 3 }, new[] { temperature, offset });
        temperature = offset = 0;
        Assert.Equal(0, Feature<IDEMOverdrive3Settings_0601>(dem).GetRemoteTemperatureAndOffsetForOD(ref temperature, ref offset));
        Assert.Equal(new[] { 71, 3 }, new[] { temperature, offset });
        temperature = offset = 0;
        Assert.Equal(0, Feature<IDEMPMOverdriveSettings_0601>(dem).GetPMRemoteTemperatureAndOffsetForODPM(0, ref temperature, ref offset));
        Assert.Equal(new[] { 71, 3 }, new[] { temperature, offset });
        // Offset starts at 9 so that the OD5 call is seen writing 0 over it.
        offset = 9;
        Assert.Equal(0, Feature<IDEMPMOverdrive5Settings_0703>(dem).GetOD5TemperatureAndOffset(0, Udid, ref temperature, ref offset));
        Assert.Equal(new[] { 58000, 0 }, new[] { temperature, offset });
    }

    [Fact]
    public void ComputeAndForcedHigh3DClockToggles()
    {
        IDEM dem = Start(Cal(@"SYSTEM\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A1}\0000"),
            "seed 0x400120 size=64 u32=64,0,0x401", "pair set=0x400147");
        var cal = Feature<IDEMRadeon3DSettings_0601>(dem);
        var force = Feature<IDEMRadeon3DSettings_0812>(dem);
        // enabled starts true so that the Get is seen writing false.
        bool supported = false, enabled = true;

        Assert.Equal(0, cal.SetCALEnabled(0, true));
        Assert.Equal(0, cal.GetCALSupported(0, ref supported));
        Assert.True(supported);
        Assert.Equal(0, force.SetForceHigh3DClockFeatureEnabled(0, true));
        Assert.Equal(0, force.GetForceHigh3DClockFeatureSupport(0, ref enabled, ref supported));
        Assert.True(supported);
        Assert.False(enabled); // never read back
    }

    [Fact]
    public void TogglesNeedThisAdaptersCalPathAndTheCapsBit()
    {
        // The driver supports CAL but lists another device only; the caps lack the force-high-3D-clocks bit.
        IDEM dem = Start(Cal(@"System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A1}\0001"),
            "seed 0x400120 size=64 u32=64,0,0x3FF");
        bool supported = true, enabled = true;
        Assert.Equal(0, Feature<IDEMRadeon3DSettings_0601>(dem).GetCALSupported(0, ref supported));
        Assert.False(supported);
        supported = true;
        Assert.Equal(0, Feature<IDEMRadeon3DSettings_0812>(dem).GetForceHigh3DClockFeatureSupport(0, ref enabled, ref supported));
        Assert.False(supported);
    }
}

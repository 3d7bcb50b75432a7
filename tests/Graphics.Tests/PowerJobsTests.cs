/*
 * Exercises the power-management interfaces of the graphics component by loading seed lines into
 * FakeDevice and then calling getters and setters on interfaces returned by Feature<T> from the
 * statically imported Host. A seed line names an escape code, optionally a sel and a size, and
 * then the u32 words to reply with. PowerCaps and EventModes build the two long seed lines, so
 * that each test varies only the fields it cares about. Most getters start from sentinel ref
 * values, so an assertion shows whether a call wrote or left each one. A setter followed by a
 * getter shows the set value in place of the seeded one.
 */
using System;
using System.Linq;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;
using static Host;

// Part 004: PowerPlay, VariBright, event power modes, PM features, power sources and switchable
// graphics, reached as the host reaches them (new ATIDEMGX(), GetIDEMI) on the device stand-in's data
// (shipped block "power" plus the lines each test gives).
public class PowerJobsTests
{
    // ADAPTERPOWERCAPS: API version, two power states (state 0's flags given), caps flags.
    static string PowerCaps(int version, int state0Flags, int flags)
    {
        // The words are 224, the version, the state count 2 and state 0's flags, then 47 zero
        // words, then the caps flags as the last word.
        return "seed 0x11000C size=224 u32=224," + version + ",2," + state0Flags + "," + string.Join(",", Enumerable.Repeat("0", 47)) + "," + flags;
    }

    // Event power mode info: trigger, then two slots of event id, power mode (valid modes 7) and default mode.
    static string EventModes(int trigger, int id0, int mode0, int default0, int id1, int mode1, int default1)
    {
        // Each slot is 8 words, and 26 zero words separate them, so slot 1 starts 34 words (136
        // bytes) after slot 0. This matches the 136 that opens each slot.
        return "seed 0x11001C size=416 u32=416," + trigger + ",136,29," + id0 + ",0,0," + mode0 + ",7," + default0 + ","
            + string.Join(",", Enumerable.Repeat("0", 26)) + ",136,29," + id1 + ",0,0," + mode1 + ",7," + default1;
    }

    [Fact]
    public void ReadsPowerPlayStateAndSetsItsOptions()
    {
        // These caps meet every condition the next test varies: version 3 and flags exactly 0x200.
        FakeDevice.Load(PowerCaps(3, 0, 0x200), "seed 0x11000D u32=32,2,1,0", "seed 0x11000F u32=32,1,0,0",
            "seed 0x13000B size=48 u32=48,60,1,40,0,0,0,1", "seed 0x130023 u32=16,60,0,0");
        var pp = Feature<IDEMPowerPlaySettings_0601>();

        // removed and disabled start true, so the false values asserted below show the getter
        // cleared them.
        bool support = false, removed = true, disabled = true;
        int states = 0, requested = 0, current = 0;
        Assert.Equal(0, pp.GetPowerPlaySupport(0, ref support));
        Assert.True(support);
        Assert.Equal(0, pp.GetPowerStateCaps(0, ref states, ref removed, ref disabled));
        // The state count 2 is the third word of PowerCaps.
        Assert.Equal(new object[] { 2, false, false }, new object[] { states, removed, disabled });
        Assert.Equal(0, pp.GetPowerState(0, ref requested, ref current));
        // 2 and 1 are the second and third words of the 0x11000D seed (32,2,1,0).
        Assert.Equal(new[] { 2, 1 }, new[] { requested, current });

        bool enabled = false, colour = false, reduceSupport = false, reduce = false, enabledDefault = false;
        Assert.Equal(0, pp.SetPowerPlayEnableAndColourDepthReduce(0, 0, true, true));
        // The seven-argument overload also returns the default-enabled flag; after the set call,
        // all five flags read true.
        Assert.Equal(0, pp.GetPowerPlayEnable(0, 0, ref enabled, ref colour, ref reduceSupport, ref reduce, ref enabledDefault));
        Assert.Equal(new[] { true, true, true, true, true }, new[] { enabled, colour, reduceSupport, reduce, enabledDefault });

        Assert.Equal(0, pp.SetPowerPlayRefreshRateReduce(0, 0, false));
        // The four-argument overload is used here, and reduce now reads false after the set call,
        // where it read true before.
        Assert.Equal(0, pp.GetPowerPlayEnable(0, 0, ref enabled, ref colour, ref reduceSupport, ref reduce));
        Assert.False(reduce);
    }

    [Fact]
    public void SupportNeedsTheCapFlagNoRemovedPageAndVersion3_AndReduceIsReadOnlyWhenTheDisplayCanReduce()
    {
        // The interface is fetched before any Load and reused across the reloads in the loop.
        var pp = Feature<IDEMPowerPlaySettings_0601>();
        bool support = true;
        // Each case breaks one condition: version 1, an extra 0x1 bit in the flags, or no 0x200
        // flag.
        foreach (string caps in new[] { PowerCaps(1, 0, 0x200), PowerCaps(3, 0, 0x201), PowerCaps(3, 0, 0) })
        {
            FakeDevice.Load(caps);
            Assert.Equal(0, pp.GetPowerPlaySupport(0, ref support));
            // support starts true, so each false was written by the call, and the caps string
            // labels a failing case.
            Assert.False(support, caps);
        }

        // Refresh caps without the auto-reduce flag: the option escape is not sent, the caller's value stays.
        FakeDevice.Load("seed 0x11000F u32=32,1,0,0", "seed 0x13000B size=48 u32=48,60,0,0,0,0,0,0", "seed 0x130023 u32=16,60,1,0");
        bool enabled = false, colour = true, reduceSupport = true, reduce = true;
        Assert.Equal(0, pp.GetPowerPlayEnable(0, 0, ref enabled, ref colour, ref reduceSupport, ref reduce));
        // colour and reduceSupport are cleared from their true inputs, while reduce keeps its true
        // input.
        Assert.Equal(new[] { true, false, false, true }, new[] { enabled, colour, reduceSupport, reduce });
    }

    [Fact]
    public void SetsVariBrightV1StateAndV2Level()
    {
        FakeDevice.Load(PowerCaps(3, 0, 0x200), "seed 0x110029 sel=2 size=64 u32=64,2,0,0,1",
            "seed 0xC0001 sel=2 u32=20,1,0,1,2", "seed 0xC0021 u32=20,2,5,2,1");
        var pp = Feature<IDEMPowerPlaySettings_0601>();
        bool support = false, current = false, byDefault = false;
        Assert.Equal(0, pp.SetVariBright(0, true));
        Assert.Equal(0, pp.GetVariBrightInfo(0, ref support, ref current, ref byDefault));
        Assert.Equal(new[] { true, true, true }, new[] { support, current, byDefault });

        var pm = Feature<IDEMPMPowerPlaySettings_0712>();
        int version = 0;
        bool enabled = true;
        var level = new Level();
        // Feature 2 is set to level 3; the getter then reports CurLevel 3, beside the default,
        // min, max and step read from the seeds.
        Assert.Equal(0, pm.SetPowerplayFeatureSettings(0, 2, 3, true));
        Assert.Equal(0, pm.GetPowerplayFeatureSettings(0, 2, ref version, ref support, ref enabled, ref byDefault, ref level));
        Assert.Equal(new object[] { 2, true, false, true }, new object[] { version, support, enabled, byDefault });
        Assert.Equal(new[] { 3, 2, 0, 4, 1 }, new[] { level.CurLevel, level.DefLevel, level.Min, level.Max, level.Step });
    }

    [Fact]
    public void AVariBrightFeatureBelowVersion2IsUnsupportedAndItsLevelIsNotRead()
    {
        // The last word here is 1, where the previous test's sel=2 seed had 2.
        FakeDevice.Load("seed 0xC0001 sel=2 u32=20,1,1,1,1");
        var pm = Feature<IDEMPMPowerPlaySettings_0712>();
        int version = 7;
        bool support = true, enabled = false, byDefault = false;
        var level = new Level { CurLevel = -1 };
        // version, support and level start as sentinels 7, true and -1, so the assertions show
        // which ones the call wrote.
        Assert.Equal(0, pm.GetPowerplayFeatureSettings(0, 2, ref version, ref support, ref enabled, ref byDefault, ref level));
        Assert.False(support);
        // enabled is still written, from false to true, although the feature is reported as
        // unsupported.
        Assert.True(enabled);
        Assert.Equal(7, version);
        Assert.Equal(-1, level.CurLevel);
    }

    [Fact]
    public void EventPowerModesFollowTheCapsLayout()
    {
        // PowerCaps gets state 0 flags 0x400. The 0x11001B seed's last word 3 is the caps value
        // that GetPowerSourceEnabled returns.
        FakeDevice.Load(PowerCaps(3, 0x400, 0x200), "seed 0x11001B size=136 u32=136,1,3", EventModes(1, 1, 2, 2, 2, 1, 1));
        var pp = Feature<IDEMPowerPlaySettings_0601>();
        int caps = 0, overlock = 0;
        Assert.Equal(0, pp.GetPowerSourceEnabled(0, ref caps));
        Assert.Equal(3, caps);

        // Only event data, power mode and valid modes are given; the source ids and defaults stay
        // unset in this struct.
        var set = new EventPowerModeEverythingStruct
        {
            EventPowerMode = new[] { new EventPowerModeStruct { EventData = 5, PowerMode = 3, ValidPowerModes = 6 }, new EventPowerModeStruct { PowerMode = 2, ValidPowerModes = 3 } }
        };
        Assert.Equal(0, pp.SetEventPowerModeEverything(0, set));
        EventPowerModeEverythingStruct got;
        Assert.Equal(0, pp.GetEventPowerModeEverything(0, ref overlock, out got));
        Assert.Equal(1, overlock); // power state 0 carries the PowerXpress flag
        // The trigger is EventModes' first argument.
        Assert.Equal(1u, got.TriggerPowerSourceID);
        // The ids 1 and 2 and the defaults 2 and 1 come from the seeded slots, while 5/3/6 and
        // 0/2/3 are the values just set.
        Assert.Equal(new[] { "1:5/3/6/2", "2:0/2/3/1" }, got.EventPowerMode.Select(m => m.PowerSourceID + ":" + m.EventData + "/" + m.PowerMode + "/" + m.ValidPowerModes + "/" + m.DefaultPowerModes));
        Assert.Equal(0, pp.SetEventPowerModeEverythingDefault(0, set));
    }

    [Fact]
    public void DischargeAndDockGiveTwoSlotsAndAnUnknownLayoutIsNotSupported()
    {
        // Caps 6: the driver fills slot 0 with discharge (2) and slot 1 with dock (9).
        FakeDevice.Load("seed 0x11001B size=136 u32=136,1,6", EventModes(2, 2, 1, 1, 9, 3, 3));
        var pp = Feature<IDEMPowerPlaySettings_0601>();
        EventPowerModeEverythingStruct got;
        // This overload has no overlock output.
        Assert.Equal(0, pp.GetEventPowerModeEverything(0, out got));
        Assert.Equal(new uint[] { 2, 9 }, got.EventPowerMode.Select(m => m.PowerSourceID));

        FakeDevice.Load("seed 0x11001B size=136 u32=136,1,1");
        Assert.Equal(2, pp.GetEventPowerModeEverything(0, out got)); // ERROR_NOT_SUPPORTED
        // The out struct is filled even on this failure: three slots, with slot 0 carrying id 0.
        Assert.Equal(3, got.EventPowerMode.Length);
        Assert.Equal(0u, got.EventPowerMode[0].PowerSourceID);
    }

    [Fact]
    public void TurnsAPMFeatureOnAndOff()
    {
        FakeDevice.Load("seed 0xC0001 sel=4 u32=20,1,0,1,1");
        var pm = Feature<IDEMPMPowerPlaySettings_0601>();
        bool supported = false, enabled = false, byDefault = false;
        // Feature 4 is enabled through the PowerPlay settings interface.
        Assert.Equal(0, pm.SetPowerplayFeatureSettings(0, 4, true));
        Assert.Equal(0, pm.GetPowerplayFeatureSettings(0, 4, ref supported, ref enabled, ref byDefault));
        Assert.Equal(new[] { true, true, true }, new[] { supported, enabled, byDefault });

        var od = Feature<IDEMPMOverdriveSettings_0601>();
        // Turning feature 4 off through the Overdrive interface is seen by its own getter as
        // enabled false.
        Assert.Equal(0, od.SetPMFeatureSettings(0, 4, false));
        Assert.Equal(0, od.GetPMFeatureSettings(0, 4, ref supported, ref enabled, ref byDefault));
        Assert.False(enabled);
    }

    [Fact]
    public void AFeatureTheDeviceDoesNotKnowIsUnsupportedAndLeavesTheValues()
    {
        // Load with no lines leaves the device without any seeded reply.
        FakeDevice.Load();
        var pm = Feature<IDEMPMPowerPlaySettings_0601>();
        bool supported = true, enabled = true, byDefault = true;
        Assert.Equal(0xC0003, pm.GetPowerplayFeatureSettings(0, 6, ref supported, ref enabled, ref byDefault));
        // All three start true and stay true, so an unknown feature writes none of them.
        Assert.Equal(new[] { true, true, true }, new[] { supported, enabled, byDefault });
    }

    [Fact]
    public void ReadsAndSetsPowerSourcesBatteryAndSavingState()
    {
        FakeDevice.Load("seed 0xC0005 u32=16,5,3,1", "seed 0xC0006 sel=0 u32=12,5,5", "seed 0xC0006 sel=1 u32=12,3,3",
            "seed 0xC0009 sel=2 u32=12,20,20", "seed 0xC000A u32=8,1", "power ac=1 battery=128");
        var pm = Feature<IDEMPMPowerPlaySettings_0601>();
        int[] available;
        Assert.Equal(0, pm.GetPowerSourceConfiguration(0, out available));
        // The values are the words after the size word of the 0xC0005 seed (16,5,3,1).
        Assert.Equal(new[] { 5, 3, 1 }, available);

        int state = 0, byDefault = 0, battery = 0, saving = 0;
        Assert.Equal(0, pm.SetPowerSourceMapping(0, 1, 4));
        Assert.Equal(0, pm.GetPowerSourceMapping(0, 1, ref state, ref byDefault));
        // Source 1 reads the 4 just set, while its default 3 comes from the sel=1 seed.
        Assert.Equal(new[] { 4, 3 }, new[] { state, byDefault });
        Assert.Equal(0, pm.GetPowerSourceMapping(0, 0, ref state, ref byDefault));
        // Source 0 was not set, so both values are the 5 and 5 of the sel=0 seed.
        Assert.Equal(new[] { 5, 5 }, new[] { state, byDefault });

        Assert.Equal(0, pm.SeBatteryLevel(0, 40));
        Assert.Equal(0, pm.GetBatteryLevel(0, ref battery, ref byDefault));
        // The battery level reads the 40 just set, while the default 20 comes from the 0xC0009
        // sel=2 seed.
        Assert.Equal(new[] { 40, 20 }, new[] { battery, byDefault });
        Assert.Equal(0, pm.GetPowerSavingState(0, ref saving));
        // 1 is the second word of the 0xC000A seed (8,1).
        Assert.Equal(1, saving);

        bool ac = false;
        // The source comes from the "power" seed line's ac value, not from an escape seed.
        Assert.Equal(0, pm.GetPMCurrentPowerSource(ref ac));
        Assert.True(ac);
        FakeDevice.Load("power ac=0 battery=1");
        // After reloading with ac=0, the same pm instance reports false.
        Assert.Equal(0, pm.GetPMCurrentPowerSource(ref ac));
        Assert.False(ac);
    }

    [Fact]
    public void SwitchesTheActiveGPUAndSetsThePerSourcePolicy()
    {
        FakeDevice.Load("seed 0xC0001 sel=8 u32=20,1,1,1,1", "seed 0xC001B u32=12,1,0", "seed 0xC001C sel=1 u32=16,1,1,1",
            "seed 0xC001D sel=1 u32=16,1,1,1");
        var px = Feature<IDEMPowerXpressSettings_0702>();
        bool supported = false;
        int gpu = 0;
        Assert.Equal(0, px.SetPowerXpressGPUConfig(0, 2));
        Assert.Equal(0, px.GetPowerXpressGPUConfig(0, ref supported, ref gpu));
        Assert.True(supported);
        Assert.Equal(2, gpu);
        // Confirming the switch through the 0710 interface leaves the configured GPU at 2.
        Assert.Equal(0, Feature<IDEMPowerXpressSettings_0710>().ConfirmPowerXpressGPUSwitch(0, true));
        Assert.Equal(0, px.GetPowerXpressGPUConfig(0, ref supported, ref gpu));
        Assert.Equal(2, gpu);

        var assignment = new PXPowerAssignment();
        var transition = new PXPowerTransition();
        Assert.Equal(0, px.SetPowerXpressPowerConfig(0, 1, new PXPowerAssignment { CurrentValue = 2 }, new PXPowerTransition { CurrentValue = false }));
        Assert.Equal(0, px.GetPowerXpressPowerConfig(0, 1, ref supported, ref assignment, ref transition));
        // The defaults 1 and true come from the seed, while the current values 2 and false are the
        // ones just set.
        Assert.Equal(new object[] { 1, 2, true, false }, new object[] { assignment.DefaultValue, assignment.CurrentValue, transition.DefaultValue, transition.CurrentValue });

        Assert.Equal(0, Feature<IDEMPowerXpressSettings_0901>().RestoreFactoryDefaultState(0));
        Assert.Equal(0, px.GetPowerXpressPowerConfig(0, 1, ref supported, ref assignment, ref transition));
        // After the factory reset, both current values equal their defaults again.
        Assert.Equal(new object[] { 1, true }, new object[] { assignment.CurrentValue, transition.CurrentValue });
    }

    [Fact]
    public void WithoutPowerXpressNeitherTheGPUNorThePolicyIsRead()
    {
        // With this seed, both getters below report unsupported.
        FakeDevice.Load("seed 0xC0001 sel=8 u32=20,0,0,0,1");
        var px = Feature<IDEMPowerXpressSettings_0702>();
        bool supported = true;
        // gpu and CurrentValue start at -1 so that the assertions show they were not read.
        int gpu = -1;
        var assignment = new PXPowerAssignment { CurrentValue = -1 };
        var transition = new PXPowerTransition();
        Assert.Equal(0, px.GetPowerXpressGPUConfig(0, ref supported, ref gpu));
        Assert.False(supported);
        Assert.Equal(-1, gpu);
        // supported is reset to true so that the next false is shown to come from the second call.
        supported = true;
        Assert.Equal(0, px.GetPowerXpressPowerConfig(0, 0, ref supported, ref assignment, ref transition));
        Assert.False(supported);
        Assert.Equal(-1, assignment.CurrentValue);
    }
}

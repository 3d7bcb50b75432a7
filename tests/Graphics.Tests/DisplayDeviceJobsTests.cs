/*
 * Runs the display-device features end to end against FakeDevice. Each test loads the shared Pairs
 * plus its own seed lines, gets a feature interface through Host, then checks Get results,
 * Set-then-Get round trips and return codes. A seed line names a driver id and a display index,
 * may add a selector, and gives the reply words; the U32 and Adjust helpers build these. A feature
 * taken before a later FakeDevice.Load reads the new lines, and a feature from a second ATIDEMGX
 * sees what an earlier Set wrote, so the device state lives in FakeDevice and not in the feature
 * objects. 0 means success; the tests also check -1, -6, 2, DEM_E_FAIL and DEM_E_DI_INFORANGE.
 */
using System;
using System.Linq;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;

// Display devices I, from the host's start (ATIDEMGX, GetIDEMI) through the XP
// driver family to the device stand-in. The tests use driver display indexes 6 (a CRT) and 7 (a TV) and
// controller 1, which the shipped data leaves alone, so only the lines given here answer.
public class DisplayDeviceJobsTests
{
    /// <summary>
    /// These values go in the display index argument; the controller argument is 1, with 2 and -2
    /// used for the empty and invalid cases.
    /// </summary>
    const int Crt = 6, Tv = 7;

    // The pairs the jobs rest on (also in the shipped data): adjustment info by item id, controller views by
    // enumeration index, device config (a Set's device data is the Get's override data), controller mode,
    // and the one-slot customized mode list.
    static readonly string[] Pairs =
    {
        "pair get=0x130016 sel=in:+4:4",
        "pair get=0x120009 sel=in:+0:4",
        "pair get=0x130012 set=0x130013 val=in:+8:4>out:+24",
        "pair get=0x120011 set=0x120013 val=in:+4:112>out:+0",
        "pair get=0x13002E set=0x130019 reset=0x130021 getsel=in:+0:4 setsel=in:+32:4 val=in:+0:28>out:+0",
    };

    /// <summary>
    /// Loads Pairs ahead of the test's own lines, then asks Host for the T feature. The loaded data
    /// stays in place for the rest of the test, including for features later taken from a new
    /// ATIDEMGX.
    /// </summary>
    static T Feature<T>(params string[] lines) where T : class
    {
        FakeDevice.Load(Pairs.Concat(lines).ToArray());
        return Host.Feature<T>();
    }

    // A reply of n 32-bit words, zero but for the given (word, value) pairs.
    static string U32(int n, params int[] at)
    {
        // Example: U32(4, 1, 7) gives "u32=0,7,0,0". If a word is listed twice, the later value
        // wins. A word index of n or more throws, and so does an odd-length list, because at[i +
        // 1] runs off the end.
        int[] w = new int[n];
        for (int i = 0; i < at.Length; i += 2) w[at[i]] = at[i + 1];
        return "u32=" + string.Join(",", w);
    }

    // DISPLAYINFO word of item i (default, min, max, step follow) and DISPLAYCONFIG word of field f.
    static int Info(int item) => 1 + 4 * item;

    /// <summary>
    /// Seeds one adjustment item twice, keyed by display index and item selector: the 0x130016 info
    /// reply (type, flags, default, min, max, step) and the 0x130009 reply that holds the current
    /// value. Type 0 marks items that must read back as not adjustable. For bit-vector items, the
    /// default, min and max slots carry the supported modes, the supported-temp modes and the
    /// default mode.
    /// </summary>
    static string Adjust(int index, int item, int type, int flags, int def, int min, int max, int step, int current) =>
        $"seed 0x130016 index={index} sel={item} u32=48,{type},{flags},{def},{min},{max},{step}\n" +
        $"seed 0x130009 index={index} sel={item} u32=8,{current}";

    [Fact]
    public void CrtGeometryLimitsDdcAndResolutions()
    {
        // Each U32 call puts 4 * n in word 0 (101 words give 404). Info(5) is word 21, so 50, 0,
        // 100 and 2 go into words 21 to 24 and come back as default, min, max and step. The
        // current value 44 sits in word 6 of the 0x130002 reply.
        var crt = Feature<IDEMDeviceCRTSettings_0601>(
            $"seed 0x130000 index={Crt} u32=32,1,1600,1200,0x40020,0",    // caps: horizontal position, horizontal sync
            $"seed 0x130001 index={Crt} " + U32(101, 0, 404, Info(5), 50, Info(5) + 1, 0, Info(5) + 2, 100, Info(5) + 3, 2, Info(17), 1),
            $"seed 0x130002 index={Crt} " + U32(26, 0, 104, 6, 44, 18, 2, 20, 1),
            $"seed 0x130004 index={Crt} " + U32(74, 0, 296, 1, 1, 4, 0x656B6146, 68, 1600, 69, 1200, 70, 85),
            "seed 0x120009 index=1 sel=0 u32=24,1,1024,768,60,0",
            "seed 0x120009 index=1 sel=1 u32=24,1,1280,1024,75,0");

        var info = new CRTInfoStruct();
        Assert.Equal(0, crt.GetCRTDisplayDataAndInfo(0, Crt, ref info));
        // The asserted 44, 50, 0, 100, 2 are exactly the seeded config and info words.
        Assert.Equal(new[] { 44, 50, 0, 100, 2 }, new[] { info.ScreenPosHorizontal.CurrentValue, info.ScreenPosHorizontal.DefaultValue,
            info.ScreenPosHorizontal.MinValue, info.ScreenPosHorizontal.MaxValue, info.ScreenPosHorizontal.Step });
        // Vertical position is not in the caps word, so it stays not adjustable, even though its
        // struct slot exists.
        Assert.True(info.ScreenPosHorizontal.Adjustable && info.HorizontalSync.Adjustable && !info.ScreenPosVertical.Adjustable);
        Assert.True(info.HorizontalSync.CurrentValue && info.HorizontalSync.DefaultValue && info.CompositeSync.CurrentValue);

        // Only the fields changed here should differ after the Set; horizontal sync is left alone
        // and must survive the write.
        info.ScreenPosHorizontal.CurrentValue = 30;
        info.CompositeSync.CurrentValue = false;
        // The Set writes through the val mapping of the 0x130012/0x130013 pair, and the Get that
        // follows reads what was written.
        Assert.Equal(0, crt.SetCRTDisplayDataAndInfo(0, Crt, info));
        Assert.Equal(0, crt.GetCRTDisplayDataAndInfo(0, Crt, ref info));
        Assert.Equal(30, info.ScreenPosHorizontal.CurrentValue);
        Assert.True(info.HorizontalSync.CurrentValue);
        Assert.False(info.CompositeSync.CurrentValue);

        var limits = new CRTDisplayLimitsInfoStruct { MaxResolutionX = 1280, MaxResolutionY = 1024, MaxRefreshRate = 75, UsePRIRETIAOverride = 1 };
        Assert.Equal(0, crt.SetCRTDisplayLimitsInfo(0, Crt, limits));
        // The limits struct goes in by value and comes out through out, and the whole struct must
        // compare equal, UsePRIRETIAOverride included.
        Assert.Equal(0, crt.GetCRTDisplayLimitsInfo(0, Crt, out CRTDisplayLimitsInfoStruct back));
        Assert.Equal(limits, back);

        var ddc = new CRTDDCStruct();
        // The DDC name and the maximum values come from the 0x130004 device reply: words 68, 69
        // and 70 hold 1600, 1200 and 85.
        Assert.Equal(0, crt.GetCRTDDCInfo(0, Crt, ref ddc));
        Assert.True(ddc.Supported);
        Assert.Equal(("Fake", 1600, 1200, 85), (ddc.DisplayName, ddc.MaxResolutionX, ddc.MaxResolutionY, ddc.MaxRefreshRate));

        // Modes come from the 0x120009 replies for controller 1, one per enumeration index, in
        // selector order.
        Assert.Equal(0, crt.GetCRTControllerSupportedResolution(0, 1, new[] { -1 }, out CRTControllerResolutionInfoStruct[] modes));
        Assert.Equal(new[] { "1024x768@60", "1280x1024@75" }, modes.Select(m => $"{m.ResolutionX}x{m.ResolutionY}@{m.RefreshRate}"));
    }

    [Fact]
    public void ControllerResolutionListEndsAtATinyModeAndIsMinusOneWhenEmpty()
    {
        // The tiny 16x16 mode at selector 1 sits between two ordinary modes.
        var crt = Feature<IDEMDeviceCRTSettings_0601>(
            "seed 0x120009 index=1 sel=0 u32=24,1,800,600,60,0",
            "seed 0x120009 index=1 sel=1 u32=24,1,16,16,60,0",
            "seed 0x120009 index=1 sel=2 u32=24,1,1024,768,60,0");

        // The tiny mode is kept and ends the list; the mode after it is never asked for.
        Assert.Equal(0, crt.GetCRTControllerSupportedResolution(0, 1, new[] { -1 }, out CRTControllerResolutionInfoStruct[] modes));
        // 800 and 16 only: enumeration stops after the tiny mode, so 1024x768 at selector 2 never
        // appears.
        Assert.Equal(new[] { 800, 16 }, modes.Select(m => m.ResolutionX));
        // A controller without views gives -1 and an empty list; an invalid controller index -6.
        Assert.Equal(-1, crt.GetCRTControllerSupportedResolution(0, 2, new[] { -1 }, out modes));
        // An empty controller yields an empty array, not null, together with -1.
        Assert.Empty(modes);
        Assert.Equal(-6, crt.GetCRTControllerSupportedResolution(0, -2, new[] { -1 }, out modes));
    }

    [Fact]
    public void TvItemsEchoAndFilterItemsFollowTheOutputType()
    {
        // Info(3) is word 13, which gives contrast default 50 and, two words on, max 100. Words 4,
        // 10, 11 and 17 of the config reply give contrast 60, S-Video filter 5, composite filter 6
        // and pass-through 1.
        var tv = Feature<IDEMDeviceTVSettings_0601>(
            $"seed 0x130000 index={Tv} u32=32,4,1024,768,0x20608,0",      // caps: contrast, both filters, pass-through
            $"seed 0x130001 index={Tv} " + U32(101, 0, 404, Info(3), 50, Info(3) + 2, 100, Info(9) + 2, 8, Info(10) + 2, 8),
            $"seed 0x130002 index={Tv} " + U32(26, 0, 104, 4, 60, 10, 5, 11, 6, 17, 1),
            $"seed 0x130010 index={Tv} u32=24,1");                        // S-Video output

        var info = new TVInfoStruct();
        Assert.Equal(0, tv.GetTVDisplayDataAndInfo(0, Tv, ref info));
        // SuppportedRangeBitVector reads 100, the value seeded in the max slot at Info(3) + 2.
        Assert.Equal((60, 50, 100), (info.Contrast.CurrentValue, info.Contrast.DefaultValue, info.Contrast.SuppportedRangeBitVector));
        Assert.True(info.Contrast.Adjustable && info.FilterControlComp.Adjustable && info.MultimediaPassThru.CurrentValue);
        // The output is S-Video (0x130010 word 1 is 1), so the S-Video filter cannot be adjusted,
        // even though the caps allow both filters.
        Assert.False(info.FilterControlSVideo.Adjustable);

        info.Contrast.CurrentValue = 70;
        info.MultimediaPassThru.CurrentValue = false;
        Assert.Equal(0, tv.SetTVDisplayDataAndInfo(0, Tv, info));
        Assert.Equal(0, tv.GetTVDisplayDataAndInfo(0, Tv, ref info));
        // The S-Video filter keeps its seeded 5 because it is not adjustable, and the composite
        // filter keeps 6 because it was not changed.
        Assert.Equal((70, 5, 6), (info.Contrast.CurrentValue, info.FilterControlSVideo.CurrentValue, info.FilterControlComp.CurrentValue));
        Assert.False(info.MultimediaPassThru.CurrentValue);

        // Component output: the composite filter is the one that cannot be adjusted.
        FakeDevice.Load(Pairs.Concat(new[] {
            $"seed 0x130000 index={Tv} u32=32,4,1024,768,0x600,0", $"seed 0x130001 index={Tv} u32=404",
            $"seed 0x130002 index={Tv} u32=104", $"seed 0x130010 index={Tv} u32=24,2" }).ToArray());
        // The same tv object now answers from the reloaded data, with output type 2.
        Assert.Equal(0, tv.GetTVDisplayDataAndInfo(0, Tv, ref info));
        Assert.True(info.FilterControlSVideo.Adjustable);
        Assert.False(info.FilterControlComp.Adjustable);
    }

    [Fact]
    public void Tv2ItemsEchoAndOnlyAdjustableItemsAreWritten()
    {
        // Dot crawl is not seeded, so the device answers "unsupported" for it.
        var tv2 = Feature<IDEMDeviceTV2Settings_0601>(
            Adjust(Tv, 4, 1, 0, 50, 0, 100, 1, 60),       // contrast
            Adjust(Tv, 14, 0, 0, 0, 0, 1, 1, 1),          // overscan: not adjustable
            Adjust(Tv, 10, 1, 0, 4, 0, 8, 1, 5),          // S-Video filter: adjustable, but the output is S-Video
            $"seed 0x130010 index={Tv} u32=24,1",
            $"seed 0x130004 index={Tv} " + U32(74, 0, 296, 1, 1, 4, 0x656B6146, 5, 0x565420, 68, 720, 69, 480, 70, 60));

        // Overscan has info type 0, and the S-Video filter is blocked by the S-Video output, so
        // both come back not adjustable.
        var info = new TV2InfoStruct();
        // Items the device does not report answer "unsupported"; that first error becomes 0.
        Assert.Equal(0, tv2.GetTV2DisplayDataAndInfo(0, Tv, ref info));
        Assert.Equal((60, 50, 100, true), (info.Contrast.CurrentValue, info.Contrast.DefaultValue, info.Contrast.SuppportedRangeBitVector, info.Contrast.Adjustable));
        Assert.False(info.Overscan.Adjustable);
        Assert.False(info.FilterControlSVideo.Adjustable);
        Assert.False(info.DotCrawl.Adjustable);

        // All three fields are changed, but only contrast is adjustable.
        info.Contrast.CurrentValue = 75;
        info.Overscan.CurrentValue = 0;
        info.FilterControlSVideo.CurrentValue = 7;
        Assert.Equal(0, tv2.SetTV2DisplayDataAndInfo(0, Tv, info));
        Assert.Equal(0, tv2.GetTV2DisplayDataAndInfo(0, Tv, ref info));
        // Overscan stays 1 and the S-Video filter stays 5: the Set writes only adjustable items.
        Assert.Equal((75, 1, 5), (info.Contrast.CurrentValue, info.Overscan.CurrentValue, info.FilterControlSVideo.CurrentValue));

        var limits = new TV2DisplayLimitsInfoStruct { MaxResolutionX = 720, MaxResolutionY = 576, MaxRefreshRate = 50 };
        Assert.Equal(0, tv2.SetTV2DisplayLimitsInfo(0, Tv, limits));
        // Unlike the CRT limits call, this Get takes a ref struct, so it is created first.
        var back = new TV2DisplayLimitsInfoStruct();
        Assert.Equal(0, tv2.GetTV2DisplayLimitsInfo(0, Tv, ref back));
        Assert.Equal(limits, back);

        var ddc = new TV2DDCStruct();
        Assert.Equal(0, tv2.GetTV2DDCInfo(0, Tv, ref ddc));
        // The name and size come from words 68 and 69 of the 0x130004 device reply, 720 and 480.
        // These are the DDC values and are not the limits just set.
        Assert.Equal(("Fake TV", 720, 480), (ddc.DisplayName, ddc.MaxResolutionX, ddc.MaxResolutionY));
    }

    [Fact]
    public void ColourItemsEchoAndHueThatCannotBeAdjustedStays()
    {
        // The temperature is seeded as adjustable at 6500, but the test never changes it, so it
        // must read back unchanged.
        var lines = new[] {
            Adjust(Crt, 23, 1, 0, 100, 0, 200, 1, 100),   // saturation
            Adjust(Crt, 24, 1, 0, 6500, 4000, 10000, 100, 6500),
            Adjust(Crt, 22, 0, 0, 0, -30, 30, 1, 5),      // hue: info type 0
            Adjust(Crt, 1, 1, 0, 0, -100, 100, 1, 0),     // brightness
            Adjust(Crt, 4, 1, 0, 100, 0, 200, 1, 100) };  // contrast
        // The 0601 colour feature covers saturation, temperature and hue; brightness and contrast
        // are only checked through 0912 below.
        var colour = Feature<IDEMDeviceCommon2Settings_0601>(lines);

        var c = new DeviceCommon2InfoStruct();
        Assert.Equal(0, colour.GetDeviceCommon2DisplayDataAndInfo(0, Crt, ref c));
        Assert.Equal((100, 0, 200, true), (c.Saturation.CurrentValue, c.Saturation.MinValue, c.Saturation.MaxValue, c.Saturation.Adjustable));
        // Info type 0 makes hue not adjustable, yet its min of -30 and current value of 5 are
        // still reported.
        Assert.Equal((5, -30, false), (c.Hue.CurrentValue, c.Hue.MinValue, c.Hue.Adjustable));
        c.Saturation.CurrentValue = 150;
        c.Hue.CurrentValue = 20;
        Assert.Equal(0, colour.SetDeviceCommon2DisplayDataAndInfo(0, Crt, c));
        Assert.Equal(0, colour.GetDeviceCommon2DisplayDataAndInfo(0, Crt, ref c));
        // The hue write of 20 is dropped, so hue stays 5.
        Assert.Equal((150, 6500, 5), (c.Saturation.CurrentValue, c.Temperature.CurrentValue, c.Hue.CurrentValue));

        IDEM dem = new ATIDEMGX();
        // A new ATIDEMGX still reads the saturation of 150 written through the first one.
        var colour2 = Host.Feature<IDEMDeviceCommon2Settings_0912>(dem);
        var c2 = new DeviceCommon2InfoStruct2();
        Assert.Equal(0, colour2.GetDeviceCommon2DisplayDataAndInfo(0, Crt, ref c2));
        Assert.Equal(150, c2.Saturation.CurrentValue);
        c2.Brightness.CurrentValue = -20;
        c2.Contrast.CurrentValue = 120;
        Assert.Equal(0, colour2.SetDeviceCommon2DisplayDataAndInfo(0, Crt, c2));
        Assert.Equal(0, colour2.GetDeviceCommon2DisplayDataAndInfo(0, Crt, ref c2));
        // Brightness accepts -20 here because the seeded range for item 1 is -100 to 100.
        Assert.Equal((-20, 120), (c2.Brightness.CurrentValue, c2.Contrast.CurrentValue));
    }

    [Fact]
    public void ColourPassesOnTheDevicesUnsupportedAnswer()
    {
        // Unlike the TV2 items, an item the device does not report is an error here (2: unsupported).
        var colour = Feature<IDEMDeviceCommon2Settings_0601>(Adjust(Crt, 23, 1, 0, 100, 0, 200, 1, 90));
        // Only saturation is seeded, so the other colour items get the device's "unsupported"
        // answer.
        var c = new DeviceCommon2InfoStruct();
        // The error 2 is returned, yet the reported items are still filled in: saturation reads
        // the seeded 90.
        Assert.Equal(2, colour.GetDeviceCommon2DisplayDataAndInfo(0, Crt, ref c));
        Assert.Equal(90, c.Saturation.CurrentValue);
        Assert.False(c.Temperature.Adjustable);
    }

    /// <summary>
    /// This test goes through the 0x130012/0x130013 pair, which maps Set data at byte 8 onto Get
    /// data at byte 24.
    /// </summary>
    [Fact]
    public void HdtvForceModesAndTroubleShootReadBackTheOverrideWord()
    {
        // Device config: caps force 720p, 1080i, 1080p, 720p50; caps ex 0x20 (force modes); 1080i forced.
        var hdtv = Feature<IDEMDeviceCommon2Settings_0601>($"seed 0x130012 index={Tv} u32=96,1,0,0x0F,0x20,0,0x02");

        // The seeded reply is six words: 96, 1, 0, 0x0F, 0x20, 0x02.
        Assert.Equal(0, hdtv.GetDeviceHDTVForceModeInfo(0, Tv, out DeviceCommon2HDTVModeInfoStruct[] f));
        // The list always has nine entries; how many are supported depends on the caps, here four.
        Assert.Equal(9, f.Length);
        Assert.Equal(("force720p", "60", true, false), (f[0].ForceModeName, f[0].RefreshRateName, f[0].Supported, f[0].Enabled));
        // 1080i is at index 1 and enabled from the seeded override, while index 4 falls outside
        // the 0x0F caps.
        Assert.True(f[1].Enabled && f[3].Supported && !f[4].Supported);
        f[0].Enabled = true;
        f[1].Enabled = false;
        // The Set rewrites the override word, and the following Get reads back the flipped flags.
        Assert.Equal(0, hdtv.SetDeviceHDTVForceModeInfo(0, Tv, f));
        Assert.Equal(0, hdtv.GetDeviceHDTVForceModeInfo(0, Tv, out f));
        Assert.True(f[0].Enabled);
        Assert.False(f[1].Enabled);
        // A display whose config the driver cannot read is left unwritten and gets the read's error.
        Assert.Equal(2, hdtv.SetDeviceHDTVForceModeInfo(0, Crt, f));
        // Crt has no 0x130012 seed, so both the Get and the Set return 2, and the Set is never
        // written.
        Assert.Equal(2, hdtv.GetDeviceHDTVForceModeInfo(0, Crt, out f));

        IDEM dem = new ATIDEMGX();
        var common = Host.Feature<IDEMDeviceCommonSettings_0601>(dem);
        var t = new DeviceTroubleShootInfoStruct { Force720 = false, Force1080 = true };
        // The trouble-shoot Set writes into the same override word the force-mode calls use.
        Assert.Equal(0, common.SetDeviceTroubleShootInfo(0, Tv, t));
        t = new DeviceTroubleShootInfoStruct();
        Assert.Equal(0, common.GetDeviceTroubleShootInfo(0, Tv, ref t));
        // The Enabled flags come from the caps, which are still 0x0F with force-mode support; the
        // Force values come from the word just written.
        Assert.Equal((true, true, false, true), (t.Force720Enabled, t.Force1080Enabled, t.Force720, t.Force1080));
    }

    [Fact]
    public void WithoutTheForceModeCapNothingIsSupportedOrEnabled()
    {
        // The caps-ex word is 0 here, not 0x20.
        var hdtv = Feature<IDEMDeviceCommon2Settings_0601>($"seed 0x130012 index={Tv} u32=96,1,0,0x0F,0,0,0x03");
        Assert.Equal(0, hdtv.GetDeviceHDTVForceModeInfo(0, Tv, out DeviceCommon2HDTVModeInfoStruct[] f));
        // Without that cap, all nine entries come back blank, with null names, even though the
        // override word 0x03 has bits set.
        Assert.All(f, m => Assert.False(m.Supported || m.Enabled || m.ForceModeName != null));

        IDEM dem = new ATIDEMGX();
        var common = Host.Feature<IDEMDeviceCommonSettings_0601>(dem);
        var t = new DeviceTroubleShootInfoStruct { Force720 = true };
        // The Get clears the Force720 passed in as true, so the ref input is replaced, not merged.
        Assert.Equal(0, common.GetDeviceTroubleShootInfo(0, Tv, ref t));
        // Crt has no device config seed, so the device's error 2 is returned.
        Assert.False(t.Force720Enabled || t.Force720 || t.Force1080);
        // A display whose device config the device does not report: the error comes back.
        Assert.Equal(2, common.GetDeviceTroubleShootInfo(0, Crt, ref t));
    }

    [Fact]
    public void CustomizedModesAddListDeleteAndXdtvModes()
    {
        // The 0x20 in the last caps word is what makes GetCustomizedModeSupport report true. Slot
        // 0 starts empty, with 3 more modes allowed, and the 0x13002C reply holds two XDTV modes.
        var common = Feature<IDEMDeviceCommonSettings_0601>(
            $"seed 0x130000 index={Crt} u32=32,1,1600,1200,0,0x20",
            $"seed 0x13002E index={Crt} sel=0 u32=68,0,0,0,0,0,0,3",      // slot 0 empty; 3 more allowed
            $"seed 0x130022 index={Crt}",
            $"seed 0x13002C index={Tv} u32=336,2,0,0,1,0,1280,720,60,0,0,0,2,0,1920,1080,30");
        IDEM dem = new ATIDEMGX();
        var common0805 = Host.Feature<IDEMDeviceCommonSettings_0805>(dem);
        // This mode is checked, added, listed and deleted in turn below.
        var m = new DisplayCustomizedModeStruct { ModeWidth = 1152, ModeHeight = 864, BaseModeWidth = 1280, BaseModeHeight = 1024, RefreshRate = 75, ModeFlag = 1 };

        bool supported = false;
        Assert.Equal(0, common.GetCustomizedModeSupport(0, Crt, ref supported));
        Assert.True(supported);
        Assert.Equal(0, common.ValidDisplayCustomizedMode(0, Crt, m));
        Assert.Equal(0, common.AddDisplayCustomizedMode(0, Crt, m));
        // The pair has only one slot, so the list holds just the mode added above.
        Assert.Equal(0, common.GetDisplayCustomizedMode(0, Crt, out DisplayCustomizedModeStruct[] list));
        Assert.Equal(new[] { m }, list);
        // The 0805 variant also returns the free count, 3, taken from the seeded slot reply.
        Assert.Equal(0, common0805.GetDisplayCustomizedMode(0, Crt, out list, out int free));
        Assert.Equal((m, 3), (list.Single(), free));

        Assert.Equal(0, common.DeleteDisplayCustomizedMode(0, Crt, 0));
        // After the delete, the 0601 call returns -1 with an empty array, while the 0805 call
        // below returns -1 with a null list and 0 free.
        Assert.Equal(-1, common.GetDisplayCustomizedMode(0, Crt, out list));
        Assert.Empty(list);
        Assert.Equal(-1, common0805.GetDisplayCustomizedMode(0, Crt, out list, out free));
        Assert.Null(list);
        Assert.Equal(0, free);

        Assert.Equal(0, common.GetXDTVModeListInfo(0, Tv, out DisplayXDTVModeDataStruct[] xdtv));
        // Each entry reads scan mode, X, Y and refresh rate in turn from the 336-byte reply.
        Assert.Equal(new[] { "1:1280x720@60", "2:1920x1080@30" }, xdtv.Select(x => $"{x.ScanMode}:{x.XRes}x{x.YRes}@{x.RefreshRate}"));
    }

    [Fact]
    public void AdjustmentsOptionsAndBitVectorModesEcho()
    {
        // These enum values are used both as item selectors in the seeds and as feature ids in the
        // calls.
        int dither = (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_DITHERDEPTH, eldn = (int)Constants.DEMDI_DISPLAYOPTION.DI_ELDNSUPPORT;
        int mvpu = (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUVPUDISPLAYMODEENABLE;
        // Dither is a range item with flag 1, which reads back as ModeChangeRequired. The mvpu
        // item has type 2 and its slots carry 3, 1, 1; word 10 = 1024 and word 11 = 768 fill
        // controller 1's 0x120011 mode reply.
        var common3 = Feature<IDEMDeviceCommon3Settings_0601>(
            Adjust(Crt, dither, 1, 1, 0, 0, 2, 1, 0),     // range, needs a mode set
            Adjust(Crt, mvpu, 2, 1, 3, 1, 1, 0, 1),       // bit vector: supported 3, supported temp 1, default 1
            "seed 0x120011 index=1 " + U32(28, 0, 112, 10, 1024, 11, 768));

        Assert.Equal(0, common3.SetDisplayAdjustFeatureSettings(0, 1, Crt, dither, 2, true));
        var a = new DisplayAdjustDataStruct();
        Assert.Equal(0, common3.GetDisplayAdjustFeatureSettings(0, 1, Crt, dither, ref a));
        // Support, mode-change, 0 to 2 and current 2 all echo the seed and the value set.
        Assert.Equal((true, true, 0, 2, 2), (a.Support, a.ModeChangeRequired, a.MinValue, a.MaxValue, a.CurrentValue));

        Assert.Equal(0, common3.SetDisplayOptionFeatureSettings(0, 1, Crt, eldn, true, false));
        var o = new DisplayOptionDataStruct();
        Assert.Equal(0, common3.GetDisplayOptionFeatureSettings(0, 1, Crt, eldn, ref o));
        // ELDN was set to enabled with no mode change, and it is not reported as temporarily out
        // of function.
        Assert.True(o.FeatureSupported && o.FeatureEnabled && !o.ModeChangeRequired && !o.FeatureTemporyNotFunction);

        IDEM dem = new ATIDEMGX();
        var bits = Host.Feature<IDEMDeviceCommon3Settings_0706>(dem);
        Assert.Equal(0, bits.SetDisplayAdjustmentBitVectorSettings(0, 1, Crt, mvpu, 2, true));
        var d = new DisplayModeDataStruct();
        Assert.Equal(0, bits.GetDisplayAdjustmentBitVectorSettings(0, 1, Crt, mvpu, ref d));
        // The default, min and max slots came back as ModesSupported 3, ModesSupportedTemp 1 and
        // ModeDefault 1, and ModeCurrent is the 2 just set.
        Assert.Equal((2, true, 3, 1, 1), (d.ModeCurrent, d.ModeChangeRequired, d.ModesSupported, d.ModesSupportedTemp, d.ModeDefault));
    }

    [Fact]
    public void OnlyListedFeaturesAndMatchingInfoTypesAreServed()
    {
        int dither = (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_DITHERDEPTH;
        // Contrast is seeded here, so DEM_E_FAIL below comes from the feature-list check and not
        // from a missing device answer.
        var common3 = Feature<IDEMDeviceCommon3Settings_0601>(Adjust(Crt, dither, 1, 0, 0, 0, 2, 1, 1), Adjust(Crt, 4, 1, 0, 50, 0, 100, 1, 50));
        int fail = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
        var a = new DisplayAdjustDataStruct();
        var o = new DisplayOptionDataStruct();
        // Contrast (4) is not among the generic adjustments, nor option 4 among the options: no driver call.
        Assert.Equal(fail, common3.GetDisplayAdjustFeatureSettings(0, 1, Crt, 4, ref a));
        Assert.Equal(fail, common3.SetDisplayAdjustFeatureSettings(0, 1, Crt, 4, 60, false));
        Assert.Equal(fail, common3.GetDisplayOptionFeatureSettings(0, 1, Crt, 4, ref o));
        // An option the device does not answer: its "unsupported" comes back, the option unsupported.
        Assert.Equal(2, common3.GetDisplayOptionFeatureSettings(0, 1, Crt, (int)Constants.DEMDI_DISPLAYOPTION.DI_ADJUSTMENTEXALLOWED, ref o));
        // The option comes back unsupported, and the error 2 is returned with it.
        Assert.False(o.FeatureSupported);

        // The bit-vector API asked about a range item: DEM_E_DI_INFORANGE.
        IDEM dem = new ATIDEMGX();
        // bits is taken before the reload below and then reads the reloaded data.
        var bits = Host.Feature<IDEMDeviceCommon3Settings_0706>(dem);
        var d = new DisplayModeDataStruct();
        // The MVPU display-mode item is seeded with type 1, a range type, so the bit-vector call
        // rejects it.
        FakeDevice.Load(Pairs.Concat(new[] { Adjust(Crt, (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUDISPLAYMODEENABLE, 1, 0, 0, 0, 1, 1, 0) }).ToArray());
        Assert.Equal((int)Constants.DEMReturnedErrorCode.DEM_E_DI_INFORANGE,
            bits.GetDisplayAdjustmentBitVectorSettings(0, 1, Crt, (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUDISPLAYMODEENABLE, ref d));
    }
}

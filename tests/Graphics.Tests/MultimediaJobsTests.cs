using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;
using static Host;

// Multi-GPU, very large desktop, overlay and video adjustments,
// deinterlacing and video-quality features, from the host's start (ATIDEMGX, GetIDEMI) through the XP
// driver family to the device stand-in. Each test gives the stand-in all the lines these jobs read: the
// shipped data without the multi-GPU block (a plain adapter that answers none of these escapes) plus its own.
public class MultimediaJobsTests
{
    /// <summary>
    /// These keys match the shipped adapter's two entries, which the tests see as DEM indices 0 and
    /// 1. A secondary or participant is found only when its path matches one of them, as the test
    /// with the altered key shows.
    /// </summary>
    const string Path0 = @"System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A1}\0000";
    const string Path1 = @"System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A1}\0001";
    const int Unsupported = 0xA00002;

    // Multi-GPU status (state, max FB size at +320) and the caps (masters, secondaries, paths 0 and 2).
    static string MvpuStatus(int state) => Seed("0x400134", 360, 0, new[] { 360 }, 320, new[] { state, 256, 16, 1, 0, 128, 4 });
    /// <summary>
    /// The caps put Path0 at +16 and the given path at +528. With Path1 the secondary resolves to
    /// DEM index 1; with an unmatched key none does, and the feature reports no support.
    /// </summary>
    static string MvpuCaps(string path2) => Seed("0x400135", 1040, 0, new[] { 1040, 2, 1, 4 }, 16, Path0, 528, path2);
    /// <summary>
    /// A set whose int at +4 is 2 copies its int at +8 to +312 of the status reply, and that int's
    /// low byte to +322, the third byte of the state at +320. A byte of 4 there turns state 1 into
    /// 0x40001, which the link test reads back.
    /// </summary>
    const string MvpuPair = "pair get=0x400134 set=0x400134 setif=in:+4:4=2 val=in:+8:4>out:+312,in:+8:1>out:+322";

    /// <summary>
    /// These are three more adapters on buses 2, 3 and 4, each with one attached display, so that
    /// the secondaries in QuadCaps resolve to DEM indices 2, 3 and 4. Without them only bus 1
    /// exists.
    /// </summary>
    static readonly string[] QuadAdapters =
    {
        @"adapter bus=2 pnp=PCI\VEN_FFFF&DEV_0002&SUBSYS_00000000&REV_00\4&2&0&0010 drv=0001",
        @"adapter bus=3 pnp=PCI\VEN_FFFF&DEV_0003&SUBSYS_00000000&REV_00\4&3&0&0018 drv=0002",
        @"adapter bus=4 pnp=PCI\VEN_FFFF&DEV_0004&SUBSYS_00000000&REV_00\4&4&0&0020 drv=0003",
        @"display adapter=1 flags=attached mode=800x600x32@60 key=\Registry\Machine\System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A2}\0000",
        @"display adapter=2 flags=attached mode=800x600x32@60 key=\Registry\Machine\System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A3}\0000",
        @"display adapter=3 flags=attached mode=800x600x32@60 key=\Registry\Machine\System\CurrentControlSet\Control\Video\{00000000-0000-0000-0000-0000000000A4}\0000",
    };
    // One active combination: master at bus 1, secondaries at buses 2, 3, 4.
    static readonly string QuadCaps = Seed("0x400149", 4096, 0, new[] { 4096, 1, 0 }, 64, new[] { 576, 3 }, 64 + 40, new[] { 1 },
        64 + 72 + 32, new[] { 2 }, 64 + 136 + 32, new[] { 3 }, 64 + 200 + 32, new[] { 4 }, 64 + 520, new[] { 1 });

    /// <summary>
    /// The flags sit at +4, and 0x4 gives candidates. At +80 come a count of 2 and the ids 16 and
    /// 17. The participants' keys at +192 and +448 resolve to DEM adapters 0 and 1.
    /// </summary>
    static string Vld(int flags) => Seed("0x400139", 4288, 0, new[] { 4288, flags }, 80, new[] { 2, 16, 17 }, 192, Path0, 448, Path1);

    // MMACE component 0 as the overlay layout (six 32-byte items) and as the video layout (36-byte items).
    static string Overlay()
    {
        // The header holds 1 at +0 and the item count 6 at +28; items start at +32.
        var at = new List<object> { 0, new[] { 1 }, 28, new[] { 6 } };
        // Each 32-byte item holds its index, six floats (0, 100, 50, 1, then 50+i twice) and an
        // int 1 at +28 within the item. The tests read 100 as the maximum and the fifth float as
        // the current value, so item 2 starts at 52.
        for (int i = 0; i < 6; i++) at.AddRange(new object[] { 32 + 32 * i, new[] { i }, 36 + 32 * i, new[] { 0f, 100f, 50f, 1f, 50f + i, 50f + i }, 60 + 32 * i, new[] { 1 } });
        // The size is the header plus six items: 32 + 6 × 32 = 224 bytes, kept under component 0
        // (sel=0).
        return Seed("0xA00004 sel=0", 224, at.ToArray());
    }
    /// <summary>
    /// This applies only to a set of component 0. It copies the request's int at +8 to the reply's
    /// +0. For request entry i (32-byte stride from +36), it copies the index to reply item i's +0
    /// and the value at +44 to that item's current value at +52+32i. Entries therefore overwrite
    /// reply items by position, not by index.
    /// </summary>
    static string OverlayPair() => "pair get=0xA00004 set=0xA00005 sel=in:+4:4 if=in:+4:4=0 val=in:+8:4>out:+0," +
        string.Join(",", Enumerable.Range(0, 6).Select(i => $"in:+{36 + 32 * i}:4>out:+{32 + 32 * i},in:+{44 + 32 * i}:4>out:+{52 + 32 * i}"));
    static string Video()
    {
        var at = new List<object> { 0, new[] { 1 }, 28, new[] { 2 } };
        // Indices 0 and 8 are used; in the tests item 8 is the denoise value that also goes to the
        // registry.
        int[] items = { 0, 8 };
        // Items here are 36 bytes, and the second of the two ints at +60 sits at +64, where the
        // pair writes the enable flag.
        for (int i = 0; i < items.Length; i++) at.AddRange(new object[] { 32 + 36 * i, new[] { items[i] }, 36 + 36 * i, new[] { 0f, 100f, 50f, 1f, 40f, 40f }, 60 + 36 * i, new[] { 1, 1 } });
        // This size leaves room for the 64 entries that GetMMVideoAdjustInfo returns: 32 + 64 × 36
        // = 2336.
        return Seed("0xA00004 sel=0", 2336, at.ToArray());
    }
    /// <summary>
    /// This works like OverlayPair, but the reply stride is 36 and a third copy moves the request's
    /// enable flag at +48 to the item's +64. Four entries are covered, more than the two that the
    /// test sends.
    /// </summary>
    static string VideoPair() => "pair get=0xA00004 set=0xA00005 sel=in:+4:4 if=in:+4:4=0 val=in:+8:4>out:+0," +
        string.Join(",", Enumerable.Range(0, 4).Select(i => $"in:+{36 + 32 * i}:4>out:+{32 + 36 * i},in:+{44 + 32 * i}:4>out:+{52 + 36 * i},in:+{48 + 32 * i}:4>out:+{64 + 36 * i}"));
    // Deinterlacing (component 2): enabled, three methods, current and temporary method 3.
    static readonly string Deint = Seed("0xA00004 sel=2", 128, 0, new[] { 1, 3, 3, 3 }, 32, new[] { 1, 1, 1, 0, 3, 1, 2, 0, 4, 1, 3 });
    /// <summary>
    /// For a set of component 2, the request's method at +40 lands in the reply's current method at
    /// +8. The temporary method at +12 is never written, and the 16-byte properties from +32, with
    /// the method first, give 1, 3 and 4.
    /// </summary>
    const string DeintPair = "pair get=0xA00004 set=0xA00005 sel=in:+4:4 if=in:+4:4=2 val=in:+8:4>out:+0,in:+40:4>out:+8";
    const string VideoControlPair = "pair get=0xA00004 set=0xA00005 sel=in:+4:4 if=in:+4:4=7";

    /// <summary>
    /// The integer is stored as a string value in device 1's driver registry, where the
    /// video-quality feature looks up its ranges and values.
    /// </summary>
    static string Reg(string name, int value) => $"registry device=1 name={name} str={value}";

    // A seed line of a reply of the given size: zero but for (offset, int[] | float[] | string) pieces.
    static string Seed(string head, int size, params object[] at)
    {
        // Pieces come in (offset, value) pairs. A later piece overwrites an earlier one where they
        // overlap, and a piece that runs past size throws from CopyTo.
        byte[] b = new byte[size];
        for (int i = 0; i < at.Length; i += 2)
        {
            int off = (int)at[i];
            // Strings get no terminator of their own; the zero bytes that follow end them.
            if (at[i + 1] is string s) Encoding.ASCII.GetBytes(s).CopyTo(b, off);
            // Ints and floats take 4 bytes each from the offset, in the machine's byte order
            // through BitConverter.
            if (at[i + 1] is int[] w) for (int j = 0; j < w.Length; j++) BitConverter.GetBytes(w[j]).CopyTo(b, off + 4 * j);
            if (at[i + 1] is float[] f) for (int j = 0; j < f.Length; j++) BitConverter.GetBytes(f[j]).CopyTo(b, off + 4 * j);
        }
        // Trailing zeros are cut from the hex, while size keeps the full reply length. For
        // example, size 8 with only the int 5 at +0 gives size=8 hex=05 on a little-endian
        // machine.
        int n = b.Length;
        while (n > 0 && b[n - 1] == 0) n--;
        return $"seed {head} size={size} hex=" + BitConverter.ToString(b, 0, n).Replace("-", "");
    }

    static IDEM Start(params string[] lines)
    {
        // From a "# --- multi-GPU," header, mine stays set until the next "# --- " header. Keep
        // drops every line while mine is set, that header included, and keeps lines before any
        // header. This relies on Where calling keep once per line, in file order.
        bool mine = false;
        FakeDevice.Load(line => !(mine = line.StartsWith("# --- ") ? line.StartsWith("# --- multi-GPU,") : mine), lines);
        // The host object is created only after the test's data has been written and loaded.
        return new ATIDEMGX();
    }


    [Fact]
    public void MultiGpuLinksAndUnlinksTheSecondary()
    {
        // Status 1 with Path1 as secondary gives support, no link, master 0, secondary 1, and 256
        // from +324 as the frame-buffer maximum.
        var mvpu = Feature<IDEMMultiVPUSettings_0601>(Start(MvpuStatus(1), MvpuCaps(Path1), MvpuPair));
        var info = new MultiVPUInfoStruct();
        Assert.Equal(0, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.True(info.Supported);
        Assert.False(info.CurrentStatus);
        Assert.Equal(new[] { 1 }, info.PossibleSlaves);
        Assert.Equal(new[] { 0 }, info.PossibleMasters);
        Assert.Equal(256, info.MaxFBSize);

        info.CurrentStatus = true;
        info.CurrentSlaveIndex = 1;
        Assert.Equal(0, mvpu.SetMultiVPUInfo(0, ref info));
        // The set rewrites the struct that it is given, so Supported reads false until the next
        // get.
        Assert.False(info.Supported);
        Assert.Equal(0, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.True(info.CurrentStatus);
        Assert.Equal(1, info.CurrentSlaveIndex);
        Assert.Equal(0x40001, info.State);

        info.CurrentStatus = false;
        Assert.Equal(0, mvpu.SetMultiVPUInfo(0, ref info));
        Assert.Equal(0, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.False(info.CurrentStatus);
        // After unlinking, the get reports no secondary as -1.
        Assert.Equal(-1, info.CurrentSlaveIndex);
    }

    [Fact]
    public void MultiGpuNeedsTheCapsEscapeAndAKnownSecondary()
    {
        // The status answers but the caps escape is not supported: 2, with the raw status still copied.
        var mvpu = Feature<IDEMMultiVPUSettings_0601>(Start(MvpuStatus(1)));
        var info = new MultiVPUInfoStruct();
        Assert.Equal(2, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.False(info.Supported);
        Assert.Equal(1, info.State);

        // The secondary's path matches no adapter: no possible secondary, so not supported.
        mvpu = Feature<IDEMMultiVPUSettings_0601>(Start(MvpuStatus(1), MvpuCaps(Path0.Replace("A1", "B1")), MvpuPair));
        Assert.Equal(0, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.False(info.Supported);

        // Linking to a DEM index the caps do not list fails with 1 and leaves the link as it was.
        mvpu = Feature<IDEMMultiVPUSettings_0601>(Start(MvpuStatus(1), MvpuCaps(Path1), MvpuPair));
        info.CurrentStatus = true;
        info.CurrentSlaveIndex = 1;
        // The first link to 1 is valid, so the later refusal can be seen to leave it in place.
        mvpu.SetMultiVPUInfo(0, ref info);
        info.CurrentSlaveIndex = 7;
        Assert.Equal(1, mvpu.SetMultiVPUInfo(0, ref info));
        Assert.Equal(0, mvpu.GetMultiVPUInfo(0, ref info));
        Assert.True(info.CurrentStatus);
    }

    [Fact]
    public void QuadGpuReportsAndSetsTheCombination()
    {
        // The lines add the extra adapters, the 0x40014A reply, the caps, and a 648-byte status
        // reply whose pair copies the 576 bytes at +8 of a set into +16.
        var quad = Feature<IDEMQuadVPUSettings_0709>(Start(QuadAdapters.Concat(new[] { "seed 0x40014A u32=16", QuadCaps,
            Seed("0x400148", 648, 0, new[] { 648, 1 }), "pair get=0x400148 set=0x400148 setif=in:+4:4=2 val=in:+8:576>out:+16" }).ToArray()));
        var info = new QuadVPUInfoStruct();
        Assert.Equal(0, quad.GetQuadVPUInfo(0, "", ref info));
        // QuadCaps lists one combination, with its buses 2, 3 and 4 at 64-byte steps; QuadAdapters
        // turns those into DEM indices 2, 3 and 4.
        Assert.Equal(new[] { 2, 3, 4 }, info.PossibleSlaveCombinations.Single().AdapterIndexList);
        Assert.True(info.CurrentState);
        Assert.True(info.Supported);
        Assert.Equal(new[] { 2, 3, 4 }, info.CurrentSlaveIndexList);

        Assert.Equal(0, quad.SetQuadVPU(0, "", true, new List<int> { 2, 3, 4 }));
        var one = new SlaveComboStruct();
        // This queries the state of one combination, named by its list of indices.
        Assert.Equal(0, quad.GetQuadVPUStateInfo(0, "", new List<int> { 2, 3, 4 }, ref one));
        Assert.True(one.SubState);
        Assert.True(one.SubSupported);
    }

    [Fact]
    public void QuadGpuErrors()
    {
        // Secondaries at buses no adapter has (only the two displays of bus 1): the combination is dropped
        // (-13), and reading the current one from the then empty list ends in -100; enabling with no
        // secondaries: -15; a driver without the admin-info-ext escape: not supported.
        var quad = Feature<IDEMQuadVPUSettings_0709>(Start("seed 0x40014A u32=16", QuadCaps));
        var info = new QuadVPUInfoStruct();
        Assert.Equal(-100, quad.GetQuadVPUInfo(0, "", ref info));
        Assert.Empty(info.PossibleSlaveCombinations);
        Assert.Equal(-15, quad.SetQuadVPU(0, "", true, new List<int>()));
        // The caps are loaded alone this time, without the 0x40014A reply.
        quad = Feature<IDEMQuadVPUSettings_0709>(Start(QuadCaps));
        Assert.Equal(-16, quad.GetQuadVPUInfo(0, "", ref info));    // DEM_NOT_SUPPORTED
    }

    [Fact]
    public void VeryLargeDesktopSpansTwoParticipants()
    {
        // This set escape (0x400138) differs from the get. It copies 72 bytes from +8 of the
        // request to +8 of the reply, ending at +80 where the candidate list starts, so a set
        // leaves the candidates intact.
        var vld = Feature<IDEMVeryLargeDesktopSettings_0601>(Start(Vld(0x5), "pair get=0x400139 set=0x400138 val=in:+8:72>out:+8"));
        var v = new VeryLargeDesktopInfoStruct();
        Assert.Equal(0, vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out int[] ids, out string[] guids, out int[] parts, ref v));
        Assert.Equal(new[] { 16, 17 }, ids);
        Assert.Equal(new[] { 0, 1 }, parts);
        Assert.True(v.Supported);
        Assert.False(v.CurrentStatus);

        v.CurrentStatus = true;
        v.Mode = 1;
        v.CurrentParticipants = new[] { 0, 1 };
        Assert.Equal(0, vld.SetVeryLargeDesktopInfo(0, ids, guids, ref v));
        // As with the multi-GPU set, the struct comes back with Supported false.
        Assert.False(v.Supported);
        Assert.Equal(0, vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out ids, out guids, out parts, ref v));
        Assert.True(v.CurrentStatus);
        Assert.Equal(1, v.Mode);
        Assert.Equal(new[] { 0, 1 }, v.CurrentParticipants);
        Assert.True(vld.IsCurrentModeVeryLargeDesktopMode(0));
    }

    [Fact]
    public void VeryLargeDesktopRules()
    {
        var vld = Feature<IDEMVeryLargeDesktopSettings_0601>(Start(Vld(0x5), "pair get=0x400139 set=0x400138 val=in:+8:72>out:+8"));
        var v = new VeryLargeDesktopInfoStruct();
        vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out int[] ids, out string[] guids, out int[] parts, ref v);
        // One participant: spanning is reported off although the mode is set.
        v.CurrentStatus = true;
        v.Mode = 1;
        v.CurrentParticipants = new[] { 1 };
        vld.SetVeryLargeDesktopInfo(0, ids, guids, ref v);
        vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out ids, out guids, out parts, ref v);
        Assert.Equal(new[] { 1 }, v.CurrentParticipants);
        Assert.False(v.CurrentStatus);
        // Switching off sends the disabled mode only.
        v.CurrentStatus = false;
        vld.SetVeryLargeDesktopInfo(0, ids, guids, ref v);
        vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out ids, out guids, out parts, ref v);
        Assert.Equal(0, v.Mode);
        Assert.False(vld.IsCurrentModeVeryLargeDesktopMode(0));

        // Without the candidates flag (0x4) there are no candidates and no support.
        vld = Feature<IDEMVeryLargeDesktopSettings_0601>(Start(Vld(0x1)));
        v = new VeryLargeDesktopInfoStruct();
        Assert.Equal(0, vld.GetVeryLargeDesktopInfoAndDriverCandidates(0, out ids, out guids, out parts, ref v));
        Assert.Empty(ids);
        Assert.False(v.Supported);
    }

    [Fact]
    public void OverlayAdjustmentsEchoAndLetTheApplicationDecide()
    {
        var overlay = Feature<IDEMMMOverlaySettings_0601>(Start(Overlay(), OverlayPair()));
        var items = new[] { new MMOverlaySetDataStruct { OverlayItemIndex = 0, CurrentValue = 70 }, new MMOverlaySetDataStruct { OverlayItemIndex = 1, CurrentValue = 30 } };
        Assert.Equal(0, overlay.SetMMOverlayAdjustData(0, items, true));
        bool lad = true;
        Assert.Equal(0, overlay.GetMMOverlayAdjustInfo(0, out MMOverlayDataStruct[] d, ref lad));
        Assert.False(lad);
        // Items 0 and 1 take the set values, while items 2 to 5 keep their seeded 50+i, that is 52
        // to 55.
        Assert.Equal(new[] { 70f, 30f, 52f, 53f, 54f, 55f }, d.Select(x => x.CurrentValue));
        Assert.Equal(100f, d[0].MaxValue);

        Assert.Equal(0, overlay.EnableLetApplicationDecideForOverlayAdjust(0));
        Assert.Equal(0, overlay.GetMMOverlayAdjustInfo(0, out d, ref lad));
        Assert.True(lad);
    }

    [Fact]
    public void VideoAdjustmentsEchoAndMirrorToTheRegistry()
    {
        IDEM dem = Start(Video(), VideoPair());
        var video = Feature<IDEMMMVideoSettings_1010>(dem);
        var bdf = new BDFDataStruct { BusNo = 1 };
        var items = new[] { new MMVideoSetDataStruct { VideoItemIndex = 0, CurrentValue = 70, Enabled = true }, new MMVideoSetDataStruct { VideoItemIndex = 8, CurrentValue = 65, Enabled = false } };
        Assert.Equal(0, video.SetMMVideoAdjustData(0, bdf, items, true));
        bool lad = true;
        Assert.Equal(0, video.GetMMVideoAdjustInfo(0, bdf, out MMVideoDataStruct[] d, ref lad));
        Assert.False(lad);
        // There are 64 entries whatever the item count; those after the two seeded items carry
        // index -1.
        Assert.Equal(64, d.Length);
        Assert.Equal(new[] { 70f, 65f }, d.Take(2).Select(x => x.CurrentValue));
        Assert.Equal(new[] { 0, 8, -1 }, d.Take(3).Select(x => x.VideoItemIndex));
        // Enabled=false went to the item's +64 and reads back as Enable 0.
        Assert.Equal(0u, d[1].Enable);
        // Item 8 (denoise) also went to the driver registry, where the video-quality feature reads it.
        var va = new DisplayVADataStruct();
        // Feature 2 of the video-quality interface is the one that reads the denoise value.
        Feature<IDEMDeviceLCDRtcSettings_0601>(dem).GetDisplayVAFeatureSettings(0, 0, 0, 2, ref va);
        Assert.Equal(65, va.CurrentValue);
        // More entries than the 23 video properties are refused by both versions, and the driver keeps its values.
        var tooMany = new MMVideoSetDataStruct[24];
        Assert.Equal(-1, video.SetMMVideoAdjustData(0, bdf, tooMany, true));
        Assert.Equal(-1, Feature<IDEMMMVideoSettings_0804>(dem).SetMMVideoAdjustData(0, tooMany, true));
        Assert.Equal(0, video.GetMMVideoAdjustInfo(0, bdf, out d, ref lad));
        Assert.Equal(new[] { 70f, 65f }, d.Take(2).Select(x => x.CurrentValue));

        Assert.Equal(0, video.EnableLetApplicationDecideForVideoAdjust(0, bdf));
        Assert.Equal(0, video.GetMMVideoAdjustInfo(0, bdf, out d, ref lad));
        Assert.True(lad);
    }

    [Fact]
    public void AdjustmentsOnADeviceWithoutThem()
    {
        // The unsupported code passes through, yet with no adjustments counted all six entries are
        // converted (empty) and the application is left to decide.
        var overlay = Feature<IDEMMMOverlaySettings_0601>(Start());
        bool lad = false;
        Assert.Equal(Unsupported, overlay.GetMMOverlayAdjustInfo(0, out MMOverlayDataStruct[] d, ref lad));
        Assert.Equal(6, d.Length);
        Assert.True(lad);
        Assert.Equal(Unsupported, overlay.SetMMOverlayAdjustData(0, new MMOverlaySetDataStruct[1], true));
    }

    [Fact]
    public void DeinterlacingMethodEchoes()
    {
        var deint = Feature<IDEMMMDeIntLacingSettings_0601>(Start(Deint, DeintPair));
        // Method 4 is one of the seeded properties (1, 3, 4).
        Assert.Equal(0, deint.SetMMDeIntLacingData(0, 4, true));
        bool lad = true;
        Assert.Equal(0, deint.GetMMDeIntLacingInfo(0, out MMDeIntLacingDataStruct d, ref lad));
        Assert.Equal(4, d.CurrentMethod);
        // The pair never writes +12, so the temporary method stays 3.
        Assert.Equal(3, d.TemporaryMethod);
        Assert.Equal(new[] { 1, 3, 4 }, d.DeIntLacingProperties.Take(d.NoOfProperties).Select(p => p.DeIntMethod));
        Assert.False(lad);

        Assert.Equal(0, deint.EnableLetApplicationDecideForDeIntLacing(0));
        Assert.Equal(0, deint.GetMMDeIntLacingInfo(0, out d, ref lad));
        // Once the application decides, the current method reads -1, while lad is still false.
        Assert.Equal(-1, d.CurrentMethod);
        Assert.False(lad);
    }

    [Fact]
    public void DeinterlacingOnADeviceWithoutIt()
    {
        var deint = Feature<IDEMMMDeIntLacingSettings_1010>(Start());
        bool lad = true;
        // Unlike the overlay case, lad comes back false here and the property count stays 0.
        Assert.Equal(Unsupported, deint.GetMMDeIntLacingInfo(0, new BDFDataStruct { BusNo = 1 }, out MMDeIntLacingDataStruct d, ref lad));
        Assert.Equal(0, d.NoOfProperties);
        Assert.False(lad);
    }

    [Fact]
    public void DenoiseRoundTripsThroughTheDriverRegistry()
    {
        var lcd = Feature<IDEMDeviceLCDRtcSettings_0601>(Start(VideoControlPair,
            Reg("Denoise_NA", 0), Reg("Denoise_DE_MIN", 0), Reg("Denoise_DE_MAX", 100), Reg("Denoise_DEF", 50), Reg("Denoise", 50)));
        // Feature 2 (denoise) is set to 70, and VideoControlPair makes the driver accept it, so
        // the result is 0.
        Assert.Equal(0, lcd.SetDisplayVAFeatureSettings(0, 0, 0, 2, 70, false));
        var d = new DisplayVADataStruct();
        Assert.Equal(0, lcd.GetDisplayVAFeatureSettings(0, 0, 0, 2, ref d));
        Assert.True(d.Support);
        // Min, max and default come from the _DE_MIN, _DE_MAX and _DEF values, and current from
        // the plain name. A _NA of 0 keeps support.
        Assert.Equal(new[] { 0, 100, 50, 70 }, new[] { d.MinValue, d.MaxValue, d.DefaultValue, d.CurrentValue });
        Assert.False(d.FeatureTemporyNotFunction);
    }

    [Fact]
    public void FeatureSupportRules()
    {
        var lcd = Feature<IDEMDeviceLCDRtcSettings_0601>(Start(Reg("Detail_DE_MIN", 0), Reg("Detail_DE_MAX", 10), Reg("Detail_DEF", 5),
            Reg("Detail", 20), Reg("ColorVibrance_NA", 1), Reg("ColorVibrance_DE_MIN", 0), Reg("ColorVibrance_DE_MAX", 10),
            Reg("ColorVibrance_DEF", 5), Reg("ColorVibrance", 5), Reg("LRTCCoef", 250)));
        var d = new DisplayVADataStruct();
        // No registry values: not supported.
        lcd.GetDisplayVAFeatureSettings(0, 0, 0, 2, ref d);
        Assert.False(d.Support);
        // A current value outside min..max is flagged; an N/A value of 1 means not supported.
        d = new DisplayVADataStruct();
        // Feature 3 reads the Detail values, and the stored 20 lies above the maximum of 10.
        lcd.GetDisplayVAFeatureSettings(0, 0, 0, 3, ref d);
        Assert.True(d.Support);
        Assert.True(d.FeatureTemporyNotFunction);
        // Feature 4 reads ColorVibrance, whose _NA is 1.
        lcd.GetDisplayVAFeatureSettings(0, 0, 0, 4, ref d);
        Assert.False(d.Support);
        // LRTC: fixed range 100..200 and default 150; the stored 250 is out of range.
        d = new DisplayVADataStruct();
        // Feature 1 reads LRTCCoef in place of named range values.
        lcd.GetDisplayVAFeatureSettings(0, 0, 0, 1, ref d);
        Assert.Equal(new[] { 100, 200, 150, 250 }, new[] { d.MinValue, d.MaxValue, d.DefaultValue, d.CurrentValue });
        Assert.True(d.Support);
        Assert.True(d.FeatureTemporyNotFunction);
        // Without a pair for video control the driver refuses the set; the registry is written anyway.
        Assert.Equal(Unsupported, lcd.SetDisplayVAFeatureSettings(0, 0, 0, 1, 120, false));
        lcd.GetDisplayVAFeatureSettings(0, 0, 0, 1, ref d);
        Assert.Equal(120, d.CurrentValue);
    }
}

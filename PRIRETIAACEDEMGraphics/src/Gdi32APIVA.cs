/*
 * Declares the constants, enums and fixed-layout structs of a driver escape protocol reached
 * through the gdi32 ExtEscape call, plus typed import overloads and traced wrappers around them. A
 * caller builds a command struct that starts with a CWDDECMD header holding an opcode, then calls
 * the matching ExtEscapeX overload with the byte sizes of input and output. ExtEscapeX traces the
 * input when DemTracing.Enabled is set, calls the private ExtEscape import with the same
 * arguments, traces the result and output, and returns the raw int. Get requests pair
 * CWDDECMD_GETMMACEINFO with an info struct to fill; set requests pair a CWDDECMD_SETMMACEDATA_*
 * struct with a pointer-sized output slot. Every struct's marshaled layout must match the driver's
 * byte for byte, so field order, count, width and array lengths cannot change without breaking
 * calls.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    internal abstract partial class Gdi32APIVA
    {
        #region CONSTANT & DATA DEFINITIONS

        /// <summary>
        /// Base of every opcode and status below, each formed as this value plus a small offset;
        /// for example CWDDEVA_GETMMACEINFO is 0xA00000 + 0x4 = 0xA00004.
        /// </summary>
        internal const uint CWDDEVA__VA_OPCODE_GROUP = 0xA00000;
        internal const uint Control_Config_CWDDE32 = 0x7306;

        internal const uint CWDDEVA_VERSION_MAJOR = 0x1;
        internal const uint CWDDEVA_VERSION_MINOR = 0x0;
        /// <summary>
        /// The opcodes use offsets 0x1 to 0x6 and then 0x8; no opcode constant here uses offset
        /// 0x7.
        /// </summary>
        internal const uint CWDDEVA_SUPPORTED = (CWDDEVA__VA_OPCODE_GROUP + 0x1);
        internal const uint CWDDEVA_GETVERSION = (CWDDEVA__VA_OPCODE_GROUP + 0x2);
        internal const uint CWDDEVA_ENABLE_DRIVER = (CWDDEVA__VA_OPCODE_GROUP + 0x3);
        internal const uint CWDDEVA_GETMMACEINFO = (CWDDEVA__VA_OPCODE_GROUP + 0x4);
        internal const uint CWDDEVA_SETMMACEINPUT = (CWDDEVA__VA_OPCODE_GROUP + 0x5);
        internal const uint CWDDEVA_DISABLE_DRIVER = (CWDDEVA__VA_OPCODE_GROUP + 0x6);
        internal const uint CWDDEVA_MMD_SETMMACEINFO = (CWDDEVA__VA_OPCODE_GROUP + 0x8);

        //  VA CTM Return Status
        internal const uint CWDDEVA_OK = (CWDDEVA__VA_OPCODE_GROUP + 0x1);
        /// <summary>
        /// The status codes reuse the same offsets as the opcodes, so CWDDEVA_OK and
        /// CWDDEVA_SUPPORTED are both 0xA00001, and CWDDEVA_NOTSUPPORTED and CWDDEVA_GETVERSION are
        /// both 0xA00002. A value can be read as a status only where a status is expected.
        /// </summary>
        internal const uint CWDDEVA_NOTSUPPORTED = (CWDDEVA__VA_OPCODE_GROUP + 0x2);
        internal const uint CWDDEVA_ERR_BADINPUTSIZE = (CWDDEVA__VA_OPCODE_GROUP + 0x3);
        internal const uint CWDDEVA_ERR_BADOUTPUTSIZE = (CWDDEVA__VA_OPCODE_GROUP + 0x4);
        internal const uint CWDDEVA_ERR_BADINPUT = (CWDDEVA__VA_OPCODE_GROUP + 0x5);
        internal const uint CWDDEVA_ERR_BADOUTPUT = (CWDDEVA__VA_OPCODE_GROUP + 0x6);
        internal const uint CWDDEVA_NOTFOUND = (CWDDEVA__VA_OPCODE_GROUP + 0x7);
        /// <summary>
        /// Uses offset 0xA, which gives 0xA0000A. No other constant here has that value.
        /// </summary>
        internal const uint CWDDEVA_GETVIDEOCAPS = (CWDDEVA__VA_OPCODE_GROUP + 0xA);
        #endregion

        #region Enums and Structs
        /// <summary>
        /// Ids 0 to 5 name six properties. VIDEO_QUALITY_PROPERTY_SIZE (6) is a count, not a
        /// property, and it matches the six Adjustment and AdjustInput slots in ADJUSTINFOALL and
        /// ADJUSTINPUTALL and the SizeConst 6 in ADJUSTINFO.
        /// </summary>
        internal enum ADJUSTPROPERTY
        {
            PROPERTY_Brightness = 0,
            PROPERTY_Contrast = 1,
            PROPERTY_Hue = 2,
            PROPERTY_Saturation = 3,
            PROPERTY_Gamma = 4,
            PROPERTY_InvGamma = 5,
            VIDEO_QUALITY_PROPERTY_SIZE = 6
        };

        /// <summary>
        /// Ids 0 to 5 have the same numbers as in ADJUSTPROPERTY, so a value in that range means
        /// the same property under either enum. Ids 6 to 22 exist only in this enum.
        /// </summary>
        internal enum ADJUSTPROPERTY_VIDEO
        {
            PROPERTY_Brightness = 0,
            PROPERTY_Contrast = 1,
            PROPERTY_Hue = 2,
            PROPERTY_Saturation = 3,
            PROPERTY_Gamma = 4,
            PROPERTY_InvGamma = 5,
            PROPERTY_PullDown = 6,
            PROPERTY_TrueWhite = 7,
            PROPERTY_Denoise = 8,
            PROPERTY_Detail = 9,
            PROPERTY_ColorVibrance = 10,
            PROPERTY_Fleshtone = 11,
            PROPERTY_DynamicContrast = 12,
            PROPERTY_LRTC = 13,
            PROPERTY_FrameRateConv = 14,
            PROPERTY_BlueStretch = 15,
            PROPERTY_StaticGamma = 16,
            PROPERTY_DynamicRange = 17,
            PROPERTY_OverridePA = 18,
            PROPERTY_DemoMode = 19,
            PROPERTY_Deblocking = 20,
            PROPERTY_MosquitoNoiseRemoval = 21,
            PROPERTY_InternetVideo = 22,
            // Names the callers use: -1 marks an unused or unsupported slot, the VA_ADJUST_* are
            // the same properties as above (the ids MMVideoSettings_0804 maps to registry names).
            UNKNOWN_TYPE = -1,
            /// <summary>
            /// Each alias has the same underlying value as the property it names. Two case labels
            /// for the same value will not compile in one switch, and Enum.ToString on a shared
            /// value may return either name.
            /// </summary>
            VA_ADJUST_3_2_PULLDOWN = PROPERTY_PullDown,
            VA_ADJUST_NOISE_REDUCTION = PROPERTY_Denoise,
            VA_ADJUST_SHARPNESS = PROPERTY_Detail,
            /// <summary>
            /// The alias takes PROPERTY_ColorVibrance (10), not PROPERTY_Saturation (3), so casting
            /// 3 to this enum prints as PROPERTY_Saturation.
            /// </summary>
            VA_ADJUST_SATURATION = PROPERTY_ColorVibrance,
            VA_ADJUST_AV_PLAYBACK = PROPERTY_Fleshtone,
            VA_ADJUST_CONTRAST_ENHANCEMENT = PROPERTY_DynamicContrast,
            VA_ADJUST_LIVE_REAL_TIME_COLOR = PROPERTY_LRTC,
            VA_ADJUST_BLUE_STRETCH = PROPERTY_BlueStretch,
            VA_ADJUST_STATIC_GAMMA = PROPERTY_StaticGamma,
            VA_ADJUST_DYNAMIC_RANGE = PROPERTY_DynamicRange,
            VA_ADJUST_OVERRIDE_PA = PROPERTY_OverridePA,
            VA_ADJUST_DEMO_MODE = PROPERTY_DemoMode,
            VA_ADJUST_DEBLOCKING = PROPERTY_Deblocking,
            VA_ADJUST_MOSQUITO_NOISE_REMOVAL = PROPERTY_MosquitoNoiseRemoval,

            /// <summary>
            /// Used as the SizeConst of the adjustment arrays in ADJUSTINFOALL_VIDEO and
            /// ADJUSTINFO_VIDEO, and equal to the 64 fields of ADJUSTINPUTALL_VIDEO. Changing it
            /// changes the marshaled size of those structs.
            /// </summary>
            VIDEO_QUALITY_PROPERTY_SIZE = 64
        };

        /// <summary>
        /// Stored in the mmaceFlag field of both GETMMACEINFO and SETMMACEDATA. As an int-based
        /// enum it marshals as four bytes.
        /// </summary>
        internal enum MMACECOMPONENT
        {
            MMACE_ADJUSTMENT = 0x00,
            MMACE_OVERLAY_ADJUSTMENT = 0x01,
            MMACE_DEINTERLACING = 0x02,
            MMACE_VIDEOSOURCE = 0x03,
            MMACE_WMV = 0x04,
            MMACE_FULLSTREAM = 0x05,
            MMACE_VIDEO_CTRL = 0x06,
            MMACE_VIDEO_DATA = 0x07,
        };

        /// <summary>
        /// DEINT_METHOD_SIZE (6) counts methods 0 to 5 and matches the six DeIntProperty slots in
        /// DEINTINFOALL and the SizeConst 6 in DEINTINFO.
        /// </summary>
        internal enum DEINTMETHOD
        {
            METHOD_WEAVE = 0,
            METHOD_BOB = 1,
            METHOD_MEDIAN = 2,
            METHOD_ADAPTIVE = 3,
            METHOD_MOTIONADAPTIVE = 4,
            METHOD_VECTORADAPTIVE = 5,
            DEINT_METHOD_SIZE = 6
        };

        /// <summary>
        /// VS_SIZE (4) is the count of sources 0 to 3, not a source.
        /// </summary>
        internal enum VIDEOSOURCE
        {
            VS_AUTODETECT = 0,
            VS_VIDEOTV = 1,
            VS_DVD = 2,
            VS_HD = 3,
            VS_SIZE = 4
        };

        /// <summary>
        /// The five settings run 0 to 4, from performance to quality; WMV_QUALITY_SIZE (5) is their
        /// count.
        /// </summary>
        internal enum WMVQUALITY
        {
            WMV_BEST_PERFORMANCE = 0,
            WMV_GOOD_PERFORMANCE = 1,
            WMV_BALANCED = 2,
            WMV_GOOD_QUALITY = 3,
            WMV_BEST_QUALITY = 4,
            WMV_QUALITY_SIZE = 5
        };

        /// <summary>
        /// Four uints, 16 bytes. Every command struct below begins with this header, and its
        /// ulEscape32 is the value the wrappers pass to the tracer.
        /// </summary>
        internal struct CWDDECMD //Non platform Specific Command Header
        {
            internal uint ulSize;
            internal uint ulEscape32;
            internal uint ulIndex;
            internal uint ulDriverReserved;
        };

        /// <summary>
        /// Marshals as the 16-byte header followed by the 32-byte GETMMACEINFO, 48 bytes in all.
        /// The three get imports all take this same input type.
        /// </summary>
        internal struct CWDDECMD_GETMMACEINFO
        {
            /// <summary>
            /// Must stay the first field so that the header sits at offset 0 of the buffer the
            /// import sends.
            /// </summary>
            internal CWDDECMD cmd;
            internal GETMMACEINFO VAGetCommand;
        };

        /// <summary>
        /// Header plus SETMMACEDATA with no payload: 16 + 32 = 48 bytes.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
        }

        /// <summary>
        /// Header, set block and six adjustment inputs: 16 + 32 + 192 = 240 bytes.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
            internal ADJUSTINPUTALL DataInput;
        }

        /// <summary>
        /// Header, set block and 64 video inputs: 16 + 32 + 2048 = 2096 bytes.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
            internal ADJUSTINPUTALL_VIDEO DataInput;
        }

        /// <summary>
        /// Header, set block and one deinterlace input: 16 + 32 + 16 = 64 bytes.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA_DEINTINPUTALL
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
            internal DEINTINPUTALL DataInput;
        }

        /// <summary>
        /// Header, set block and control data: 16 + 32 + 124 = 172 bytes.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
            internal VIDEO_CONTROL_DATA DataInput;
        }

        /// <summary>
        /// Three uints plus five padding uints make 4 + 4 + 4 + 20 = 32 bytes, the same size as
        /// SETMMACEDATA.
        /// </summary>
        internal struct GETMMACEINFO
        {
            //
            // The platform independent MMACEINFO structure.
            //
            internal uint ulSize;
            internal MMACECOMPONENT mmaceFlag;
            internal uint ulCount;
            /// <summary>
            /// ByValArray places exactly SizeConst elements inline. An array whose length differs
            /// from SizeConst does not marshal, so the array must be created with five elements.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            internal uint[] ulPadding;
        };

        /// <summary>
        /// Four four-byte fields plus sixteen bytes of padding make 32 bytes. Compared with
        /// GETMMACEINFO, boEnable takes the place of one padding word.
        /// </summary>
        internal struct SETMMACEDATA
        {
            /* ======  The platform independent SETMMACEDATA structure. */
            internal uint ulSize;
            internal MMACECOMPONENT mmaceFlag;
            /// <summary>
            /// A bool field marshals by default as a four-byte Win32 BOOL, not one byte, which
            /// keeps the layout at 32 bytes.
            /// </summary>
            internal bool boEnable;
            internal uint ulCount;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            internal uint[] ulPadding;
        };

        /// <summary>
        /// 12 bytes: a uint, a four-byte bool and a four-byte enum.
        /// </summary>
        internal struct VIDEOSOURCEINFO
        {
            internal uint ulSize;
            internal bool boSupport;
            internal VIDEOSOURCE curVideoSrc;
        };

        /// <summary>
        /// 8 bytes: a uint and a four-byte enum.
        /// </summary>
        internal struct VIDEOSOURCEINPUT
        {
            internal uint ulSize;
            internal VIDEOSOURCE newVideoSrc;
        };

        /// <summary>
        /// Seven four-byte fields plus a four-byte bool: 32 bytes per entry. The struct has no
        /// fixed-size arrays, so it needs no allocation before marshaling.
        /// </summary>
        internal struct ADJUSTMENT
        {
            internal ADJUSTPROPERTY adjustProperty;
            internal float fMin;
            internal float fMax;
            internal float fDefault;
            internal float fStep;
            internal float fValue;
            internal float fTempValue;

            internal bool boSupport;
        };

        /// <summary>
        /// Same bytes as ADJUSTINFOALL, 224 in all, with the six entries as one array that must
        /// hold exactly six elements. The imports use the ALL form instead.
        /// </summary>
        internal struct ADJUSTINFO
        {
            internal bool boAdjustEnable;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal uint[] ulReserved;

            internal uint ulNumOfAdjustment;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal ADJUSTMENT[] adjustment;
        };

        /// <summary>
        /// Every field is four bytes wide or built from such fields, so Pack = 1 produces the same
        /// offsets as default packing. Total size is 4 + 24 + 4 + 6 × 32 = 224 bytes. A narrower
        /// field added here would not be padded.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ADJUSTINFOALL
        {
            internal bool boAdjustEnable;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal uint[] ulReserved;

            internal uint ulNumOfAdjustment;

            /// <summary>
            /// Six named fields stand in for a six-element array. Adjustment1 is the first slot, at
            /// offset 32.
            /// </summary>
            internal ADJUSTMENT Adjustment1;
            internal ADJUSTMENT Adjustment2;
            internal ADJUSTMENT Adjustment3;
            internal ADJUSTMENT Adjustment4;
            internal ADJUSTMENT Adjustment5;
            internal ADJUSTMENT Adjustment6;
        };

        /// <summary>
        /// 4 + 24 + 4 + 64 × 36 = 2336 bytes. The Adjustment array must be allocated with 64
        /// elements before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ADJUSTINFOALL_VIDEO
        {
            internal bool boAdjustEnable;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal uint[] ulReserved;

            internal uint ulNumOfAdjustment;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = (int)ADJUSTPROPERTY_VIDEO.VIDEO_QUALITY_PROPERTY_SIZE)]
            internal ADJUSTMENT_VIDEO[] Adjustment;
        };

        /// <summary>
        /// ADJUSTMENT plus a trailing ulEnable: 36 bytes, so it cannot take the place of ADJUSTMENT
        /// in a layout.
        /// </summary>
        internal struct ADJUSTMENT_VIDEO
        {
            internal ADJUSTPROPERTY_VIDEO adjustProperty;
            internal float fMin;
            internal float fMax;
            internal float fDefault;
            internal float fStep;
            internal float fValue;
            internal float fTempValue;

            internal bool boSupport;
            internal uint ulEnable;
        };

        /// <summary>
        /// Same layout and size as ADJUSTINFOALL_VIDEO, 2336 bytes, but with default packing, which
        /// gives the same offsets for these four-byte fields.
        /// </summary>
        internal struct ADJUSTINFO_VIDEO
        {
            internal bool boAdjustEnable;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal uint[] ulReserved;

            internal uint ulNumOfAdjustment;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = (int)ADJUSTPROPERTY_VIDEO.VIDEO_QUALITY_PROPERTY_SIZE)]
            internal ADJUSTMENT_VIDEO[] adjustment;
        };

        /// <summary>
        /// uint, enum, bool and float make 16 bytes, plus four reserved uints: 32 bytes.
        /// </summary>
        internal struct ADJUSTINPUT
        {
            internal uint ulSize;

            internal ADJUSTPROPERTY adjustProperty;
            internal bool boCommit;

            internal float fValue;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// Six 32-byte inputs, 192 bytes. The slots are numbered 1 to 6, while ADJUSTPROPERTY ids
        /// run 0 to 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ADJUSTINPUTALL
        {
            internal ADJUSTINPUT AdjustInput1;
            internal ADJUSTINPUT AdjustInput2;
            internal ADJUSTINPUT AdjustInput3;
            internal ADJUSTINPUT AdjustInput4;
            internal ADJUSTINPUT AdjustInput5;
            internal ADJUSTINPUT AdjustInput6;
        };

        /// <summary>
        /// 64 inputs of 32 bytes make 2048 bytes. These slots are numbered from 0 to 63, unlike the
        /// 1-based names in ADJUSTINPUTALL, and their count equals
        /// ADJUSTPROPERTY_VIDEO.VIDEO_QUALITY_PROPERTY_SIZE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ADJUSTINPUTALL_VIDEO
        {
            internal ADJUSTINPUT_VIDEO AdjustInput0;
            internal ADJUSTINPUT_VIDEO AdjustInput1;
            internal ADJUSTINPUT_VIDEO AdjustInput2;
            internal ADJUSTINPUT_VIDEO AdjustInput3;
            internal ADJUSTINPUT_VIDEO AdjustInput4;
            internal ADJUSTINPUT_VIDEO AdjustInput5;
            internal ADJUSTINPUT_VIDEO AdjustInput6;
            internal ADJUSTINPUT_VIDEO AdjustInput7;
            internal ADJUSTINPUT_VIDEO AdjustInput8;
            internal ADJUSTINPUT_VIDEO AdjustInput9;
            internal ADJUSTINPUT_VIDEO AdjustInput10;
            internal ADJUSTINPUT_VIDEO AdjustInput11;
            internal ADJUSTINPUT_VIDEO AdjustInput12;
            internal ADJUSTINPUT_VIDEO AdjustInput13;
            internal ADJUSTINPUT_VIDEO AdjustInput14;
            internal ADJUSTINPUT_VIDEO AdjustInput15;
            internal ADJUSTINPUT_VIDEO AdjustInput16;
            internal ADJUSTINPUT_VIDEO AdjustInput17;
            internal ADJUSTINPUT_VIDEO AdjustInput18;
            internal ADJUSTINPUT_VIDEO AdjustInput19;
            internal ADJUSTINPUT_VIDEO AdjustInput20;
            internal ADJUSTINPUT_VIDEO AdjustInput21;
            internal ADJUSTINPUT_VIDEO AdjustInput22;
            internal ADJUSTINPUT_VIDEO AdjustInput23;
            internal ADJUSTINPUT_VIDEO AdjustInput24;
            internal ADJUSTINPUT_VIDEO AdjustInput25;
            internal ADJUSTINPUT_VIDEO AdjustInput26;
            internal ADJUSTINPUT_VIDEO AdjustInput27;
            internal ADJUSTINPUT_VIDEO AdjustInput28;
            internal ADJUSTINPUT_VIDEO AdjustInput29;
            internal ADJUSTINPUT_VIDEO AdjustInput30;
            internal ADJUSTINPUT_VIDEO AdjustInput31;
            internal ADJUSTINPUT_VIDEO AdjustInput32;
            internal ADJUSTINPUT_VIDEO AdjustInput33;
            internal ADJUSTINPUT_VIDEO AdjustInput34;
            internal ADJUSTINPUT_VIDEO AdjustInput35;
            internal ADJUSTINPUT_VIDEO AdjustInput36;
            internal ADJUSTINPUT_VIDEO AdjustInput37;
            internal ADJUSTINPUT_VIDEO AdjustInput38;
            internal ADJUSTINPUT_VIDEO AdjustInput39;
            internal ADJUSTINPUT_VIDEO AdjustInput40;
            internal ADJUSTINPUT_VIDEO AdjustInput41;
            internal ADJUSTINPUT_VIDEO AdjustInput42;
            internal ADJUSTINPUT_VIDEO AdjustInput43;
            internal ADJUSTINPUT_VIDEO AdjustInput44;
            internal ADJUSTINPUT_VIDEO AdjustInput45;
            internal ADJUSTINPUT_VIDEO AdjustInput46;
            internal ADJUSTINPUT_VIDEO AdjustInput47;
            internal ADJUSTINPUT_VIDEO AdjustInput48;
            internal ADJUSTINPUT_VIDEO AdjustInput49;
            internal ADJUSTINPUT_VIDEO AdjustInput50;
            internal ADJUSTINPUT_VIDEO AdjustInput51;
            internal ADJUSTINPUT_VIDEO AdjustInput52;
            internal ADJUSTINPUT_VIDEO AdjustInput53;
            internal ADJUSTINPUT_VIDEO AdjustInput54;
            internal ADJUSTINPUT_VIDEO AdjustInput55;
            internal ADJUSTINPUT_VIDEO AdjustInput56;
            internal ADJUSTINPUT_VIDEO AdjustInput57;
            internal ADJUSTINPUT_VIDEO AdjustInput58;
            internal ADJUSTINPUT_VIDEO AdjustInput59;
            internal ADJUSTINPUT_VIDEO AdjustInput60;
            internal ADJUSTINPUT_VIDEO AdjustInput61;
            internal ADJUSTINPUT_VIDEO AdjustInput62;
            internal ADJUSTINPUT_VIDEO AdjustInput63;
        };

        /// <summary>
        /// Also 32 bytes, like ADJUSTINPUT. boEnable takes one reserved word, so three remain
        /// instead of four.
        /// </summary>
        internal struct ADJUSTINPUT_VIDEO
        {
            internal uint ulSize;
            internal ADJUSTPROPERTY_VIDEO adjustProperty;
            internal bool boCommit;
            internal float fValue;
            internal bool boEnable;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            internal uint[] ulReserved;
        };
        /// <summary>
        /// Four four-byte fields: 16 bytes per method entry.
        /// </summary>
        internal struct DEINTPROPERTY
        {
            internal DEINTMETHOD deIntMethod;
            internal bool boSupport;
            internal uint ulPreferenceOrder;
            internal uint ulReserved;
        };

        /// <summary>
        /// The array form of DEINTINFOALL, with the same 128 bytes; the array must hold exactly six
        /// elements.
        /// </summary>
        internal struct DEINTINFO
        {
            internal bool boDeIntEnable;
            internal uint ulNumOfProperty;

            internal DEINTMETHOD currentMethod;
            internal DEINTMETHOD tempMethod;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            internal uint[] ulReserved;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            internal DEINTPROPERTY[] deIntProperty;
        };

        /// <summary>
        /// 4 + 4 + 4 + 4 + 16 reserved + 6 × 16 = 128 bytes. As in ADJUSTINFOALL, Pack = 1 changes
        /// no offset here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DEINTINFOALL
        {
            internal bool boDeIntEnable;
            internal uint ulNumOfProperty;

            internal DEINTMETHOD currentMethod;
            internal DEINTMETHOD tempMethod;

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            internal uint[] ulReserved;
            internal DEINTPROPERTY DeIntProperty1;
            internal DEINTPROPERTY DeIntProperty2;
            internal DEINTPROPERTY DeIntProperty3;
            internal DEINTPROPERTY DeIntProperty4;
            internal DEINTPROPERTY DeIntProperty5;
            internal DEINTPROPERTY DeIntProperty6;
        };

        /// <summary>
        /// 16 bytes: a uint, a four-byte bool, a four-byte enum and a uint.
        /// </summary>
        internal struct DEINTINPUT
        {
            internal uint ulSize;
            internal bool boCommit;
            internal DEINTMETHOD deIntMethod;
            internal uint ulReserved;
        };

        /// <summary>
        /// Holds a single 16-byte input, so the set payload is 16 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DEINTINPUTALL
        {
            internal DEINTINPUT DeIntInput1;
        };

        /// <summary>
        /// 16 bytes: a uint, a four-byte bool and two four-byte enums.
        /// </summary>
        internal struct WMVINFO
        {
            internal uint ulSize;
            internal bool boSupport;
            internal WMVQUALITY Default;
            internal WMVQUALITY Current;
        };

        /// <summary>
        /// 12 bytes: a uint, a four-byte bool and a four-byte enum.
        /// </summary>
        internal struct WMVINPUT
        {
            internal uint ulSize;
            internal bool boEnable;
            internal WMVQUALITY newSetting;
        };

        /// <summary>
        /// Its size is 4 + 16 reserved bytes plus the marshaled sizes of two MMVideoCapsStruct
        /// values and one MMVideoGenericCapsStruct, so it changes if any of those types change.
        /// </summary>
        internal struct VIDEOCAPSDATA
        {
            internal uint ulSize;
            internal MMVideoCapsStruct sdCaps;
            internal MMVideoCapsStruct hdCaps;
            internal MMVideoGenericCapsStruct generalCaps;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            internal uint[] ulReserved;
        }

        /// <summary>
        /// Eleven uints plus twenty reserved make 31 uints, 124 bytes. All fields are uint, so the
        /// layout has no padding.
        /// </summary>
        internal struct VIDEO_CONTROL_DATA
        {
            internal uint ulSize;
            internal uint ulValidFields;

            internal uint ulOvlTheaterMode;   // OVERLAY Theater Mode
            internal uint ulPullDown;         // VIDEO Controls
            internal uint ulTrueWhite;
            internal uint ulDenoise;

            internal uint ulDetail;
            internal uint ulColorVibrance;
            internal uint ulFleshtone;

            internal uint ulWhiteBalanceCorrection;
            internal uint ulContrastEnhancement;

            internal uint ulLRTCCoef;         // LRTC

            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// Header, set block and caps data in that order. Its size follows the size of
        /// VIDEOCAPSDATA.
        /// </summary>
        internal struct CWDDECMD_SETMMACEDATA_VIDEOCAPS
        {
            internal CWDDECMD cmd;
            internal SETMMACEDATA VASetCommand;
            internal VIDEOCAPSDATA DataInput;
        }

        #endregion Enums and Structs

        #region DllImports
        /// <summary>
        /// Each overload binds the same native ExtEscape to one pairing of input and output types.
        /// For ref struct parameters the marshaler copies the struct out before the call and copies
        /// the native bytes back afterwards. ExtEscape returns a positive value on success, zero
        /// when the escape is not implemented and a negative value on error.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_GETMMACEINFO InputData,
                                            int outputSize,
                                            ref ADJUSTINFOALL OutputData);

        /// <summary>
        /// The set imports receive output into one IntPtr, which is 4 or 8 bytes depending on
        /// process bitness. The outputSize passed tells the driver how many bytes it may write
        /// there, so it should not exceed IntPtr.Size.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL InputData,
                                            int outputSize,
                                            ref IntPtr OutputData);

        /// <summary>
        /// Get form whose output is the 2336-byte ADJUSTINFOALL_VIDEO; outputSize should equal that
        /// marshaled size.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_GETMMACEINFO InputData,
                                            int outputSize,
                                            ref ADJUSTINFOALL_VIDEO OutputData);

        /// <summary>
        /// Set form for the 2096-byte video adjustment command.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO InputData,
                                            int outputSize,
                                            ref IntPtr OutputData);

        /// <summary>
        /// Get form filling the 128-byte DEINTINFOALL.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_GETMMACEINFO InputData,
                                            int outputSize,
                                            ref DEINTINFOALL OutputData);

        /// <summary>
        /// Set form for the 64-byte deinterlace command.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_SETMMACEDATA_DEINTINPUTALL InputData,
                                            int outputSize,
                                            ref IntPtr OutputData);

        /// <summary>
        /// Set form for the 172-byte video control command.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA InputData,
                                            int outputSize,
                                            ref IntPtr OutputData);

        /// <summary>
        /// The only form whose input is the bare 16-byte header, with no SETMMACEDATA block, and
        /// whose output is VIDEOCAPSDATA.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
                                            int nEscape,
                                            int inputSize,
                                            ref CWDDECMD InputData,
                                            int outputSize,
                                            ref VIDEOCAPSDATA OutputData);
        #endregion

        #region ExtEscape Wrappers with TRACE

        /// <summary>
        /// Traces the header's ulEscape32, not the nEscape argument, so the log shows the opcode
        /// placed in the command. InputData is passed to TraceCall by value, which records its
        /// contents as they were before the call.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_GETMMACEINFO InputData, int outputSize, ref ADJUSTINFOALL OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            // InputData and OutputData are passed by ref straight through, so the caller's
            // variables hold whatever the import copied back.
            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                // Runs for every result, failures included, and after the copy-back, so it sees
                // the output struct as the driver left it.
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            // Returns the native result without interpretation; the caller decides what counts as
            // success.
            return lngResult;
        }

        /// <summary>
        /// Same trace, call, trace sequence for the six-input set command. TraceReturn receives the
        /// IntPtr slot after the call.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }

        /// <summary>
        /// Get path for the 64-entry video adjustment info. Tracing here receives the full
        /// 2336-byte structure.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_GETMMACEINFO InputData, int outputSize, ref ADJUSTINFOALL_VIDEO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }

        /// <summary>
        /// Set path for the 64-input video command. Only the header's ulEscape32 is traced as the
        /// opcode, as in the other overloads.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }

        /// <summary>
        /// Get path for deinterlace info. OutputData is traced after the call even when lngResult
        /// signals failure.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_GETMMACEINFO InputData, int outputSize, ref DEINTINFOALL OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }
        /// <summary>
        /// Set path for the single deinterlace input. The pointer-sized output is traced after the
        /// call.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_SETMMACEDATA_DEINTINPUTALL InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }

        /// <summary>
        /// Set path for VIDEO_CONTROL_DATA. Its trace and return handling match the other set
        /// overloads.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }

        /// <summary>
        /// The input here is the header itself, so the opcode is read from InputData.ulEscape32 and
        /// not from a nested cmd field.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref VIDEOCAPSDATA OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            }

            int lngResult = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled)
            {
                // Traces the caps output after the import has copied it back, whatever the result.
                DemTracing.TraceReturn(lngResult, OutputData);
            }
            return lngResult;
        }
        #endregion
    }
}

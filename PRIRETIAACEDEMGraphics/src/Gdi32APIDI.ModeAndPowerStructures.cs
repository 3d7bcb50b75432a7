/*
 * Declares the managed mirrors of native structures used for display-mode queries, display and
 * CRTC mappings, TV modes, underscan, power features, driver information and saved data, plus a
 * set of mode-combination values. Every type is a value type whose field order fixes its native
 * layout. The marshaller copies these fields to and from unmanaged memory when they are passed to
 * native calls. Fixed-length arrays and strings are carried inline through their MarshalAs sizes,
 * so each structure's native size is constant.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{

    internal abstract partial class Gdi32APIDI
    {
        // DI_POSSIBLEMODES structure
        internal struct DI_POSSIBLEMODES
        {
            internal UInt32 ulSize;
            internal UInt32 ulNumberOfModes;
            internal UInt32 ulReserved;
            internal DI_DRIVERMODE sPreferredMode;
            /// <summary>
            /// sModes holds a single DI_DRIVERMODE inline, so only the entry right after the
            /// preferred mode lands in this field.
            /// </summary>
            internal DI_DRIVERMODE sModes;
        }

        /// <summary>
        /// This is a temporary structure, representing what DI_POSSIBLEMODES is supposed to be 
        /// DO NOT USE IT as it is not aligned correctly and is only present to store the modes from the memory.
        /// </summary>
        internal struct DI_POSSIBLEMODES_TMP
        {
            internal UInt32 ulSize;
            internal UInt32 ulNumberOfModes;
            internal UInt32 ulReserved;
            internal DI_DRIVERMODE sPreferredMode;
            /// <summary>
            /// SizeConst 512 * 10 gives 5120 UInt16 values, an inline buffer of 10240 bytes after
            /// sPreferredMode.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512 * 10)]
            internal UInt16[] sModes;
        }

        // DI_POSSIBLEMODEREQUEST_INFO structure
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DI_POSSIBLEMODEREQUEST_INFO
        {
            internal UInt32 ulSize;
            internal UInt32 ulFlags;
            internal DI_DRIVER_MAP aDriverMap0;
            internal DI_DRIVER_MAP aDriverMap1;
            internal DI_DRIVERMODE sOtherDriverMode;
            internal UInt32 ulReserved;
        }

        // DI_POSSIBLEMODEREQUEST_INFO2 structure
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DI_POSSIBLEMODEREQUEST_INFO2
        {
            internal UInt32 ulSize;
            internal UInt32 ulFlags;
            internal DI_DRIVERMODE sOtherDriverMode;
            internal DI_DRIVER_MAP2 aDriverMap0;
            internal DI_DRIVER_MAP2 aDriverMap1;
        }

        // DI_POSSIBLEDISPLAYMAPPINGS structure
        internal struct DI_POSSIBLEDISPLAYMAPPINGS
        {
            internal UInt32 ulSize;
            internal UInt32 ulReserved;
            internal UInt32 ulPreferredDisplays;
            /// <summary>
            /// Twenty-two UInt32 values make an 88-byte inline block. A ByValArray field must be
            /// allocated with its declared length before the structure is marshalled to native
            /// memory, or marshalling fails.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
            internal UInt32[] aulDispVectors;
        }

        // DI_POSSIBLECRTCMAPPING structure
        internal struct DI_POSSIBLECRTCMAPPING
        {
            internal UInt32 ulSize;
            internal UInt32 ulReserved;
            /// <summary>
            /// Four UInt32 values, 16 bytes inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] aulCRTCMapping;
        }

        // DI_XDTVMODE structure
        internal struct DI_XDTVMODE
        {
            internal UInt32 ulFlags;
            internal UInt32 ulModeStandard;
            internal UInt32 ulModeWidth;
            internal UInt32 ulModeHeight;
            internal DI_FRACTIONAL_NUMBER sRefreshRate;
            internal UInt32 ulReserved1;
            internal UInt32 ulReserved2;
        }

        // UNDERSCANINFO structure
        internal struct UNDERSCANINFO
        {
            internal UInt32 ulReserved1;
            internal UInt32 ulDefaultWidth;
            internal UInt32 ulDefaultHeight;
            internal UInt32 ulMaxWidth;
            internal UInt32 ulMaxHeight;
            internal UInt32 ulMinWidth;
            internal UInt32 ulMinHeight;
            internal UInt32 ulHStep;
            internal UInt32 ulVStep;
            internal UInt32 ulDefaultPositionX;
            internal UInt32 ulDefaultPositionY;
            /// <summary>
            /// Eleven named UInt32 fields plus these five reserved ones make 16 UInt32 values, 64
            /// bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            internal UInt32[] ulReserved;
        }

        // UNDERSCANDESC structure
        internal struct UNDERSCANDESC
        {
            internal UInt32 ulPositionX;
            internal UInt32 ulPositionY;
            internal UInt32 ulWidth;
            internal UInt32 ulHeight;
        }

        // DI_POWERFEATURE structure
        internal struct DI_POWERFEATURE
        {
            internal UInt32 ulSize;
            internal UInt32 ulFeature;
            internal UInt32 ulState;
            internal UInt32 ulFlags;
            internal UInt32 ulDefaultState;
            /// <summary>
            /// Five named fields plus eleven reserved ones also total 16 UInt32 values, 64 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            internal UInt32[] ulReserved;
        }

        // POWERSETTING structure
        internal struct POWERSETTING
        {
            internal UInt32 ulSize;
            internal UInt32 ulRequestedPowerState;
            internal UInt32 ulCurrentPowerState;
            internal UInt32 ulEventID;
            /// <summary>
            /// Four named fields plus four reserved values give 8 UInt32 values, 32 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] ulReserved;
        }

        // DI_POWERSTATEOPTIONS structure
        internal struct DI_POWERSTATEOPTIONS
        {
            internal UInt32 ulSize;
            internal UInt32 ulFeature;
            internal UInt32 ulOptions;
            internal UInt32 ulDefaults;
            /// <summary>
            /// Same 8-value, 32-byte shape as POWERSETTING.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] ulReserved;
        }

        // DI_POWERXPRESS_GETCONFIG structure
        internal struct DI_POWERXPRESS_GETCONFIG
        {
            internal UInt32 ulSize;
            internal UInt32 ulState;
            internal UInt32 ulReserved;
        }

        // DI_POWERXPRESS_SETCONFIG structure
        internal struct DI_POWERXPRESS_SETCONFIG
        {
            internal UInt32 ulSize;
            internal UInt32 ulOperation;
            internal UInt32 ulReserved;
        }

        // DI_SUPPORTED structure
        internal struct DI_SUPPORTED
        {
            internal UInt32 ulSize;
            internal UInt32 ulEscape;
            internal UInt32 ulSubFunction;
            internal UInt32 ulReserved;
        }

        // DRIVERINFO structure
        internal struct DRIVERINFO
        {
            internal UInt32 ulSize;
            /// <summary>
            /// ByValTStr with SizeConst 256 reserves a fixed 256-character buffer. The marshaller
            /// keeps at most 255 characters plus the terminator, and longer strings are truncated.
            /// Under the default ANSI character set this buffer is 256 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string cAdapterID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string cDriverID;
            internal UInt32 ulFlags;
            internal UInt32 ulReserved1;
            internal UInt32 ulReserved2;
        }

        // OUTPUTLONG structure
        internal struct OUTPUTLONG
        {
            internal UInt32 ulSize;
            /// <summary>
            /// lValue is signed, unlike the other UInt32 fields in this file.
            /// </summary>
            internal int lValue;
        }

        // SAVEDATA structure
        internal struct SAVEDATA
        {
            internal UInt32 ulSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string cStrName;
            internal UInt32 ulReturnSize;
            /// <summary>
            /// 256 UInt32 values give a 1024-byte inline buffer, which sits next to ulReturnSize in
            /// the layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal UInt32[] ulBuffer;
        }

        /// <summary>
        /// Values combine like bits: 3 is 2 | 1, 6 is 4 | 2, and Everything = 7 is 1 | 2 | 4. The
        /// enum has no Flags attribute, and bit 1 on its own has no name.
        /// </summary>
        internal enum ppModes
        {
            DCHigh = 2,
            ACDCHigh = 3,
            DCHighDCLow = 6,
            Everything = 7,
        };
    }
}

namespace PRIRETIA.ACE.DEM.Graphics
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Managed declarations for the gdi32 device-context and gamma-ramp calls, plus the option ids
	/// that the display code passes to the driver.
	/// </summary>
	internal abstract class Gdi32API
	{
			/// <summary>
			/// One 256-entry table per colour channel, laid out as the native WORD[3][256].
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal struct RAMP
			{
				[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
				internal ushort[] Red;
				[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
				internal ushort[] Green;
				[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
				internal ushort[] Blue;
			}

			internal enum DisplayAdjInfoType : uint
			{
				DI_ADJUSTMENTINFO_TYPE_NONE = Gdi32APIDI.CWDDEDI_DISPLAY_ADJINFOTYPE_NOTAVAILABLE,
			}

			internal enum DisplayAdjInfoFlags : uint
			{
				// Free choice: the files define no value for this flag.
				DI_ADJUSTMENTINFO_FLAG_MODESWITCH = 0x00000001,
			}

			internal enum DI_DISPLAYOPTION_TYPE : uint
			{
				DISPLAYOPTION_PRESERVE_ASPECT_RATIO = Gdi32APIDI.CWDDEDI_DISP_OPTION_PRESERVEDASPECTRATIO,
				DI_DISPLAYOPTION_CURRENTUNDERSCAN = Gdi32APIDI.CWDDEDI_DISP_OPTION_USE_UNDERSCAN_SCALING,
			}

			/// <summary>
			/// Returns IntPtr.Zero when the device cannot be opened; release a good handle with
			/// DeleteDC.
			/// </summary>
			[DllImport("gdi32.dll", EntryPoint = "CreateDC")]
			internal static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, ref User32API.DEVMODE lpInitData);

			[DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
			internal static extern bool DeleteDC(IntPtr hDC);

			[DllImport("gdi32.dll", EntryPoint = "GetDeviceGammaRamp")]
			internal static extern bool GetDeviceGammaRamp(IntPtr hDC, ref RAMP ramp);

			[DllImport("gdi32.dll", EntryPoint = "SetDeviceGammaRamp")]
			internal static extern bool SetDeviceGammaRamp(IntPtr hDC, ref RAMP ramp);
	}
}

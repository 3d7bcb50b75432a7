	/*
	 * Declares the native structs and kernel32 entry points behind the summary; a caller passes a
	 * default struct by ref and then reads its fields.
	 */
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Managed declarations for the kernel32 calls that report the processor architecture and the
	/// power source.
	/// </summary>
	public abstract class Kernel32API
	{
			/// <summary>
			/// Sequential layout keeps the fields in the native order, so each one lands at the
			/// offset kernel32 writes; reordering them would scramble the values.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			public struct SYSTEM_INFO
			{
				internal UInt16 wProcessorArchitecture;
				internal UInt16 wReserved;
				internal UInt32 dwPageSize;
				/// <summary>
				/// IntPtr and UIntPtr fields are pointer-sized, so this struct is larger in a
				/// 64-bit process than in a 32-bit one.
				/// </summary>
				internal IntPtr lpMinimumApplicationAddress;
				internal IntPtr lpMaximumApplicationAddress;
				internal UIntPtr dwActiveProcessorMask;
				internal UInt32 dwNumberOfProcessors;
				internal UInt32 dwProcessorType;
				internal UInt32 dwAllocationGranularity;
				internal UInt16 wProcessorLevel;
				internal UInt16 wProcessorRevision;
			}

			[StructLayout(LayoutKind.Sequential)]
			public struct SYSTEM_POWER_STATUS
			{
				internal byte ACLineStatus;
				internal byte BatteryFlag;
				internal byte BatteryLifePercent;
				internal byte SystemStatusFlag;
				internal Int32 BatteryLifeTime;
				internal Int32 BatteryFullLifeTime;
			}

			internal static class Constants
			{
				internal const int I_OS_ARCHITECTURE_IA64 = 6;
				internal const int I_OS_ARCHITECTURE_AMD64 = 9;
				internal const int I_OS_MAJOR_XP = 5;
				internal const int I_OS_MINOR_2K = 0;
				internal const int I_OS_MAJOR_VISTA = 6;
			}

			/// <summary>
			/// GetNativeSystemInfo reports the machine's own architecture even when a 32-bit
			/// process runs under WOW64.
			/// </summary>
			[DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
			internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO systemInfo);

			/// <summary>
			/// A false return means the call failed, and the struct's contents should not be used.
			/// </summary>
			[DllImport("kernel32.dll", EntryPoint = "GetSystemPowerStatus")]
			internal static extern bool GetSystemPowerStatus(ref SYSTEM_POWER_STATUS powerStatus);
	}

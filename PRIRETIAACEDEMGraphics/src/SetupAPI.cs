	/*
	 * Declares the P/Invoke signatures and constants for the SetupAPI and Configuration Manager
	 * calls that enumerate devices of a setup class and read their instance IDs, status and
	 * registry properties. The Windows calling order is to resolve a class name to a GUID, open a
	 * device information set for it, and walk members by index until SetupDiEnumDeviceInfo returns
	 * false. Each member's DevInst is then passed to the CM_ calls.
	 */
	using System;
	using System.Runtime.InteropServices;

	public abstract class SetupAPI
	{

			/// <summary>
			/// cbSize must be set to Marshal.SizeOf of this struct before SetupDiEnumDeviceInfo is
			/// called, or Windows rejects the call.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			public struct SP_DEVINFO_DATA
			{
				internal System.Int32 cbSize;
				internal SetupAPI.GUID ClassGuid;
				internal System.Int32 DevInst;
				internal IntPtr Reserved;
			}

			/// <summary>
			/// The field order follows the native 16-byte GUID. C# structs are sequential by
			/// default, so no layout attribute is needed, and Data4 marshals as exactly eight
			/// bytes.
			/// </summary>
			public struct GUID
			{
				internal System.Int32 Data1;	
				internal System.Int16 Data2;	
				internal System.Int16 Data3;	
				[MarshalAs( UnmanagedType.ByValArray, SizeConst = 8 )]
				internal byte[] Data4; 
			}

			internal const int INVALID_HANDLE_VALUE = -1;
			internal const int MAX_DEVICE_ID_LEN = 200;
			internal const int CR_SUCCESS = 0;

			// values for CM_Get_DevNode_Status function return of DeviceProblem argument
			internal const int DN_HAS_PROBLEM = 1024;
			/// <summary>
			/// This value is compared for equality with the problem number output, not masked as a
			/// status bit.
			/// </summary>
			internal const int CM_PROB_DISABLED = 22;
			// value for CM_Get_DevNode_Status function return of Status argument
			internal const int DN_STARTED = 8;

			#region SetupDiGetDeviceRegistryProperty flags

			// Values of Property argument for SetupDiGetDeviceRegistryProperty
			internal const int SPDRP_DEVICEDESC  = 0x00000000; 
			internal const int SPDRP_DRIVER = 0x00000009; 
			internal const int SPDRP_LOCATION_INFORMATION = 0x0000000D; 

			#endregion

			#region Setup APIs

			/// <summary>
			/// With classGuidListSize 1, the first matching GUID is written into classGuidList, and
			/// requiredSize reports how many exist.
			/// </summary>
			[DllImport("setupapi.dll", EntryPoint="SetupDiClassGuidsFromName")]
			internal static extern bool SetupDiClassGuidsFromName(string className, ref SetupAPI.GUID classGuidList, Int32 classGuidListSize,  ref Int32 requiredSize );

			/// <summary>
			/// The result is compared with INVALID_HANDLE_VALUE (-1) to detect failure.
			/// </summary>
			[DllImport("setupapi.dll", EntryPoint="SetupDiGetClassDevsEx")]
			internal static extern System.IntPtr SetupDiGetClassDevsEx( ref SetupAPI.GUID classGuidList, IntPtr  Enumerator, IntPtr  hwndParent, Int32 Flags , IntPtr  DeviceInfoSet, IntPtr  MachineName, IntPtr  Reserved );

			[DllImport("setupapi.dll", EntryPoint="SetupDiEnumDeviceInfo")]
			internal static extern Boolean SetupDiEnumDeviceInfo(System.IntPtr DeviceInfoSet, System.Int32 MemberIndex, ref SetupAPI.SP_DEVINFO_DATA DeviceInfoData );

			/// <summary>
			/// The caller allocates Buffer in unmanaged memory, sized from MAX_DEVICE_ID_LEN, and
			/// checks the return against CR_SUCCESS.
			/// </summary>
			[DllImport("cfgmgr32.dll", EntryPoint="CM_Get_Device_ID_Ex")]
			internal static extern int CM_Get_Device_ID_Ex( Int32 dnDevInst, IntPtr  Buffer, Int32 BufferLen, Int32 ulFlags, IntPtr  hMachine ); 

			/// <summary>
			/// Status bits such as DN_STARTED and DN_HAS_PROBLEM come back in pulStatus; the
			/// problem code comes back in pulProblemNumber.
			/// </summary>
			[DllImport("cfgmgr32.dll", EntryPoint="CM_Get_DevNode_Status_Ex")]
			internal static extern int CM_Get_DevNode_Status_Ex( ref uint pulStatus, ref uint pulProblemNumber, Int32 dnDevInst, Int32 ulFlags, IntPtr  hMachine ); 

			/// <summary>
			/// The usual pattern calls once with a zero buffer to learn RequiredSize, allocates
			/// that many bytes, then calls again and frees the buffer afterwards.
			/// </summary>
			[DllImport("setupapi.dll", EntryPoint="SetupDiGetDeviceRegistryProperty")]
			internal static extern bool SetupDiGetDeviceRegistryProperty
				(
				System.IntPtr DeviceInfoSet,
				ref SetupAPI.SP_DEVINFO_DATA DeviceInfoData,
				System.Int32 Property,
				ref System.Int32 PropertyRegDataType,
				System.IntPtr PropertyBuffer,
				System.Int32 PropertyBufferSize,
				ref System.Int32 RequiredSize
				);

			#endregion
		}

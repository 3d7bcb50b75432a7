/*
 * Declares the enumerations and plain data structures that describe the operating system family,
 * the kind of display change requested, process bitness, where orientation data comes from, and
 * per-adapter video device records. No code runs here, so these values gain meaning only where
 * other code fills or reads them.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
	using System.Runtime.CompilerServices;
	using PRIRETIA.ACE.Foundation;
	using Principal = System.Security.Principal;


	#region Enumerate

			internal enum OSTypeCodeConst
			{
				/// <summary>
				/// The -1 sentinel sits outside the known families, which are numbered upward from
				/// 0.
				/// </summary>
				OTHEROS				= -1
				,W2K					= 0
				,XP					= 1
				,LH					= 2
			}

			internal enum PurposeCode
			{
				NORMAL				= 0
				,HIDE_MODE_SWITCH	= 1
				,MODE_SWITCH		= 2
				,ATTATCH_DEVICE		= 3
				,DETACH_DEVICE		= 4
				,SETPRIMARY_DEVICE	= 5
				,GDI_ROTATION		= 6
				,PRIRETIA_ROTATION		= 7
			}

			internal enum BitConst
			{
				OTHERBIT			= -1
				,BIT32				= 0
				,BIT64				= 1
			}

			internal enum OrientationDataType
			{
				OSDATATYPE			= 0
				,NONOSDATATYPE		= 1
			}

	#endregion

	#region Structures

		internal struct PNPVideoCLSDataStruct
		{
			#region Fields

				public string							UDID;
				internal string							PnpString;
				internal string							ClsGUID;
				internal string							VideoGUID;
				internal bool							Active;
				internal string							AdapterName;
				internal int							BusNo;
				internal int							DriverNo;
				internal int							FunctionNo;

			#endregion
		}
		public struct OSAdapterInfoDataStruct
		{
			#region Fields

				public string							UDID;
				public int								DEMAdapterIndex;
				public bool                             Present;
				public int  							DriverIndex;
				public int                              OSVideoControllerIndex;
				public string							PNPDeviceID;
				public string							DeviceIDPath;
				public string							AdapterName;
				public uint								DriverVersion;
				public string							DispDeviceName;
				public string							DeviceIDPathExt;
				public bool								Exist;
				/// <summary>
				/// As a struct field this array defaults to null, so readers must allow for an
				/// unfilled record.
				/// </summary>
				public int[]							AssociatedAllAdapters;

			#endregion
		}

	#endregion

}

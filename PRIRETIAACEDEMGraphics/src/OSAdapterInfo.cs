namespace PRIRETIA.ACE.DEM.Graphics
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Text.RegularExpressions;

	/// <summary>
	/// The OS view of the display adapters. Each display device the OS lists (\\.\DISPLAYn) is one
	/// DEM adapter; devices whose PNP display adapter is present come first, so indices below
	/// GetPresentAdapterCount() are the present ones. Display devices whose registry key names the
	/// same video GUID are the heads of one PNP adapter and share its bus/device/function.
	/// </summary>
	public class OSAdapterInfo
	{
		private const int DIGCF_PRESENT = 0x00000002;
		private const int DEVICE_PROPERTY_BUFFER_SIZE = 1024;
		// The maker name the files use; an adapter whose OS description carries it is one of ours.
		private const string MAKER_NAME = "PRIRETIA";

		private struct AdapterEntry
		{
			internal OSAdapterInfoDataStruct Info;
			internal PNPVideoCLSDataStruct Pnp;
			internal int StateFlags;
		}

		private List<AdapterEntry> adapters;
		private List<PNPVideoCLSDataStruct> pnpAdapters;

		/// <summary>
		/// Enumerates the adapters again when forceRefresh is true or nothing was enumerated yet.
		/// </summary>
		public void RefreshAdapterInfo(bool forceRefresh)
		{
			if (adapters != null && !forceRefresh)
			{
				return;
			}
			List<PNPVideoCLSDataStruct> pnpList = EnumeratePnpAdapters();
			List<AdapterEntry> present = new List<AdapterEntry>();
			List<AdapterEntry> notPresent = new List<AdapterEntry>();

			User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
			displayDevice.cb = Marshal.SizeOf(displayDevice);
			for (int n = 0; User32API.EnumDisplayDevices(null, n, ref displayDevice, 0); n++)
			{
				// Mirroring drivers and empty slots are no display hardware.
				if ((displayDevice.StateFlags & User32API.DISPLAY_DEVICE_MIRRORING_DRIVER) != 0
					|| String.IsNullOrEmpty(displayDevice.DeviceID))
				{
					continue;
				}
				AdapterEntry entry = new AdapterEntry();
				entry.StateFlags = displayDevice.StateFlags;
				entry.Info.DispDeviceName = displayDevice.DeviceName;
				entry.Info.AdapterName = displayDevice.DeviceString;
				entry.Info.DeviceIDPath = displayDevice.DeviceKey;
				entry.Info.Exist = true;
				entry.Info.DriverIndex = DemBase.DRIVER_INDEX_ERROR;
				entry.Info.OSVideoControllerIndex = MatchPnpAdapter(pnpList, displayDevice.DeviceID, GetVideoGuid(displayDevice.DeviceKey));
				entry.Pnp.BusNo = entry.Pnp.DriverNo = entry.Pnp.FunctionNo = -1;
				if (entry.Info.OSVideoControllerIndex >= 0)
				{
					entry.Pnp = pnpList[entry.Info.OSVideoControllerIndex];
					entry.Info.Present = true;
					entry.Info.UDID = entry.Pnp.UDID;
					entry.Info.PNPDeviceID = entry.Pnp.PnpString;
					entry.Info.DeviceIDPathExt = entry.Pnp.ClsGUID;
					entry.Info.DriverIndex = GetDriverIndexFromKey(entry.Pnp.ClsGUID);
					present.Add(entry);
				}
				else
				{
					entry.Info.UDID = displayDevice.DeviceID;
					entry.Info.PNPDeviceID = displayDevice.DeviceID;
					notPresent.Add(entry);
				}
			}

			present.AddRange(notPresent);
			for (int i = 0; i < present.Count; i++)
			{
				AdapterEntry entry = present[i];
				entry.Info.DEMAdapterIndex = i;
				List<int> associated = new List<int>();
				for (int j = 0; j < present.Count; j++)
				{
					if (j != i && entry.Info.OSVideoControllerIndex >= 0
						&& present[j].Info.OSVideoControllerIndex == entry.Info.OSVideoControllerIndex)
					{
						associated.Add(j);
					}
				}
				entry.Info.AssociatedAllAdapters = associated.ToArray();
				present[i] = entry;
			}
			adapters = present;
			pnpAdapters = pnpList;
		}

		public int GetAdapterCount()
		{
			RefreshAdapterInfo(false);
			return adapters.Count;
		}

		public int GetPresentAdapterCount()
		{
			RefreshAdapterInfo(false);
			int count = 0;
			foreach (AdapterEntry entry in adapters)
			{
				if (entry.Info.Present)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Returns the OS display device name, or an empty string for an unknown index.
		/// </summary>
		public string GetDeviceName(int demAdapterIndex)
		{
			return IsValidIndex(demAdapterIndex) ? adapters[demAdapterIndex].Info.DispDeviceName : String.Empty;
		}

		public string GetDeviceIDPath(int demAdapterIndex)
		{
			return IsValidIndex(demAdapterIndex) ? adapters[demAdapterIndex].Info.DeviceIDPath : String.Empty;
		}

		/// <summary>
		/// The PNP driver key of the adapter, "{class GUID}\nnnn".
		/// </summary>
		public string GetDeviceIDPathExt(int demAdapterIndex)
		{
			return IsValidIndex(demAdapterIndex) ? (adapters[demAdapterIndex].Info.DeviceIDPathExt ?? String.Empty) : String.Empty;
		}

		public int GetDriverIndex(int demAdapterIndex)
		{
			return IsValidIndex(demAdapterIndex) ? adapters[demAdapterIndex].Info.DriverIndex : DemBase.DRIVER_INDEX_ERROR;
		}

		/// <summary>
		/// Returns the index itself when its display device is active; otherwise an active head of
		/// the same PNP adapter, else the first active adapter, else DRIVER_INDEX_ERROR.
		/// </summary>
		public int GetActive(int demAdapterIndex)
		{
			if (!IsValidIndex(demAdapterIndex))
			{
				return DemBase.DRIVER_INDEX_ERROR;
			}
			if (IsActive(adapters[demAdapterIndex]))
			{
				return demAdapterIndex;
			}
			int firstActive = DemBase.DRIVER_INDEX_ERROR;
			for (int i = 0; i < adapters.Count; i++)
			{
				if (!IsActive(adapters[i]))
				{
					continue;
				}
				if (adapters[demAdapterIndex].Info.OSVideoControllerIndex >= 0
					&& adapters[i].Info.OSVideoControllerIndex == adapters[demAdapterIndex].Info.OSVideoControllerIndex)
				{
					return i;
				}
				if (firstActive == DemBase.DRIVER_INDEX_ERROR)
				{
					firstActive = i;
				}
			}
			return firstActive;
		}

		public bool GetActive(string displayName)
		{
			RefreshAdapterInfo(false);
			foreach (AdapterEntry entry in adapters)
			{
				if (String.Equals(entry.Info.DispDeviceName, displayName, StringComparison.OrdinalIgnoreCase))
				{
					return IsActive(entry);
				}
			}
			return false;
		}

		public int GetPrimary()
		{
			RefreshAdapterInfo(false);
			for (int i = 0; i < adapters.Count; i++)
			{
				if ((adapters[i].StateFlags & User32API.DISPLAY_DEVICE_PRIMARY_DEVICE) != 0)
				{
					return i;
				}
			}
			return DemBase.DRIVER_INDEX_ERROR;
		}

		/// <summary>
		/// Returns the number of other DEM adapters on the same PNP adapter, and their indices.
		/// </summary>
		public int GetAssociatedAdapters(int demAdapterIndex, out int[] associatedAdapters)
		{
			associatedAdapters = IsValidIndex(demAdapterIndex) ? (int[])adapters[demAdapterIndex].Info.AssociatedAllAdapters.Clone() : new int[0];
			return associatedAdapters.Length;
		}

		/// <summary>
		/// Bus/device/function of the adapter; all three are -1 when unknown.
		/// </summary>
		public BDFDataStruct GetBDF(int demAdapterIndex)
		{
			return IsValidIndex(demAdapterIndex) ? ToBDF(adapters[demAdapterIndex].Pnp) : UnknownBDF();
		}

		public BDFDataStruct GetBDF(string adapterUDID)
		{
			RefreshAdapterInfo(false);
			foreach (PNPVideoCLSDataStruct pnp in pnpAdapters)
			{
				if (String.Equals(pnp.UDID, adapterUDID, StringComparison.OrdinalIgnoreCase))
				{
					return ToBDF(pnp);
				}
			}
			return UnknownBDF();
		}

		public int GetAdapterIndexFromBDF(int busNo, int deviceNo, int functionNo)
		{
			RefreshAdapterInfo(false);
			for (int i = 0; i < adapters.Count; i++)
			{
				PNPVideoCLSDataStruct pnp = adapters[i].Pnp;
				if (adapters[i].Info.Present && pnp.BusNo == busNo && pnp.DriverNo == deviceNo && pnp.FunctionNo == functionNo)
				{
					return i;
				}
			}
			return DemBase.DRIVER_INDEX_ERROR;
		}

		public bool IsPRIRETIAAdapter(int demAdapterIndex)
		{
			if (!IsValidIndex(demAdapterIndex))
			{
				return false;
			}
			return HasMakerName(adapters[demAdapterIndex].Info.AdapterName) || HasMakerName(adapters[demAdapterIndex].Pnp.AdapterName);
		}

		private bool IsValidIndex(int demAdapterIndex)
		{
			RefreshAdapterInfo(false);
			return demAdapterIndex >= 0 && demAdapterIndex < adapters.Count;
		}

		private static bool IsActive(AdapterEntry entry)
		{
			return entry.Info.Present && entry.Pnp.Active
				&& (entry.StateFlags & User32API.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) != 0;
		}

		private static bool HasMakerName(string name)
		{
			return name != null && name.IndexOf(MAKER_NAME, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private static BDFDataStruct UnknownBDF()
		{
			BDFDataStruct unknown = new BDFDataStruct();
			unknown.BusNo = unknown.DriverNo = unknown.FunctionNo = -1;
			return unknown;
		}

		private static BDFDataStruct ToBDF(PNPVideoCLSDataStruct pnp)
		{
			BDFDataStruct bdf = new BDFDataStruct();
			bdf.BusNo = pnp.BusNo;
			bdf.DriverNo = pnp.DriverNo;
			bdf.FunctionNo = pnp.FunctionNo;
			return bdf;
		}

		/// <summary>
		/// The "{...}" part of a display device key such as
		/// \Registry\Machine\System\CurrentControlSet\Control\Video\{GUID}\0000.
		/// </summary>
		private static string GetVideoGuid(string deviceKey)
		{
			int start = (deviceKey == null) ? -1 : deviceKey.LastIndexOf('{');
			int end = (start < 0) ? -1 : deviceKey.IndexOf('}', start);
			return (end < 0) ? null : deviceKey.Substring(start, end - start + 1);
		}

		private static int GetDriverIndexFromKey(string driverKey)
		{
			int index;
			int slash = (driverKey == null) ? -1 : driverKey.LastIndexOf('\\');
			if (slash >= 0 && Int32.TryParse(driverKey.Substring(slash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
			{
				return index;
			}
			return DemBase.DRIVER_INDEX_ERROR;
		}

		/// <summary>
		/// Finds the PNP adapter of a display device: the one already claimed by its video GUID,
		/// else the first unclaimed one whose instance id starts with the device's hardware id.
		/// </summary>
		private static int MatchPnpAdapter(List<PNPVideoCLSDataStruct> pnpList, string deviceID, string videoGuid)
		{
			for (int i = 0; i < pnpList.Count; i++)
			{
				if (videoGuid != null && String.Equals(pnpList[i].VideoGUID, videoGuid, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			for (int i = 0; i < pnpList.Count; i++)
			{
				PNPVideoCLSDataStruct pnp = pnpList[i];
				if (pnp.VideoGUID == null && pnp.PnpString != null
					&& pnp.PnpString.StartsWith(deviceID + "\\", StringComparison.OrdinalIgnoreCase))
				{
					pnp.VideoGUID = videoGuid ?? String.Empty;
					pnpList[i] = pnp;
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Lists the present devices of the "Display" setup class with their instance id, status,
		/// driver key, description and PCI location.
		/// </summary>
		private static List<PNPVideoCLSDataStruct> EnumeratePnpAdapters()
		{
			List<PNPVideoCLSDataStruct> result = new List<PNPVideoCLSDataStruct>();
			SetupAPI.GUID classGuid = new SetupAPI.GUID();
			classGuid.Data4 = new byte[8];
			int requiredSize = 0;
			if (!SetupAPI.SetupDiClassGuidsFromName("Display", ref classGuid, 1, ref requiredSize) || requiredSize < 1)
			{
				return result;
			}
			IntPtr deviceInfoSet = SetupAPI.SetupDiGetClassDevsEx(ref classGuid, IntPtr.Zero, IntPtr.Zero, DIGCF_PRESENT, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
			if (deviceInfoSet == new IntPtr(SetupAPI.INVALID_HANDLE_VALUE))
			{
				return result;
			}
			IntPtr buffer = Marshal.AllocHGlobal(DEVICE_PROPERTY_BUFFER_SIZE);
			try
			{
				SetupAPI.SP_DEVINFO_DATA devInfo = new SetupAPI.SP_DEVINFO_DATA();
				devInfo.cbSize = Marshal.SizeOf(devInfo);
				devInfo.ClassGuid.Data4 = new byte[8];
				for (int i = 0; SetupAPI.SetupDiEnumDeviceInfo(deviceInfoSet, i, ref devInfo); i++)
				{
					PNPVideoCLSDataStruct pnp = new PNPVideoCLSDataStruct();
					// MAX_DEVICE_ID_LEN leaves no room for the terminator, so one more byte is kept zero.
					Marshal.WriteByte(buffer, SetupAPI.MAX_DEVICE_ID_LEN, 0);
					if (SetupAPI.CM_Get_Device_ID_Ex(devInfo.DevInst, buffer, SetupAPI.MAX_DEVICE_ID_LEN, 0, IntPtr.Zero) == SetupAPI.CR_SUCCESS)
					{
						pnp.PnpString = Marshal.PtrToStringAnsi(buffer);
					}
					pnp.UDID = pnp.PnpString;
					uint status = 0;
					uint problem = 0;
					pnp.Active = SetupAPI.CM_Get_DevNode_Status_Ex(ref status, ref problem, devInfo.DevInst, 0, IntPtr.Zero) == SetupAPI.CR_SUCCESS
						&& (status & SetupAPI.DN_STARTED) != 0 && (status & SetupAPI.DN_HAS_PROBLEM) == 0;
					pnp.ClsGUID = GetDeviceProperty(deviceInfoSet, ref devInfo, SetupAPI.SPDRP_DRIVER, buffer);
					pnp.AdapterName = GetDeviceProperty(deviceInfoSet, ref devInfo, SetupAPI.SPDRP_DEVICEDESC, buffer);
					pnp.BusNo = pnp.DriverNo = pnp.FunctionNo = -1;
					// The location reads "PCI bus B, device D, function F".
					MatchCollection numbers = Regex.Matches(GetDeviceProperty(deviceInfoSet, ref devInfo, SetupAPI.SPDRP_LOCATION_INFORMATION, buffer) ?? String.Empty, @"\d+");
					if (numbers.Count >= 3)
					{
						pnp.BusNo = Int32.Parse(numbers[0].Value, CultureInfo.InvariantCulture);
						pnp.DriverNo = Int32.Parse(numbers[1].Value, CultureInfo.InvariantCulture);
						pnp.FunctionNo = Int32.Parse(numbers[2].Value, CultureInfo.InvariantCulture);
					}
					result.Add(pnp);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
				SetupDiDestroyDeviceInfoList(deviceInfoSet);
			}
			return result;
		}

		private static string GetDeviceProperty(IntPtr deviceInfoSet, ref SetupAPI.SP_DEVINFO_DATA devInfo, int property, IntPtr buffer)
		{
			int regDataType = 0;
			int requiredSize = 0;
			if (!SetupAPI.SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devInfo, property, ref regDataType, buffer, DEVICE_PROPERTY_BUFFER_SIZE, ref requiredSize))
			{
				return null;
			}
			return Marshal.PtrToStringAnsi(buffer);
		}

		[DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList")]
		private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
	}
}

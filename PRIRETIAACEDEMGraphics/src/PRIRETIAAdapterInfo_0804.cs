using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
	public class PRIRETIAAdapterInfo_0804 : DemBase, IDEMPRIRETIAAdapterInfo_0804
	{
		/// <summary>
		/// Per-memory-type multiplier used by CalcMemoryBandwidth. A type string missing from this
		/// table gives a bandwidth of 0.
		/// </summary>
		private readonly Dictionary<String, uint> VidMemHCLKFactor;
		/// <summary>
		/// Memory types whose DPM maximum clocks are adopted even when the computed bandwidth is 0;
		/// "HyperMemory" has no factor entry, so it needs this list.
		/// </summary>
		private readonly List<string> MaxDPMClockOnlyMemoryList;

		public PRIRETIAAdapterInfo_0804(DemDriverDI demDITemp,
			DemDriverCI demCITemp,
			DemDriverPM demPMTemp,
			OSAdapterInfo adapterInformation)
			: base(demDITemp, demCITemp, demPMTemp, adapterInformation)
		{
			this.VidMemHCLKFactor = new Dictionary<string, uint>();
			this.VidMemHCLKFactor.Add("DDR", (uint)1);
			this.VidMemHCLKFactor.Add("DDR2", (uint)2);
			this.VidMemHCLKFactor.Add("GDDR2", (uint)2);
			this.VidMemHCLKFactor.Add("DDR3", (uint)2);
			this.VidMemHCLKFactor.Add("GDDR3", (uint)2);
			this.VidMemHCLKFactor.Add("DDR4", (uint)2);
			this.VidMemHCLKFactor.Add("GDDR4", (uint)2);
			this.VidMemHCLKFactor.Add("GDDR5", (uint)4);
			this.VidMemHCLKFactor.Add("GDDR6", (uint)8);
			this.VidMemHCLKFactor.Add("HBM", (uint)2);

			this.MaxDPMClockOnlyMemoryList = new List<string>();
			this.MaxDPMClockOnlyMemoryList.Add("HyperMemory");
		}

		#region DEMATIAdapterInfo Interface 
		#region Implement IDEMATIAdapterInfo_0804
		/// <summary>
		/// Returns -1 when GetActive reports -1. Otherwise it returns the inner overload's code,
		/// and the struct is replaced only if that overload completes.
		/// </summary>
		public int GetPRIRETIAAdapterInfoExt(int demAdapterIndex, ref PRIRETIAAdapterInfoExtDataStruct priretiaAdapterInfoExt)
		{
			int rtnCode = -1;

			try
			{
				int activeAdapter = AdapterInformation.GetActive(demAdapterIndex);

				// An adapter that is its own active adapter is queried directly with an empty BDF
				// and useBDF false.
				if (activeAdapter == demAdapterIndex)
				{
					// Not using Cross fire.
					rtnCode = this.GetPRIRETIAAdapterInfoExt(demAdapterIndex, demAdapterIndex, new BDFDataStruct(), false, ref priretiaAdapterInfoExt);
				}
				else if (activeAdapter == -1)
				{
					// Adapter does not exist or an error
					rtnCode = -1;
				}
				else
				{
					// This is a Cross fire configuration, use data from master adapter
					BDFDataStruct bdf = AdapterInformation.GetBDF(demAdapterIndex);
					// A secondary adapter is queried through its active adapter's index and device
					// name, with its own BDF, and useBDF set to true.
					rtnCode = this.GetPRIRETIAAdapterInfoExt(activeAdapter, demAdapterIndex, bdf, true, ref priretiaAdapterInfoExt);
				}
				return rtnCode;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}
		#endregion
		#endregion

		private int GetPRIRETIAAdapterInfoExt(int demHostAdapterIndex, int demTargetAdapterIndex, BDFDataStruct BDF, bool useBDF, ref PRIRETIAAdapterInfoExtDataStruct priretiaAdapterInfoExt)
		{
			int rtnCode = 0;

			try
			{
				// Fields no successful query sets keep their default values in this local struct.
				PRIRETIAAdapterInfoExtDataStruct priretiaAdapterInfo = new PRIRETIAAdapterInfoExtDataStruct();

				Gdi32APICI.CIASICID priretiaASICIDStruct = new Gdi32APICI.CIASICID();
				rtnCode = DemCI.CIGetAsicID(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaASICIDStruct);
				if (0L == rtnCode)
				{
					priretiaAdapterInfo.DeviceID = (ushort)priretiaASICIDStruct.ulChipID;
					priretiaAdapterInfo.Revision = (ushort)priretiaASICIDStruct.ulEmulatedRevision;
					priretiaAdapterInfo.FamilyID = priretiaASICIDStruct.ulFamily;
					// Frame-buffer size is installed plus invisible VRAM. MemorySize starts from
					// the same value, and the extended query below may replace it.
					priretiaAdapterInfo.FbMemorySize = priretiaASICIDStruct.ulVramInstalled + priretiaASICIDStruct.ulVramInvisible;
					priretiaAdapterInfo.MemorySize = priretiaAdapterInfo.FbMemorySize;
					priretiaAdapterInfo.MemoryType = priretiaASICIDStruct.ulVramType;
					priretiaAdapterInfo.MemoryTypeString = this.GetMemoryTypeString((int)priretiaASICIDStruct.ulVramType);

					// When bit 0x80 is set, the MHz field is scaled by 100: usXClockMhz 850 gives
					// CoreClock 85000. Otherwise the raw usXClock is used. Bit 0x100 does the same
					// for the memory clock.
					if (0 < (priretiaASICIDStruct.ulFlags & 0x80))
					{
						priretiaAdapterInfo.CoreClock = priretiaASICIDStruct.usXClockMhz * 100ul;
					}
					else
					{
						priretiaAdapterInfo.CoreClock = priretiaASICIDStruct.usXClock;
					}

					if (0 < (priretiaASICIDStruct.ulFlags & 0x100))
					{
						priretiaAdapterInfo.MemoryClock = priretiaASICIDStruct.usMClockMhz * 100ul;
					}
					else
					{
						priretiaAdapterInfo.MemoryClock = priretiaASICIDStruct.usMClock;
					}

					priretiaAdapterInfo.SubsystemID = priretiaASICIDStruct.ulSubsystemID;

					priretiaAdapterInfo.Headless = ((priretiaASICIDStruct.ulFlags & 0x200) == 0x200);
				}

				//
				// CIGetAsicIDEXT overrides data returned by the base CIGetAsicID function
				//
				Gdi32APICI.CIASICID_EXT priretiaASICIDExtStruct = new Gdi32APICI.CIASICID_EXT();
				// rtnCode is reused here, so a CIGetAsicID failure is no longer visible once this
				// call returns.
				rtnCode = DemCI.CIGetAsicIDExt(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaASICIDExtStruct);

				if (0L == rtnCode)
				{
					// Both bits of 0x3000 must be set; one bit alone leaves MemorySize unchanged.
					uint localMemorySizeMask = 0x3000;
					if (DemShare.IsLHOS)
					{
						// On Longhorn, IF the HVM flag is set, the local visible and local invisible memory sizes
						// are invalid (they are set to 'actual local'), so sum up the sizes to get the real value
						if ((priretiaASICIDExtStruct.ulFlags & localMemorySizeMask) == localMemorySizeMask)
						{
							priretiaAdapterInfo.MemorySize = priretiaASICIDExtStruct.llLocalInvisibleHeapSize + priretiaASICIDExtStruct.llLocalVisibleHeapSize;
						}

						if (0 < (priretiaASICIDExtStruct.ulFlags & 0x400000))
						{
							// This check comes after the heap sum, so it wins when both apply; for
							// example 256 MB becomes 268435456 bytes.
							priretiaAdapterInfo.MemorySize = priretiaASICIDExtStruct.ulHyperMemorySizeMB * 1024ul * 1024ul;
						}
					}
					else
					{
						uint totalVideoMemorySize = 0;
						// On Windows 2000 or Windows XP, the value reported by the DI is better 
						// (CI reports bogus values on these systems), so replace the value with a DI escape function
						GetTotalVideoMemorySize(demHostAdapterIndex, BDF, useBDF, ref totalVideoMemorySize);
						// Outside IsLHOS, the DI total always replaces MemorySize first, and the
						// CI values are used only as a fallback.
						priretiaAdapterInfo.MemorySize = totalVideoMemorySize;

						// A size of 0 or 0xFFF00000 is treated as unusable and triggers the same
						// heap-sum and HyperMemory checks used on the IsLHOS path.
						if ((0 == priretiaAdapterInfo.MemorySize) || (0xFFF00000 == priretiaAdapterInfo.MemorySize))
						{
							// On Windows 2000 or Windows XP, fall back to the CI values
							// when the DI reports no usable size and the HVM flag is set
							if ((priretiaASICIDExtStruct.ulFlags & localMemorySizeMask) == localMemorySizeMask)
							{
								priretiaAdapterInfo.MemorySize = priretiaASICIDExtStruct.llLocalInvisibleHeapSize + priretiaASICIDExtStruct.llLocalVisibleHeapSize;
							}

							if (0 < (priretiaASICIDExtStruct.ulFlags & 0x400000))
							{
								priretiaAdapterInfo.MemorySize = priretiaASICIDExtStruct.ulHyperMemorySizeMB * 1024ul * 1024ul;
							}
						}
					}

					priretiaAdapterInfo.AvailQuadShaderPipes = priretiaASICIDExtStruct.ulAvailQuadShaderPipes;
					priretiaAdapterInfo.MaxQuadShaderPipes = priretiaASICIDExtStruct.ulMaxQuadShaderPipes;
					priretiaAdapterInfo.ParamCacheEntriesPerQuadPipe = priretiaASICIDExtStruct.ulParamCacheEntriesPerQuadPipe;
					priretiaAdapterInfo.NumHwGfxContexts = priretiaASICIDExtStruct.ulNumHwGfxContexts;
					priretiaAdapterInfo.MaxRbNumber = priretiaASICIDExtStruct.ulMaxRbNumber;
					priretiaAdapterInfo.ActiveRbNumber = priretiaASICIDExtStruct.ulActiveRbNumber;
					priretiaAdapterInfo.EnabledRbMask = priretiaASICIDExtStruct.ulEnabledRbMask;
					priretiaAdapterInfo.BootUpUMAClock = priretiaASICIDExtStruct.ulBootUpUMAClock;
					priretiaAdapterInfo.BootUpSidePortClock = priretiaASICIDExtStruct.ulBootUpSidePortClock;
					priretiaAdapterInfo.UMAChannelNumber = priretiaASICIDExtStruct.ulUMAChannelNumber;
					priretiaAdapterInfo.HTLinkFreq = priretiaASICIDExtStruct.ulHTLinkFreq;
					priretiaAdapterInfo.MaxHTLinkWidth = priretiaASICIDExtStruct.ulMaxHTLinkWidth;
					priretiaAdapterInfo.FBSideportSize = priretiaASICIDExtStruct.ulnstalledFBSideportSize;
				}

				Gdi32APIDI.DI_ADAPTERCLOCK_INFO diAdapterClockInfo = new Gdi32APIDI.DI_ADAPTERCLOCK_INFO();
				diAdapterClockInfo.ulSize = (uint)Marshal.SizeOf(diAdapterClockInfo);
				// On success these current clocks overwrite the CIGetAsicID values, whichever
				// scaling was applied there.
				rtnCode = DemDI.DIGetAdapterClockInfo(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref diAdapterClockInfo);
				if (rtnCode == 0)
				{
					// Even though DI escape does not return clock values in Mhz, we are replacing the CI value so we will get real-time
					// value since DI escape is directly hooked to ADL and CI escape is not
					priretiaAdapterInfo.CoreClock = diAdapterClockInfo.sCoreClk.ulCurrentClk;
					priretiaAdapterInfo.MemoryClock = diAdapterClockInfo.sMemoryClk.ulCurrentClk;
				}

				// The return code of this call is not checked; DriverPath keeps whatever the call
				// leaves in it.
				DemDI.DIGetSavedPath(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaAdapterInfo.DriverPath);

				// This is a hook to 6.14 style display manager.  It was added in 6.14.10.1105.  IF the adapter does not support the 
				// function, the display manager expect an ADAPTERCAPS structure with a size of 0, so that is what we pass
				Gdi32APIDI.ADAPTERCAPS priretiaAdapterCapsStruct = new Gdi32APIDI.ADAPTERCAPS();
				rtnCode = DemDI.DIGetAdapterCaps(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaAdapterCapsStruct);

				if (0L == rtnCode)
				{
					priretiaAdapterInfo.AdapterID = priretiaAdapterCapsStruct.ulAdapterID;
					priretiaAdapterInfo.NoOfControllers = (Int32)priretiaAdapterCapsStruct.ulNumControllers;
				}

				// Get the information we need about cross-fire
				priretiaAdapterInfo.NoOfAssociatedAdapters = AdapterInformation.GetAssociatedAdapters(demTargetAdapterIndex, out priretiaAdapterInfo.AssociatedAdapters);

				// ASIC Platform no longer used.
				priretiaAdapterInfo.ASICPlatform = 0;

				//
				// Determine if ASIC is a workstation ASIC
				//
				Gdi32APICI.CIWSINFO ciWSInfoStruct = new Gdi32APICI.CIWSINFO();
				// The result of this call is not checked, and both flags are derived from whatever
				// ulWSCaps1 holds afterwards.
				DemCI.CIGetWorkstationFlag(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref ciWSInfoStruct);
				if (1 == (ciWSInfoStruct.ulWSCaps1 & 1))
				{
					priretiaAdapterInfo.IsWorkstation = true;
				}
				else
				{
					priretiaAdapterInfo.IsWorkstation = false;
				}

				if (2 == (ciWSInfoStruct.ulWSCaps1 & 2))
				{
					priretiaAdapterInfo.IsFireMV = true;
				}
				else
				{
					priretiaAdapterInfo.IsFireMV = false;
				}

				//
				// Determine if the adapter is multifunction
				//
				Gdi32APIDI.ADAPTERCONFIG priretiaAdapterConfigStruct = new Gdi32APIDI.ADAPTERCONFIG();
				priretiaAdapterConfigStruct.ulSize = (uint)Marshal.SizeOf(priretiaAdapterConfigStruct);
				// ulConfig picks which configuration value is read. The flag is true only when the
				// call returns 0 and ulValue is exactly 1; any failure leaves it false.
				priretiaAdapterConfigStruct.ulConfig = 11;
				priretiaAdapterConfigStruct.ulReserved = new uint[5];
				rtnCode = DemDI.DIGetAdapterConfig(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaAdapterConfigStruct);
				if (0 == rtnCode)
				{
					if (1 == priretiaAdapterConfigStruct.ulValue)
					{
						priretiaAdapterInfo.IsMultifunction = true;
					}
					else
					{
						priretiaAdapterInfo.IsMultifunction = false;
					}
				}
				else
				{
					priretiaAdapterInfo.IsMultifunction = false;
				}


				//
				// Check for large desktop flag !!
				//
				priretiaAdapterConfigStruct = new Gdi32APIDI.ADAPTERCONFIG();
				priretiaAdapterConfigStruct.ulSize = (uint)Marshal.SizeOf(priretiaAdapterConfigStruct);
				// The same query pattern is run with ulConfig 4 in a freshly built struct, so
				// nothing carries over from the previous query.
				priretiaAdapterConfigStruct.ulConfig = 4;
				priretiaAdapterConfigStruct.ulReserved = new uint[5];
				rtnCode = DemDI.DIGetAdapterConfig(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaAdapterConfigStruct);
				if (0 == rtnCode)
				{
					if (1 == priretiaAdapterConfigStruct.ulValue)
					{
						priretiaAdapterInfo.IsPseudoLargeDesktopSupport = true;
					}
					else
					{
						priretiaAdapterInfo.IsPseudoLargeDesktopSupport = false;
					}
				}
				else
				{
					priretiaAdapterInfo.IsPseudoLargeDesktopSupport = false;
				}

				//
				// Check for UMA Frame Buffer support
				//
				Gdi32APICI.CIUSERSELECTIONS ciUserSelectionsStruct = new Gdi32APICI.CIUSERSELECTIONS();
				ciUserSelectionsStruct.ulSize = (uint)Marshal.SizeOf(ciUserSelectionsStruct);
				ciUserSelectionsStruct.ulSelectionId = 1; // this is a select for UMA Frame Buffer size
				// Only a return value of 2 marks UMA frame buffer as unsupported. Every other
				// value, including other failures, sets the flag to true.
				if (2 == DemCI.CIGetUserSelections(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref ciUserSelectionsStruct))
				{
					priretiaAdapterInfo.IsUMAFrameBufferSupport = false;
				}
				else
				{
					priretiaAdapterInfo.IsUMAFrameBufferSupport = true;
				}

				//
				// Determine Bus Type
				//
				Gdi32APICI.CICHIPSETID priretiaCHIPSETIDStruct = new Gdi32APICI.CICHIPSETID();
				rtnCode = DemCI.CIGetChipSetID(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaCHIPSETIDStruct);
				if (rtnCode == 0)
				{
					// The checks run in order and the first match wins: the PCIE capability bit,
					// then northbridge bit 0x40, then northbridge bit 0x800. If none match,
					// BusType is 1.
					if (0 < (priretiaCHIPSETIDStruct.ulCurrentPCIECaps & 1))
					{
						priretiaAdapterInfo.BusType = 3;
						priretiaAdapterInfo.CurrentPCIELaneWidth = priretiaCHIPSETIDStruct.ulCurrentPCIELaneWidth;
						priretiaAdapterInfo.MaxPCIELaneWidth = priretiaCHIPSETIDStruct.ulMaxPCIELaneWidth;
					}
					else if (0 < (priretiaCHIPSETIDStruct.ulNBCaps & 0x40))
					{
						priretiaAdapterInfo.BusType = 2;
						priretiaAdapterInfo.CurrentPCIELaneWidth = priretiaCHIPSETIDStruct.ulCurrentPCIELaneWidth;
						priretiaAdapterInfo.MaxPCIELaneWidth = priretiaCHIPSETIDStruct.ulMaxPCIELaneWidth;
					}
					else if (0 < (priretiaCHIPSETIDStruct.ulNBCaps & 0x800))
					{
						priretiaAdapterInfo.BusType = 0;

						// The current speed is a 1-based bit position turned into a value:
						// ulCurrentAGPSpeed 3 gives 2^2 = 4.
						priretiaAdapterInfo.CurrentAGPSpeed = (uint)Math.Pow(2, (priretiaCHIPSETIDStruct.ulCurrentAGPSpeed - 1));          // Speed is encoded in bits from left to right
						priretiaAdapterInfo.SupportedAGPSpeed = priretiaCHIPSETIDStruct.ulSupportedAGPSpeeds;

						// The speed range we return is the max speed the asic supports, not nesc. what it is running on						
						for (int index = 0; index < 4; index++)
						{
							if (0 < ((uint)priretiaCHIPSETIDStruct.ulSupportedAGPSpeeds & (1 << index)))
							{
								priretiaAdapterInfo.AGPSpeedRange = (uint)index + 1;
							}
						}

						//
						// Determine if smartgart is installed
						//
						int BusCap = -1;
						// The registry value itself is unused; a successful read of
						// RequestedBusCaps is enough to set IsSmartgartInstalled.
						if (DemCI.CIGetRegistryDWordValue(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, 1, "", "RequestedBusCaps", ref BusCap) == 0)
						{
							priretiaAdapterInfo.IsSmartgartInstalled = true;
						}
						else
						{
							priretiaAdapterInfo.IsSmartgartInstalled = false;
						}
					}
					else // Bustype = PCI
					{
						priretiaAdapterInfo.BusType = 1;
					}
				}     // (rtnCode == 0)


				//
				// Retrieve vendor/device id of northbridge and southbridge
				//
				if (rtnCode == 0)
				{
					priretiaAdapterInfo.NBVendorID = priretiaCHIPSETIDStruct.usNBVendorID;
					priretiaAdapterInfo.NBDeviceID = priretiaCHIPSETIDStruct.usNBDeviceID;

					priretiaAdapterInfo.SBVendorID = priretiaCHIPSETIDStruct.usSBVendorID;
					priretiaAdapterInfo.SBDeviceID = priretiaCHIPSETIDStruct.usSBDeviceID;
				}

				//
				// Get Video Bios Information
				//
				Gdi32APICI.CIVIDEOBIOSINFO priretiaVBIOSStruct = new Gdi32APICI.CIVIDEOBIOSINFO();
				priretiaVBIOSStruct.ulSize = (uint)Marshal.SizeOf(priretiaVBIOSStruct);
				rtnCode = DemCI.CIGetVideoBiosInfo(demHostAdapterIndex, AdapterInformation.GetDeviceName(demHostAdapterIndex), BDF, useBDF, ref priretiaVBIOSStruct);
				// The BIOS strings default to empty, so a failed query or a cleared flag bit
				// yields "" instead of null.
				priretiaAdapterInfo.VideoBIOSVersion = "";
				priretiaAdapterInfo.VideoBIOSPartNumber = "";
				priretiaAdapterInfo.VideoBIOSDate = "";
				if (rtnCode == 0)
				{
					if ((priretiaVBIOSStruct.ulFlags & 2) == 2)
					{
						priretiaAdapterInfo.VideoBIOSVersion = priretiaVBIOSStruct.ucVersion;
					}
					if ((priretiaVBIOSStruct.ulFlags & 4) == 4)
					{
						priretiaAdapterInfo.VideoBIOSPartNumber = priretiaVBIOSStruct.ucPartNumber;
					}
					if ((priretiaVBIOSStruct.ulFlags & 8) == 8)
					{
						priretiaAdapterInfo.VideoBIOSDate = priretiaVBIOSStruct.ucDate;
					}
					if ((priretiaVBIOSStruct.ulFlags & 16) == 16)
					{
						// The BIOS memory type string replaces the one from GetMemoryTypeString,
						// and that changes the factor and list lookups in the DPM block below.
						priretiaAdapterInfo.MemoryTypeString = priretiaVBIOSStruct.ucVramTypeString;
					}
				}     // (rtnCode == 0)


				//
				// See if ASIC has DPM Hardware, if it does, get DPM state maximum DPM clocks
				//
				if (0 < (priretiaASICIDStruct.ulFlags & 0x80000000))
				{
					BDFDataStruct bdfStruct = this.AdapterInformation.GetBDF(demTargetAdapterIndex);
					String deviceName = this.AdapterInformation.GetDeviceName(demHostAdapterIndex);
					Gdi32APIPM.CWDDEPM_ODPARAMETERS overdriveStateParameters = new Gdi32APIPM.CWDDEPM_ODPARAMETERS();
					overdriveStateParameters.ulSize = (uint)Marshal.SizeOf(overdriveStateParameters);
					if (0 == DemPM.PMGetOD5Parameters(demTargetAdapterIndex, deviceName, bdfStruct, ref overdriveStateParameters))
					{
						List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> levelList = new List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL>();
						rtnCode = DemPM.PMGetOD5DefaultPerformanceLevels(demTargetAdapterIndex,
							deviceName, bdfStruct, (int)overdriveStateParameters.ulNumberOfPerformanceLevels,
							ref levelList);

						if (0 == rtnCode && 0 < overdriveStateParameters.ulNumberOfPerformanceLevels)
						{
							// Use the last performance level --- we need max clocks from max memory state
							int lastLevelIndex = (int)overdriveStateParameters.ulNumberOfPerformanceLevels - 1;
							uint maxCoreClock = levelList[lastLevelIndex].coreClock;
							uint maxMemClock = levelList[lastLevelIndex].memoryClock;

							uint memBandwidth = this.CalcMemoryBandwidth(maxMemClock, priretiaAdapterInfo.MemoryTypeString, priretiaASICIDStruct.ulVramBitWidth);
							bool foundStaticMaxClocksForMemory = this.MaxDPMClockOnlyMemoryList.Contains(priretiaAdapterInfo.MemoryTypeString);

							// DPM maxima replace the clocks only if both are nonzero and either
							// the bandwidth is nonzero or the memory type is in
							// MaxDPMClockOnlyMemoryList.
							if (0 < maxCoreClock && 0 < maxMemClock)
							{
								if ((0 < memBandwidth) || foundStaticMaxClocksForMemory)
								{
									priretiaAdapterInfo.CoreClock = maxCoreClock;
									priretiaAdapterInfo.MemoryClock = maxMemClock;
									priretiaAdapterInfo.MaxDpmTotalMemoryBandwidth = memBandwidth;
								}
							}
						}
					}
				}     // if GPU supports DPM

				// The caller's struct is assigned only here, so an exception anywhere above leaves
				// it untouched.
				priretiaAdapterInfoExt = priretiaAdapterInfo;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}

			// The returned code comes from the last query that assigned rtnCode: the video BIOS
			// call, or the PM level query when the DPM block reaches it.
			return rtnCode;
		}     // end of GetPRIRETIAAdapterInfoExt(int demHostAdapterIndex, int demTargetAdapterIndex, BDFDataStruct BDF, bool useBDF, ref PRIRETIAAdapterInfoExtDataStruct priretiaAdapterInfoExt)

		// Private methods

		private uint CalcMemoryBandwidth(uint maxMemoryClock, String memoryTypeString, uint vramBitWidth)
		{
			double bandwidth = 0;
			try
			{
				if (this.VidMemHCLKFactor.ContainsKey(memoryTypeString))
				{
					// Bus bytes times clock divided by 100 times the type factor. For example 256
					// bits, clock 120000 and GDDR5 give 32 * 120000 / 100 * 4 = 153600.
					bandwidth = ((vramBitWidth / 8.0) * maxMemoryClock / 100.0 * this.VidMemHCLKFactor[memoryTypeString]);
				}
				return (uint)Math.Round(bandwidth);
			}
			catch (OverflowException)
			{
				return 0;
			}
		}

	}
}

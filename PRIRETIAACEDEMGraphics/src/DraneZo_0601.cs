/*
 * Wraps driver queries and settings made through DemCI for one adapter at a time, covering very
 * large desktop, video theater mode, driver dump retrieval, and workstation and stereo capability
 * flags. Each call fills a Gdi32APICI struct, sets its ulSize with Marshal.SizeOf, passes it with
 * the adapter's device name from AdapterInformation, and turns the reply into booleans, ints or
 * arrays. For very large desktop, a get call yields driver-side candidate IDs and device paths,
 * and the paths are matched against AdapterInformation's device ID paths to give adapter indices.
 * The set call maps adapter indices back to driver IDs, so the candidate arrays from an earlier
 * get call must be passed to the later info and set calls. Each method other than the constructors
 * catches any exception and rethrows a new Exception that keeps only the original message.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;

namespace PRIRETIA.ACE.DEM.Graphics
{
	/// <summary>
	/// Summary description for VeryLargeDesktop.
	/// </summary>
	public sealed class VeryLargeDesktopSettings_0601 : DemBase, IDEMVeryLargeDesktopSettings_0601
	{
		private PRIRETIAAdapterInfo_0601 priretiaAdapterInfo;

		public VeryLargeDesktopSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
		{
			priretiaAdapterInfo = new PRIRETIAAdapterInfo_0601(demDITemp, demCITemp, adapterInformation);
		}

		/// IDEMVeryLargeDesktop
		public bool IsCurrentModeVeryLargeDesktopMode(int demAdapterIndex)
		{
			bool isVLD = false;
			int retVal = 0;

			try
			{
				Gdi32APICI.CIVLDMODEGET CIVLDMode = new Gdi32APICI.CIVLDMODEGET();    
				CIVLDMode.ulSize = (uint) Marshal.SizeOf(CIVLDMode);
	
				retVal = DemCI.CIGetVeryLargeDesktop(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref CIVLDMode);
				
				// A mode counts as very large desktop only when the call returned 0, bit 0x1 of
				// ulFlags is set and ulVLDMode is at least 1; e.g. ulFlags 0x5 with ulVLDMode 2
				// gives true, while ulFlags 0x4 gives false whatever the mode. Unlike the other
				// getters, ulRetCode is not tested here.
				if ((0 == retVal) && (0 < (CIVLDMode.ulFlags & 0x1)) && (CIVLDMode.ulVLDMode >= 1))
				{
					isVLD = true;
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return isVLD;
		}
		/// <summary>
		/// Returns the raw result of CIGetVeryLargeDesktop and fills the three out arrays only when
		/// that result is 0, ulRetCode is 0 and bit 0x4 of ulFlags is set; otherwise the caller
		/// gets the empty arrays below. GetVeryLargeDesktopInfo and SetVeryLargeDesktopInfo take
		/// these arrays as input, so keep them from the same adapter.
		/// </summary>
		public int GetVeryLargeDesktopDriverCandidates(int demAdapterIndex,
													   out int[] candidatesDriverID, 
													   out string[] candidatesDriverGUID, 
													   out int[] possibleParticipants)
		{
			int retVal = 0;

			try
			{
				// initialize
				candidatesDriverID		= new int[0];
				candidatesDriverGUID	= new string[0];
				possibleParticipants	= new int[0];

				Gdi32APICI.CIVLDMODEGET CIVLDMode = new Gdi32APICI.CIVLDMODEGET();    
				CIVLDMode.ulSize = (uint) Marshal.SizeOf(CIVLDMode);
				
				retVal = DemCI.CIGetVeryLargeDesktop(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref CIVLDMode);

				if ((0 == retVal) && (CIVLDMode.ulRetCode == 0) && (0 < (CIVLDMode.ulFlags & 0x4)))
				{
					FetchCandidatesIDDriverGUIDPossibleParticipants(out candidatesDriverID, out candidatesDriverGUID, out possibleParticipants, CIVLDMode);
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Reads the current state into veryLargeDesktopInfo, relying on candidate arrays from an
		/// earlier GetVeryLargeDesktopDriverCandidates call to turn the driver IDs in
		/// ulVLDParticipants into adapter indices. When the success check fails, only Supported and
		/// RetCode are written and the other fields keep whatever the caller passed in.
		/// </summary>
		public int GetVeryLargeDesktopInfo(int demAdapterIndex, 
										   int[] candidatesDriverID, 
										   string[] candidatesDriverGUID, 
										   int[] possibleParticipants, 
								  ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo)
		{
			int retVal = 0;

			veryLargeDesktopInfo.Supported = false;
			
			try 
			{	
				Gdi32APICI.CIVLDMODEGET CIVLDMode = new Gdi32APICI.CIVLDMODEGET();    
				CIVLDMode.ulSize = (uint) Marshal.SizeOf(CIVLDMode);

				retVal = DemCI.CIGetVeryLargeDesktop(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref CIVLDMode);
				// Copied before the success check, so the caller sees the driver's code even when
				// the info fields are not filled.
				veryLargeDesktopInfo.RetCode = (int) CIVLDMode.ulRetCode;

				if ((0 == retVal) && (CIVLDMode.ulRetCode == 0) && (0 < (CIVLDMode.ulFlags & 0x4)))
				{
					// Supported stays false here; the participant loop below sets it to true
					// only when this adapter's own index appears in possibleParticipants.
					veryLargeDesktopInfo.DefaultStatus	 = false;
					veryLargeDesktopInfo.Mode			 = (int)CIVLDMode.ulVLDMode;	
					// Gets one slot per participant the driver reports: each driver ID is looked
					// up in candidatesDriverID and replaced by the adapter index of that
					// candidate's device path, giving -1 when the path matches no adapter and 0
					// when the ID is not among the candidates at all.
					veryLargeDesktopInfo.CurrentParticipants = GetCurrentVeryLargeDesktopDEMAdapterList(CIVLDMode.ulVLDParticipants, CIVLDMode.sulVLDParticipants, candidatesDriverID.GetLength(0), candidatesDriverID, candidatesDriverGUID);

					// CurrentStatus is true only with a nonzero mode and at least two
					// participants; e.g. mode 1 with participants {0,1} gives true, while mode 1
					// with {0} or mode 0 with {0,1} gives false.
					if ((veryLargeDesktopInfo.Mode == 0) || (veryLargeDesktopInfo.CurrentParticipants.GetLength(0) <= 1))
					{
						veryLargeDesktopInfo.CurrentStatus	 = false;
					}
					else
					{
						veryLargeDesktopInfo.CurrentStatus	 = true;
					}

					if (0 <= candidatesDriverID.GetLength(0))
					{
						// Supported means this adapter's index appears among the indices derived
						// from the candidates' device paths, not that the adapter is currently
						// participating.
						foreach(int adapterId in possibleParticipants)
						{
							if (adapterId == demAdapterIndex)
							{
								veryLargeDesktopInfo.Supported = true;
								break;
							}
						}
					}
				}		
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Does the work of GetVeryLargeDesktopDriverCandidates followed by GetVeryLargeDesktopInfo
		/// with a single driver query, so the candidate arrays and the info come from the same
		/// reply. The same success check gates both the arrays and every info field except RetCode
		/// and Supported.
		/// </summary>
		public int GetVeryLargeDesktopInfoAndDriverCandidates(int demAdapterIndex, 
															  out int[] candidatesDriverID, 
															  out string[] candidatesDriverGUID, 
															  out int[] possibleParticipants, 
													          ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo)
		{
			int retVal = 0;

			veryLargeDesktopInfo.Supported = false;
				
			try
			{
				// initialize
				candidatesDriverID		= new int[0];
				candidatesDriverGUID	= new string[0];
				possibleParticipants	= new int[0];

				Gdi32APICI.CIVLDMODEGET CIVLDMode = new Gdi32APICI.CIVLDMODEGET();    
				CIVLDMode.ulSize = (uint) Marshal.SizeOf(CIVLDMode);

				retVal = DemCI.CIGetVeryLargeDesktop(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref CIVLDMode);
				veryLargeDesktopInfo.RetCode = (int) CIVLDMode.ulRetCode;

				if ((0 == retVal) && (CIVLDMode.ulRetCode == 0) && (0 < (CIVLDMode.ulFlags & 0x4)))
				{
					FetchCandidatesIDDriverGUIDPossibleParticipants(out candidatesDriverID, out candidatesDriverGUID, out possibleParticipants, CIVLDMode);	
		
					veryLargeDesktopInfo.DefaultStatus		 = false;
					veryLargeDesktopInfo.Mode				 = (int) CIVLDMode.ulVLDMode;
					// Uses the candidate arrays just filled from this same reply, so driver IDs
					// and device paths line up with the participant list.
					veryLargeDesktopInfo.CurrentParticipants = GetCurrentVeryLargeDesktopDEMAdapterList(CIVLDMode.ulVLDParticipants, CIVLDMode.sulVLDParticipants, candidatesDriverID.GetLength(0), candidatesDriverID, candidatesDriverGUID);

					if ((veryLargeDesktopInfo.Mode == 0) || (veryLargeDesktopInfo.CurrentParticipants.GetLength(0) <= 1))
					{
						veryLargeDesktopInfo.CurrentStatus	 = false;
					}
					else
					{
						veryLargeDesktopInfo.CurrentStatus	 = true;
					}

					if (0 <= candidatesDriverID.GetLength(0))
					{
						foreach(int adapterId in possibleParticipants)
						{
							if (adapterId == demAdapterIndex)
							{
								veryLargeDesktopInfo.Supported = true;
								break;
							}
						}
					}
				}	
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Builds a set request from veryLargeDesktopInfo: with CurrentStatus true it sends Mode
		/// and the participants converted back to driver IDs, otherwise it only asks for the
		/// disabled mode. The candidate arrays must come from an earlier get call so the
		/// adapter-index-to-driver-ID mapping matches the driver's list. Besides clearing
		/// Supported, only RetCode is written back.
		/// </summary>
		public int SetVeryLargeDesktopInfo(int demAdapterIndex, 
										   int[] candidatesDriverID, 
										   string[] candidatesDriverGUID, 
										   ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo)
		{
			int retVal = 0;
			veryLargeDesktopInfo.Supported = false;
				
			try
			{
				Gdi32APICI.CIVLDMODEGET CIVLDModeGet = new Gdi32APICI.CIVLDMODEGET();
				Gdi32APICI.CIVLDMODESET CIVLDModeSet = new Gdi32APICI.CIVLDMODESET();

				if (veryLargeDesktopInfo.CurrentStatus)
				{
					CIVLDModeSet.ulSize								 = (uint) Marshal.SizeOf(CIVLDModeSet);
					// Both flags are set so one request carries the mode and the participant list
					// together.
					CIVLDModeSet.ulFlags							 = (uint) (Gdi32APICI.CIVLDMODE.SETMODE | Gdi32APICI.CIVLDMODE.SETPARTICIPANTS);
					CIVLDModeSet.ulVLDMode							 = (uint) veryLargeDesktopInfo.Mode;
					CIVLDModeSet.ulVLDParticipants					 = (uint) veryLargeDesktopInfo.CurrentParticipants.GetLength(0);
					// Each adapter index in CurrentParticipants becomes the driver ID at the
					// matching candidate position, and an index with no matching candidate leaves
					// 0 in its slot; e.g. candidate IDs {7,9} whose paths map to adapters {1,0},
					// with participants {0,1}, become {9,7}.
					CIVLDModeSet.sulVLDParticipants					 = GetVeryLargeDesktopDriverAdapterList(veryLargeDesktopInfo.CurrentParticipants.GetLength(0), veryLargeDesktopInfo.CurrentParticipants, candidatesDriverID.GetLength(0), candidatesDriverID, candidatesDriverGUID);
				}
				else
				{
					CIVLDModeSet.ulSize								 = (uint) Marshal.SizeOf(CIVLDModeSet);
					// Only SETMODE is flagged here, so the participant fields of the set struct
					// are left at their defaults.
					CIVLDModeSet.ulFlags							 = (uint) Gdi32APICI.CIVLDMODE.SETMODE;
					CIVLDModeSet.ulVLDMode							 = (uint) Gdi32APICI.CIVLDBHEDMODE.CIVLDDISABLED;
				}
	
				// This struct receives the driver's reply, and only its ulRetCode is read back.
				CIVLDModeGet.ulSize									 = (uint) Marshal.SizeOf(CIVLDModeGet);
				
				retVal = DemCI.CISetVeryLargeDesktop(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), CIVLDModeSet, ref CIVLDModeGet);
				veryLargeDesktopInfo.RetCode = (int) CIVLDModeGet.ulRetCode;
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}

		/// <summary>
		/// Copies ulVLDCandidates driver IDs from sulVLDCandidates and the sixteen ucDevicePath
		/// fields into a 16-slot array, then maps each of the first ulVLDCandidates paths to an
		/// adapter index. Position i in all three output arrays refers to the same candidate.
		/// </summary>
		private void FetchCandidatesIDDriverGUIDPossibleParticipants(out int[] candidatesDriverID, 
																	 out string[] candidatesDriverGUID,
																	 out int[] possibleParticipants,
																	 Gdi32APICI.CIVLDMODEGET vldModeGet)
		{
			try
			{
				candidatesDriverID		= new int[vldModeGet.ulVLDCandidates];
				candidatesDriverGUID	= new string[16];

				int i=0;			
				for (i=0; i < (int)vldModeGet.ulVLDCandidates; i++)
				{
					candidatesDriverID[i] = (int) vldModeGet.sulVLDCandidates[i];
				}
				
				// The paths arrive as sixteen separately named struct fields, so the switch picks
				// the field that belongs to each index.
				for (i=0; i < 16; i++)
				{
					switch (i)
					{
						case 0:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath00;
							break;
						case 1:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath01;
							break;
						case 2:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath02;
							break;
						case 3:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath03;
							break;
						case 4:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath04;
							break;
						case 5:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath05;
							break;
						case 6:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath06;
							break;
						case 7:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath07;
							break;
						case 8:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath08;
							break;
						case 9:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath09;
							break;
						case 10:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath10;
							break;
						case 11:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath11;
							break;
						case 12:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath12;
							break;
						case 13:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath13;
							break;
						case 14:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath14;
							break;
						case 15:     
							candidatesDriverGUID[i] = vldModeGet.ucDevicePath15;
							break;
					}
				}
				
				possibleParticipants   = GetPossibleVeryLargeDesktopDEMAdapterList(candidatesDriverID.GetLength(0), candidatesDriverGUID);
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}
		}
		/// <summary>
		/// Returns one adapter index per candidate in candidate order, with -1 for a path that
		/// matches no present adapter; only the first inputListCount paths are read.
		/// </summary>
		private int[] GetPossibleVeryLargeDesktopDEMAdapterList(int inputListCount, string[] candidatesGUIDList)
		{
			int[] possibleVeryLargeDesktopAdapterList = new int[inputListCount];
				
			try
			{
				for (int i=0; i < inputListCount; i++)
				{
					possibleVeryLargeDesktopAdapterList[i]	= GetVeryLargeDesktopDEMAdapterIndex(candidatesGUIDList[i]);
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return possibleVeryLargeDesktopAdapterList;
		}
		/// <summary>
		/// The inner search stops at the first candidate whose ID equals the reported participant,
		/// so with duplicate IDs the earlier candidate's device path decides the adapter index.
		/// </summary>
		private int[] GetCurrentVeryLargeDesktopDEMAdapterList(uint inputListCount, uint[] inputList, int candidatesListCount, int[] candidatesList, string[] candidatesGUIDList)
		{
			int[] currentVeryLargeDesktopAdapterList = new int[inputListCount];
				
			try
			{
				for (int i=0; i < inputListCount; i++)
				{
					for (int j=0; j < candidatesListCount; j++)
					{
						if (inputList[i] == candidatesList[j])
						{
							currentVeryLargeDesktopAdapterList[i]	= GetVeryLargeDesktopDEMAdapterIndex(candidatesGUIDList[j]);
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return currentVeryLargeDesktopAdapterList;
		}
		/// <summary>
		/// Inverse of GetCurrentVeryLargeDesktopDEMAdapterList: recomputes the adapter index of
		/// every candidate, then for each requested index takes the driver ID of the first
		/// candidate with that index. A requested index of -1 matches the first candidate whose
		/// path found no adapter.
		/// </summary>
		private uint[] GetVeryLargeDesktopDriverAdapterList(int inputListCount, int[] inputList, int candidatesListCount, int[] candidatesList, string[] candidatesGUIDList)
		{
			uint[] veryLargeDesktopDriverAdapterList = new uint[inputListCount];
				
			try
			{
				int[] possibleVLDAdapterList = GetPossibleVeryLargeDesktopDEMAdapterList(candidatesListCount, candidatesGUIDList);
				
				for (int i=0; i < inputListCount; i++)
				{
					for (int j=0; j < possibleVLDAdapterList.GetLength(0); j++)
					{
						if (inputList[i] == possibleVLDAdapterList[j])
						{
							veryLargeDesktopDriverAdapterList[i]		= (uint) candidatesList[j];
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return veryLargeDesktopDriverAdapterList;
		}
		/// <summary>
		/// Both strings are lowercased with the invariant culture, the adapter's device ID path is
		/// cut to begin at its first "system", and the two are compared after trimming whitespace.
		/// Returns the first matching adapter index, or -1 for null, empty or unmatched input.
		/// </summary>
		private int GetVeryLargeDesktopDEMAdapterIndex(string guid)
		{
			int demAdapterIndex = -1;

			try
			{
				if ((guid != null) && ("" != guid))
				{
					string deviceGUID = guid.ToLower(CultureInfo.InvariantCulture);

					for (int i=0; i < AdapterInformation.GetPresentAdapterCount(); i++)
					{
						string demAdapterGUID = AdapterInformation.GetDeviceIDPath(i).ToLower(CultureInfo.InvariantCulture);

						int idx = demAdapterGUID.IndexOf("system");
						if (-1 != idx)
						{
							demAdapterGUID = demAdapterGUID.Substring(idx);
						}
						
						// Requiring idx means an adapter whose path contains no "system" never
						// matches, even when the full strings are equal.
						if ((-1 != idx) && (deviceGUID.Trim()	== demAdapterGUID.Trim()))
						{
							demAdapterIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return demAdapterIndex;
		}
	}
	/// <summary>
	/// Summary description for VideoTheaterMode_0601.
	/// </summary>
	public class VideoTheaterModeSettings_0601 : DemBase, IDEMVideoTheaterModeSettings_0601
	{
		public VideoTheaterModeSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
		{}

		/// IDEMVideoTheaterModeSettings
		public int GetVideoTheaterModeInfo(int demAdapterIndex, ref int overlayDisplayMode, ref int theaterModeSettings)
		{
			int retVal = 0;

			try
			{
				// The ref outputs are written only when the call returns 0; otherwise they keep
				// the caller's values and the nonzero result is returned.
				Gdi32APICI.CIOVLTHEATERMODE CIOvlTheaterMode = new Gdi32APICI.CIOVLTHEATERMODE();
	
				CIOvlTheaterMode.ulSize = (uint) Marshal.SizeOf(CIOvlTheaterMode);
				retVal = DemCI.CIGetTheaterMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref CIOvlTheaterMode);

				if (retVal == 0)
				{
					overlayDisplayMode = (int) CIOvlTheaterMode.ulOvlTheaterMode;
					theaterModeSettings = (int) CIOvlTheaterMode.ulOvlSavedSettings;
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Sends both values in one struct with the THEATER_MODE and OVERLAY_SETTINGS flags, so the
		/// driver receives the mode and the saved overlay settings together, with ulOvlDisableFlags
		/// set to 0.
		/// </summary>
		public int SetVideoTheaterModeInfo(int demAdapterIndex, int overlayDisplayMode, int theaterModeSettings)
		{
			int retVal = 0;

			try
			{
				Gdi32APICI.CIOVLTHEATERMODE CIOvlTheaterMode = new Gdi32APICI.CIOVLTHEATERMODE();

				CIOvlTheaterMode.ulSize = (uint) Marshal.SizeOf(CIOvlTheaterMode);

				CIOvlTheaterMode.ulOvlTheaterMode		= (uint) overlayDisplayMode;
				CIOvlTheaterMode.ulOvlSavedSettings		= (uint) theaterModeSettings;      
				CIOvlTheaterMode.ulOvlDisableFlags		= 0; 
				CIOvlTheaterMode.ulFlags				= (uint) (Gdi32APICI.CIOVLTHEATERMODE_FLAGS.THEATER_MODE | Gdi32APICI.CIOVLTHEATERMODE_FLAGS.OVERLAY_SETTINGS); 
				CIOvlTheaterMode.ulPadding				= new uint[2];

				retVal = DemCI.CISetTheaterMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), CIOvlTheaterMode);
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
	}

	public class VPURecoverInfo_0601 : DemBase, IDEMVPURecoverInfo_0601
	{
			public VPURecoverInfo_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
			{}

			/// <summary>
			/// Walks present adapters in order and stops at the first whose dump reply has every
			/// VALID_DRIVERDUMP bit set: its ucDriverDump bytes go to a file named crash in the
			/// system directory, and filePath and demAdapterIndex report it. needReboot becomes
			/// true only when CHECKPOINT_STATUS is set and ulRetCode equals DUMP_NEEDCONFIRM. With
			/// no valid dump, filePath and demAdapterIndex keep the caller's values, and the result
			/// is that of the last driver call, or 0 when no adapters are present.
			/// </summary>
			public int GetDriverDumpData(ref bool needReboot , ref string filePath , ref int demAdapterIndex)
			{
				int retVal = 0;			
				needReboot = false;

				try
				{
					// Loop through adapters
					for (int i=0; i < AdapterInformation.GetPresentAdapterCount(); i++)
					{
						Gdi32APICI.CIDRIVERDUMP	driverDump = new Gdi32APICI.CIDRIVERDUMP();
						driverDump.ulSize = (uint) Marshal.SizeOf(driverDump);

						retVal = DemCI.CIGetDumpData(demAdapterIndex, AdapterInformation.GetDeviceName(i), ref driverDump);

						if (retVal == 0 && (driverDump.ulFlags & (uint)Gdi32APICI.CIDRIVERDUMP_FLAGS.VALID_DRIVERDUMP) == (uint)Gdi32APICI.CIDRIVERDUMP_FLAGS.VALID_DRIVERDUMP)
						{
							filePath = System.Environment.SystemDirectory + @"\crash";

							// File.Create replaces any earlier dump at the same path.
							FileStream		fileStream = File.Create(filePath);
							BinaryWriter	writter    = new BinaryWriter((Stream)fileStream);
							writter.Write(driverDump.ucDriverDump);
							demAdapterIndex = i;							
							// Closing the BinaryWriter also closes fileStream, flushing the dump
							// to disk.
							writter.Close(); 
			
							if((driverDump.ulFlags & (uint)Gdi32APICI.CIDRIVERDUMP_FLAGS.CHECKPOINT_STATUS) == (uint)Gdi32APICI.CIDRIVERDUMP_FLAGS.CHECKPOINT_STATUS)
							{
								if (driverDump.ulRetCode == (uint)CIDRIVERDUMP_RETCODE.DUMP_NEEDCONFIRM) 
								{
									needReboot = true;
								}
								else
								{
									needReboot = false;
								}
							}
							break;
						}
					}
				}
				catch(Exception e)
				{
					throw new Exception (e.Message);
				}

				return retVal;
			}
	}

	/// <summary>
	/// Summary description for WorkstationSettings_0601.
	/// </summary>
	public class WorkstationSettings_0601 : DemBase, IDEMWorkstationSettings_0601
	{
		public WorkstationSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
		{}

		/// IDEMWorkstationSettings
		public int IsWorkstation(int demAdapterIndex, ref bool workstationSupport)
		{
			// Stays 0 unless an exception is thrown; the answer is carried only by
			// workstationSupport.
			int retVal = 0;

			try
			{
				Gdi32APICI.CIWSINFO driverIsWS = new Gdi32APICI.CIWSINFO();
	
				DemCI.CIGetWorkstationFlag(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref driverIsWS);

				// Comparing the masked value with the whole mask requires every bit of
				// CI_GDIWS_SUPPORTED to be present in ulWSCaps1, not just one of them.
				if (((uint)Gdi32APICI.CIWORKSTATION.CI_GDIWS_SUPPORTED) == ((uint)Gdi32APICI.CIWORKSTATION.CI_GDIWS_SUPPORTED & driverIsWS.ulWSCaps1))
				{
					workstationSupport = true;
				}
				else
				{
					workstationSupport = false;
				}	
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Same pattern as IsWorkstation, testing CI_FIREMV_WORKSTATION in ulWSCaps1 with its own
		/// driver query, and returning 0 unless an exception is thrown.
		/// </summary>
		public int IsFireMV(int demAdapterIndex, ref bool fireMV)
		{
			int retVal = 0;

			try
			{
				Gdi32APICI.CIWSINFO driverIsWS = new Gdi32APICI.CIWSINFO();
	
				DemCI.CIGetWorkstationFlag(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref driverIsWS);

				if (((uint) Gdi32APICI.CIWORKSTATION.CI_FIREMV_WORKSTATION) == ((uint) Gdi32APICI.CIWORKSTATION.CI_FIREMV_WORKSTATION & driverIsWS.ulWSCaps1))
				{
					fireMV = true;
				}
				else
				{
					fireMV = false;
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// stereoSupportType is written only when the call returns 0, and then keeps the caller's
		/// value otherwise. Any single bit of a mask suffices here, OVERUND wins when both stereo
		/// bits are set, and UNKNOWN is reported when neither is.
		/// </summary>
		public int GetStereoSupport(int demAdapterIndex, ref int stereoSupportType)
		{
			int retVal = -1;

			try
			{

				Gdi32APICI.CIDRIVERCAPS drvCaps = new Gdi32APICI.CIDRIVERCAPS();
				drvCaps.ulSize = (uint)Marshal.SizeOf(drvCaps);

				retVal = DemCI.CIGetDriverCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref drvCaps);

				if (retVal == 0)
				{
					if ((((uint) Gdi32APICI.CIDRVCAPS.CICAPS_STEREO_OVERUND) & drvCaps.ulDriverCaps1) > 0)
					{
						stereoSupportType = ((int) Gdi32APICI.CIDRVCAPS.CICAPS_STEREO_OVERUND);
					}		
					else if ((((uint) Gdi32APICI.CIDRVCAPS.CICAPS_STEREO_SIDEBYSIDE) & drvCaps.ulDriverCaps1) > 0)
					{
						stereoSupportType = ((int) Gdi32APICI.CIDRVCAPS.CICAPS_STEREO_SIDEBYSIDE);
					}		
					else
					{
						stereoSupportType = (int) Gdi32APICI.CIDRVCAPS.UNKNOWN;
					}	
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
	}

	/// <summary>
	/// Summary description for WorkstationSettings_0712.
	/// </summary>
	public class WorkstationSettings_0712 : DemBase, IDEMWorkstationSettings_0712
	{
		public WorkstationSettings_0712(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
		{}

		/// IDEMWorkstationSettings_0712
		public int GetWorkstationFeatureSupport(int demAdapterIndex, int wsFeature, ref bool wsFeatureSupported)
		{
			// Stays -1 when wsFeature is outside 0 to 7, so the driver is not queried and the
			// caller sees -1 together with false.
			int retVal = -1;

			wsFeatureSupported = false;

			try
			{
				if ((wsFeature == 0) || 
					(wsFeature == 1) ||
					(wsFeature == 2) ||
					(wsFeature == 3) ||
					(wsFeature == 4) ||
					(wsFeature == 5) ||
					(wsFeature == 6) ||					
					(wsFeature == 7))
				{
					Gdi32APICI.CIDRIVERCAPS drvCaps = new Gdi32APICI.CIDRIVERCAPS();
					drvCaps.ulSize = (uint)Marshal.SizeOf(drvCaps);

					retVal = DemCI.CIGetDriverCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref drvCaps);

					if (retVal == 0)
					{
						// Feature to bit mapping: 0 needs 0x20, 1 needs 0x10, features 2, 4 and 5
						// share 0x2, 3 needs 0x40, 6 needs 0x40 and 0x80, and 7 needs 0x40 and
						// 0x100; e.g. ulDriverCaps1 of 0xC0 makes features 3 and 6 true but 7
						// false.
						if (((wsFeature == 0) && ((0x20  & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 1) && ((0x10  & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 2) && ((0x2   & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 4) && ((0x2   & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 5) && ((0x2   & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 3) && ((0x40  & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 6) && ((0x40  & drvCaps.ulDriverCaps1) > 0) && ((0x80  & drvCaps.ulDriverCaps1) > 0)) ||
							((wsFeature == 7) && ((0x40  & drvCaps.ulDriverCaps1) > 0) && ((0x100 & drvCaps.ulDriverCaps1) > 0)))
						{
							wsFeatureSupported = true;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
	}

	/// <summary>
	/// Summary description for WorkstationSettings_0906.
	/// </summary>
	public class WorkstationSettings_0906 : DemBase, IDEMWorkstationSettings_0906
	{
		public WorkstationSettings_0906(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
		{}

		/// IDEMWorkstationSettings_0906
		public int GetLoadBalanceFeatureAvailable(int demAdapterIndex, ref bool loadBalanceFeatureAvailable)
		{
			// Stays 0 unless an exception is thrown; the answer is carried only by
			// loadBalanceFeatureAvailable.
			int retVal = 0;

			try
			{
				Gdi32APICI.CIWSINFO driverIsWS = new Gdi32APICI.CIWSINFO();
	
				DemCI.CIGetWorkstationFlag(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref driverIsWS);

				// Every bit of CI_LOAD_BALANCE_AVAILABLE must be present in ulWSCaps1 for the
				// feature to count as available.
				if (((uint) Gdi32APICI.CIWORKSTATION.CI_LOAD_BALANCE_AVAILABLE) == ((uint)Gdi32APICI.CIWORKSTATION.CI_LOAD_BALANCE_AVAILABLE & driverIsWS.ulWSCaps1))
				{
					loadBalanceFeatureAvailable = true;
				}
				else
				{
					loadBalanceFeatureAvailable = false;
				}	
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
		/// <summary>
		/// Tests a separate flag, CI_LOAD_BALANCE_SUPPORTED, with its own driver query, so calling
		/// both load balance methods queries the driver twice and each flag is judged
		/// independently.
		/// </summary>
		public int GetLoadBalanceFeatureSupport(int demAdapterIndex, ref bool loadBalanceFeatureSupport)
		{
			int retVal = 0;

			try
			{
				Gdi32APICI.CIWSINFO driverIsWS = new Gdi32APICI.CIWSINFO();
	
				DemCI.CIGetWorkstationFlag(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref driverIsWS);

				if (((uint) Gdi32APICI.CIWORKSTATION.CI_LOAD_BALANCE_SUPPORTED) == ((uint)Gdi32APICI.CIWORKSTATION.CI_LOAD_BALANCE_SUPPORTED & driverIsWS.ulWSCaps1))
				{
					loadBalanceFeatureSupport = true;
				}
				else
				{
					loadBalanceFeatureSupport = false;
				}	
			}
			catch(Exception e)
			{
				throw new Exception (e.Message);
			}

			return retVal;
		}
	}
}

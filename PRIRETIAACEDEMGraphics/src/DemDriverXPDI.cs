/*
 * Sends display-driver queries and settings to the graphics driver as GDI escapes. Nearly every
 * method opens a device context for the named display, fills a command header with its size, an
 * escape ID and sometimes a display or controller index, calls the vendor escape through
 * ExtEscapeX or TraceExtEscape, copies any result out and deletes the context. Gets send either
 * the header alone or the whole command when its payload carries request data. Sets send
 * everything and request no output. Temperature reads use the helper made in the constructor, and
 * BDF overloads first resolve the header index. Calls share no state beyond that helper and the
 * tracing hookup.
 */
using System;
using System.Runtime.InteropServices;
using DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
	using static Gdi32APIDI;

	/// <summary>
	/// Summary description for Core DIX XP.
	/// </summary>
	public sealed class DemDriverXPDI : DemDriverDI
	{
		/// <summary>
		/// Helper for the thermal queries; those two methods use it instead of an escape on a
		/// device context.
		/// </summary>
		private Priretia2ed priretia2ed;

		// Constructor

		/// <summary>
		/// Initialize an instance of the DemDriverXPDI class.
		/// </summary>
		internal DemDriverXPDI() : base()
		{
			// The 32-bit helper is the one created here, so every temperature call goes through
			// it.
			priretia2ed = new Priretia2ed32();
			TraceSourceName = "CWDDEDI";
		}


		// Destructor

		/// <summary>
		/// Destructor
		/// </summary>
		~DemDriverXPDI()
		{
			// Finalizer: detaches the trace source from the GDI wrapper so the wrapper stops
			// holding a logger from a collected driver object.
			EnableTracing(false);
		}


		// Methods

		#region Diagnostics

		/// <summary>
		/// Enable or disable platform-specific diagnostics messaging.
		/// </summary>
		/// <remarks>
		/// When enabling diagnostics the framework's TraceSource object will be
		/// used as the diagnostics logger.
		/// </remarks>
		/// <param name="enable">Pass true to enable diagnostics messaging.
		/// Pass false to disable diagnostics messaging.</param>
		internal sealed override void
			DoEnableTracing(bool enable)
		{
			// Passing null turns tracing off in the wrapper. A non-null source routes escape
			// diagnostics to the framework logger.
			Gdi32APIDI.ConfigureTracing(enable ? traceSource : null);
		}
		#endregion

		#region  DEM.Graphics.DemDriver Members

		/// <summary>
		/// Pattern used by every escape method below: open a device context for the display, fill
		/// the command header with its own size and escape ID, call the vendor escape, then delete
		/// the context. The result is 0 on success, the escape's error code otherwise, or
		/// GDI_ERROR_DEVICE_NOT_FOUND when no device context could be opened.
		/// </summary>
		internal override int DIGetSavedPath(int adapterIndex, string displayName, ref string regPath)
		{
			int ret;

			IntPtr hDC;

			// CreateHDC is called afresh on every call and nothing is cached, so two calls never
			// share a context. A zero handle sends the method straight to the not-found branch,
			// and regPath is not touched.
			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				// The command here is the bare header, because this escape needs no input payload.
				CWDDECMD gdiCmd = new CWDDECMD();
				SAVEDATA saveData = new SAVEDATA();

				// Marshal.SizeOf gives the marshaled size of the layout, which is the byte count
				// handed to the escape call. It is not the managed size of the struct.
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd);
				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_SAVEDPATH;

				int outputLength = Marshal.SizeOf<SAVEDATA>(saveData);
				// The output structure carries its own size so the driver can check the buffer
				// matches the layout it expects.
				saveData.ulSize = (uint)outputLength;

				// The input is the header alone. The output is the separate saveData buffer, whose
				// cStrName field becomes the returned path.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref saveData);

				if (0 == ret)
				{
					// regPath is left unchanged on failure.
					regPath = saveData.cStrName;
				}
				// The context is deleted whether or not the escape succeeded, so none outlives the
				// call. The next call opens its own.
				DeleteHDC(hDC);
			}
			else
			{
				// On this branch no escape is sent, and the not-found code is the only result the
				// caller sees.
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Same header-only command as DIGetSavedPath. The single result arrives in an OUTPUTULONG
		/// and is handed back as an int.
		/// </summary>
		internal override int DIGetDriverVersion(int adapterIndex, string displayName, ref int driverVersion)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD gdiCmd = new CWDDECMD();
				OUTPUTULONG outputLong = new OUTPUTULONG();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd);
				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DRIVERVERSION;

				int outputLength = Marshal.SizeOf<OUTPUTULONG>(outputLong);
				// The output structure is stamped with its own size before the call, as with
				// SAVEDATA above.
				outputLong.ulSize = (uint)outputLength;

				// This query goes through the tracing wrapper instead of ExtEscapeX, so it is
				// logged when tracing is on.
				ret = TraceExtEscape(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref outputLong);

				if (0 == ret)
				{
					// Only lValue is handed back. The structure's size field stays local.
					driverVersion = (int)outputLong.lValue;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query for adapter capabilities. adapterIndex is not read here; the display
		/// name alone chooses the device context, and so the adapter.
		/// </summary>
		internal override int DIGetAdapterCaps(int adapterIndex, string displayName, ref ADAPTERCAPS adapterCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD gdiCmd = new CWDDECMD();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd);
				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_ADAPTERCAPS;

				// The caller's structure is the output buffer itself, so it is written directly
				// and is not guarded by the result check.
				int outputLength = Marshal.SizeOf<ADAPTERCAPS>(adapterCaps);

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref adapterCaps);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}


		/// <summary>
		/// The combined header-plus-payload structure is used only as storage. Its header half goes
		/// in and its CRTCOWNED half comes back.
		/// </summary>
		internal override int DIGetDisplayCrtcOwner(int adapterIndex, string displayName, ref CRTCOWNED displayCrtcOwner)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CRTCOWNED gdiCmd = new CWDDECMD_CRTCOWNED();

				// Only the header size is sent as input. The payload half of the combined
				// structure acts as a separate output buffer.
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CRTCOWNED>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_CRTCOWNED;

				// gdiCmd.cmd and gdiCmd.InAndOut are passed as two separate ref buffers, even
				// though both live in the same local struct.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					// The caller's value is replaced only when the escape returns 0.
					displayCrtcOwner = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}
		internal override int DIGetAdapterConfig(int adapterIndex, string displayName,
			ref ADAPTERCONFIG adapterConfig)
		{
			// This preset value is overwritten on both branches below.
			int ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_ADAPTERCONFIG gdiCmd = new CWDDECMD_ADAPTERCONFIG();
				// Here the input length is the whole combined structure, because the payload
				// carries the caller's configuration in to the driver.
				int cmdLength = Marshal.SizeOf<CWDDECMD_ADAPTERCONFIG>(gdiCmd);
				// The output length counts only the ADAPTERCONFIG payload, while cmdLength counts
				// header and payload together.
				int outputLength = Marshal.SizeOf(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_GETATTRIBUTES;

				// Pass the struct to the driver in case of dual GPUs.
				gdiCmd.InAndOut = adapterConfig;

				// Input and output are different objects here. gdiCmd holds the copy of
				// adapterConfig that is sent in, and the driver writes into adapterConfig itself.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											outputLength,
											ref adapterConfig);
				// Deleted on every path that opened it, just as in the other escape methods.
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Set-style methods send header plus payload as input and pass a zero output length with a
		/// dummy buffer, so the driver returns nothing but the status code.
		/// </summary>
		internal override int DISetAdapterConfig(int adapterIndex, string displayName,
			ADAPTERCONFIG adapterConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_ADAPTERCONFIG gdiCmd = new CWDDECMD_ADAPTERCONFIG();
				int cmdLength = Marshal.SizeOf<CWDDECMD_ADAPTERCONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_SETATTRIBUTES;
				// The caller's configuration is copied in after sizing. The order is harmless,
				// because Marshal.SizeOf depends on the type layout, not on field values.
				gdiCmd.InAndOut = adapterConfig;

				// outputSize only fills the ref output argument. With an output length of 0 the
				// driver is asked to write nothing into it.
				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterInfo(int adapterIndex, string displayName,
			ref ADAPTERINFO adapterInfo, int doDetection)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_ADAPTERINFO gdiCmd = new CWDDECMD_ADAPTERINFO();
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// The output is sized from the ADAPTERINFO payload type. adapterInfo keeps its old
				// value unless the escape returns 0.
				int outputLength = Marshal.SizeOf<ADAPTERINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_ADAPTERINFO;

				// The detection flag travels in the header's index field; this command has no
				// separate payload for it.
				gdiCmd.cmd.ulIndex = (uint)doDetection;

				// Header in, ADAPTERINFO payload out: the same split-buffer pattern as the CRTC
				// owner query.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd.cmd,
										outputLength,
										ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					adapterInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query. The adjustment capabilities come back in the payload half and are
		/// copied to the caller only when the escape returns 0.
		/// </summary>
		internal override int DIGetAdapterAdjustCaps(int adapterIndex, string displayName, ref DI_ADAPTERADJUSTCAPS adapterAdjustCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERADJUSTCAPS gdiCmd = new CWDDECMD_DI_ADAPTERADJUSTCAPS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERADJUSTCAPS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERADJUSTCAPS;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					adapterAdjustCaps = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Needs a request in and gives a different structure out. The whole command is the input
		/// and the caller's info structure is the output buffer.
		/// </summary>
		internal override int DIGetAdapterAdjustInfo(int adapterIndex, string displayName, DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref DI_ADAPTERADJUSTINFO adapterAdjustInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERADJUSTINFO gdiCmd = new CWDDECMD_DI_ADAPTERADJUSTINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_ADAPTERADJUSTINFO>(gdiCmd);
				// The output length is taken from the info structure that the driver fills.
				int outputLength = Marshal.SizeOf<DI_ADAPTERADJUSTINFO>(adapterAdjustInfo);
				// The request is copied after sizing. Marshal.SizeOf measures the layout, not the
				// contents, so this order changes nothing.
				gdiCmd.InAndOut = adapterAdjustInput;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERADJUSTINFO;

				// The driver writes straight into the caller's structure, not into the combined
				// command.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref adapterAdjustInfo);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterAdjustData(int adapterIndex, string displayName,
			DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref OUTPUTLONG adapterAdjustData)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERADJUSTDATA gdiCmd = new CWDDECMD_DI_ADAPTERADJUSTDATA();
				// The input length covers header plus payload because the payload selects which
				// adjustment to read.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_ADAPTERADJUSTDATA>(gdiCmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERADJUSTINPUT>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERADJUSTDATA_GET;
				// The caller's adjustment input becomes the payload that tells the driver which
				// adjustment to read.
				gdiCmd.InAndOut = adapterAdjustInput;

				// The result is written straight into adapterAdjustData. No local copy is checked
				// against ret first.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterAdjustData);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Uses the same combined structure as the get variant. Only the _SET escape ID and the
		/// zero output length distinguish it.
		/// </summary>
		internal override int DISetAdapterAdjustData(int adapterIndex, string displayName,
			DI_ADAPTERADJUSTINPUT adapterAdjustInput)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERADJUSTDATA gdiCmd = new CWDDECMD_DI_ADAPTERADJUSTDATA();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_ADAPTERADJUSTDATA>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERADJUSTDATA_SET;
				// Here the input structure carries the value to store rather than just the
				// selector.
				gdiCmd.InAndOut = adapterAdjustInput;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query whose payload half receives the driver configuration. The caller's
		/// structure is replaced only when the escape returns 0.
		/// </summary>
		internal override int DIGetAdapterDriverConfig(int adapterIndex, string displayName, ref DI_ADAPTERDRIVERCONFIG adapterDriverConfig)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERDRIVERCONFIG gdiCmd = new CWDDECMD_DI_ADAPTERDRIVERCONFIG();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERDRIVERCONFIG>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERDRIVERCONFIG_GET;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					adapterDriverConfig = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Sends the caller's driver configuration as the payload of the whole command. Only the
		/// status comes back.
		/// </summary>
		internal override int DISetAdapterDriverConfig(int adapterIndex, string displayName, DI_ADAPTERDRIVERCONFIG adapterDriverConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERDRIVERCONFIG gdiCmd = new CWDDECMD_DI_ADAPTERDRIVERCONFIG();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_ADAPTERDRIVERCONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERDRIVERCONFIG_SET;
				// The payload is filled after sizing. As elsewhere, the size depends only on the
				// type.
				gdiCmd.InAndOut = adapterDriverConfig;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query that returns a DRIVERINFO payload. It is copied to adapterDriverInfo
		/// only on success.
		/// </summary>
		internal override int DIGetAdapterDriverInfo(int adapterIndex, string displayName, ref DRIVERINFO adapterDriverInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DRIVERINFO gdiCmd = new CWDDECMD_DRIVERINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DRIVERINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DRIVERINFO;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd.cmd,
									outputLength,
									ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					adapterDriverInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// cRTCMapped is the entire payload. The possible mappings are written straight into the
		/// caller's adapterCRTCMapping.
		/// </summary>
		internal override int DIGetAdapterCRTCMapping(int adapterIndex, string displayName,
			uint cRTCMapped, ref DI_POSSIBLECRTCMAPPING adapterCRTCMapping)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLECRTCMAPPING gdiCmd = new CWDDECMD_DI_POSSIBLECRTCMAPPING();
				// The first store is overwritten by the next line; only cRTCMapped is sent.
				gdiCmd.InAndOut = 0;
				gdiCmd.InAndOut = cRTCMapped;
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLECRTCMAPPING>(gdiCmd);
				// The output length comes from the caller's structure type, so that structure
				// bounds what the driver may write.
				int outputLength = Marshal.SizeOf(adapterCRTCMapping);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLECRTCMAPPING;

				// The whole command, header plus cRTCMapped, is the input.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterCRTCMapping);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Like the CRTC mapping query, but scoped to one controller, whose index goes in the
		/// header.
		/// </summary>
		internal override int DIGetAdapterDisplayMapping(int adapterIndex, string displayName,
			int controllerIndex, uint displayMapped, ref DI_POSSIBLEDISPLAYMAPPINGS adapterDisplayMapping)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS gdiCmd = new CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS();
				// As in DIGetAdapterCRTCMapping, this store is replaced by the next. The driver
				// receives displayMapped.
				gdiCmd.InAndOut = 0;
				gdiCmd.InAndOut = displayMapped;
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS>(gdiCmd);
				// Output is sized from DI_POSSIBLEDISPLAYMAPPINGS and is written directly into
				// adapterDisplayMapping.
				int outputLength = Marshal.SizeOf<DI_POSSIBLEDISPLAYMAPPINGS>(adapterDisplayMapping);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLEDISPLAYMAPPINGS;
				// The controller index travels in the header, and the mapped-display value in the
				// payload.
				gdiCmd.cmd.ulIndex = (uint)controllerIndex;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterDisplayMapping);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;

		}

		/// <summary>
		/// Returns only the count of possible modes for the request; DIGetAdapterPossibleMode
		/// fetches the modes themselves.
		/// </summary>
		internal override int DIGetAdapterNumOfPossibleMode(int adapterIndex,
			string displayName, DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest,
			ref OUTPUTULONG adapterNumOfMode)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO gdiCmd = new CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO();
				// The whole request is the input, because possibleModeRequest forms the payload.
				// Only a count comes back.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO>(gdiCmd);
				int outputLength = Marshal.SizeOf<OUTPUTULONG>(adapterNumOfMode);

				// The request is copied in after sizing, which does not affect cmdLength.
				gdiCmd.InAndOut = possibleModeRequest;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLEMODEREQUEST;

				// The count is written straight into the caller's OUTPUTULONG, with no local
				// staging.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterNumOfMode);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;

		}

		/// <summary>
		/// Sends the same request as the count query but asks for the mode list itself. The list
		/// goes directly into adapterNumModeTmp.
		/// </summary>
		internal override int DIGetAdapterPossibleMode(int adapterIndex, string displayName,
			DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest, ref DI_POSSIBLEMODES_TMP adapterNumModeTmp)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO gdiCmd = new CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO>(gdiCmd);
				// The output length is taken from the caller's structure, so its declared size
				// caps how much the driver may return.
				int outputLength = Marshal.SizeOf(adapterNumModeTmp);

				gdiCmd.InAndOut = possibleModeRequest;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// This escape ID and the output type are the only differences from
				// DIGetAdapterNumOfPossibleMode.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLEMODE;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterNumModeTmp);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Same as DIGetAdapterNumOfPossibleMode but with the second request layout and escape ID,
		/// so the two pairs must not be mixed.
		/// </summary>
		internal override int DIGetAdapterNumOfPossibleMode2(int adapterIndex,
			string displayName, DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest,
			ref OUTPUTULONG adapterNumOfMode)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 gdiCmd = new CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2();
				// The whole command is sent, because the second request layout is the payload.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2>(gdiCmd);
				int outputLength = Marshal.SizeOf<OUTPUTULONG>(adapterNumOfMode);

				gdiCmd.InAndOut = possibleModeRequest;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Pairs with DIGetAdapterPossibleMode2. The first pair's escape IDs are not used
				// with this layout.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLEMODEREQUEST2;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterNumOfMode);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// The mode-list counterpart of DIGetAdapterNumOfPossibleMode2. The request goes in as the
		/// payload and the modes are written into adapterNumModeTmp.
		/// </summary>
		internal override int DIGetAdapterPossibleMode2(int adapterIndex, string displayName, DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest, ref DI_POSSIBLEMODES_TMP adapterNumModeTmp)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 gdiCmd = new CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2>(gdiCmd);
				int outputLength = Marshal.SizeOf(adapterNumModeTmp);

				gdiCmd.InAndOut = possibleModeRequest;
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Must match the INFO2 request layout set just above.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POSSIBLEMODE2;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterNumModeTmp);
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}
		/// <summary>
		/// Header-only query for adapter overlay information. The payload half is copied to the
		/// caller only on success.
		/// </summary>
		internal override int DIGetAdapterOverlayInfo(int adapterIndex, string displayName, ref DIOVERLAYINFO adapterOverlayInfo)
		{
			int ret;
			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DIOVERLAYINFO gdiCmd = new CWDDECMD_DIOVERLAYINFO();
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DIOVERLAYINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_OVERLAYINFO;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					adapterOverlayInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query that returns SAVEDATA in the payload half. saveData is replaced only
		/// when the escape returns 0.
		/// </summary>
		internal override int DIAdapterFlushSaveData(int adapterIndex, string displayName, ref SAVEDATA saveData)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_SAVEDATA gdiCmd = new CWDDECMD_SAVEDATA();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<SAVEDATA>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// The escape ID alone selects the flush; no request data travels with it.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTERFLUSHSAVEDATA;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					saveData = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterPowerFeature(int adapterIndex, string displayName, ref DI_POWERFEATURE adapterPowerFeature)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POWERFEATURE gdiCmd = new CWDDECMD_DI_POWERFEATURE();
				// Input covers the whole command, because the caller's structure is sent in too.
				// outputLength covers only the payload.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POWERFEATURE>(gdiCmd);
				int outputLength = Marshal.SizeOf<DI_POWERFEATURE>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERFEATURE_GET;

				// The caller's structure is sent in as well as read back, so fields the driver
				// needs as input must be set before the call.
				gdiCmd.InAndOut = adapterPowerFeature;

				// The driver writes its answer straight into adapterPowerFeature, the same
				// variable whose contents were copied into the payload.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										cmdLength,
										ref gdiCmd,
										outputLength,
										ref adapterPowerFeature);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Sends the caller's power feature as the payload with the _SET escape ID. Only the status
		/// comes back.
		/// </summary>
		internal override int DISetAdapterPowerFeature(int adapterIndex, string displayName,
			DI_POWERFEATURE adapterPowerFeature)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POWERFEATURE gdiCmd = new CWDDECMD_DI_POWERFEATURE();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POWERFEATURE>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERFEATURE_SET;
				gdiCmd.InAndOut = adapterPowerFeature;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query for the current power state. The POWERSETTING payload is copied out
		/// only when the escape returns 0.
		/// </summary>
		internal override int DIGetAdapterPowerState(int adapterIndex, string displayName, ref POWERSETTING adapterPowerSetting)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_POWERSETTING gdiCmd = new CWDDECMD_POWERSETTING();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<POWERSETTING>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_EDEVGETPOWERSTATE;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterPowerSetting = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query for power capabilities, following the same copy-on-success pattern.
		/// </summary>
		internal override int DIGetAdapterPowerCaps(int adapterIndex, string displayName, ref ADAPTERPOWERCAPS adapterPowerCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_ADAPTERPOWERCAPS gdiCmd = new CWDDECMD_ADAPTERPOWERCAPS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<ADAPTERPOWERCAPS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_ADAPTERPOWERCAPS;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterPowerCaps = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only clock query. The DI_ADAPTERCLOCK_INFO payload reaches the caller only on
		/// success.
		/// </summary>
		internal override int DIGetAdapterClockInfo(int adapterIndex, string displayName,
			ref DI_ADAPTERCLOCK_INFO adapterClockInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERCLOCK_INFO gdiCmd = new CWDDECMD_DI_ADAPTERCLOCK_INFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERCLOCK_INFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTER_CLOCK_INFO;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterClockInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Identical to DIGetAdapterClockInfo except for the escape ID. Both fill the same
		/// DI_ADAPTERCLOCK_INFO layout.
		/// </summary>
		internal override int DIGetAdapterODClockInfo(int adapterIndex, string displayName,
			ref DI_ADAPTERCLOCK_INFO adapterClockInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERCLOCK_INFO gdiCmd = new CWDDECMD_DI_ADAPTERCLOCK_INFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERCLOCK_INFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTER_CLOCK_INFO2;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterClockInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Sends the caller's clock configuration and asks for no output, yet takes it by ref so it
		/// can be replaced on success.
		/// </summary>
		internal override int DISetAdapterODClockConfig(int adapterIndex, string displayName,
			ref DI_ADAPTERCLOCK_CONFIG adapterODClockConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERCLOCK_CONFIG gdiCmd = new CWDDECMD_DI_ADAPTERCLOCK_CONFIG();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_ADAPTERCLOCK_CONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTER_CLOCK_CONFIG;
				// gdiCmd.InAndOut is a copy of the caller's structure. It changes only if the
				// escape call writes back into its input.
				gdiCmd.InAndOut = adapterODClockConfig;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);
				// On success the caller gets gdiCmd.InAndOut back. That is what was sent unless
				// the escape call altered the input.
				if (ret == 0)
				{
					adapterODClockConfig = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterPowerStateOptions(int adapterIndex, string displayName,
			ref DI_POWERSTATEOPTIONS adapterPowerStateOptions)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POWERSTATEOPTIONS gdiCmd = new CWDDECMD_DI_POWERSTATEOPTIONS();
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// outputLength is measured from the payload type, but the data lands in the
				// caller's structure.
				int outputLength = Marshal.SizeOf<DI_POWERSTATEOPTIONS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERSTATEOPTIONS_GET;

				// Header in, caller's structure out. There is no copy-on-success step, so the
				// structure is whatever the escape call leaves in it.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref adapterPowerStateOptions);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Sends the power-state options as the payload with the _SET escape ID and no output.
		/// </summary>
		internal override int DISetAdapterPowerStateOptions(int adapterIndex, string displayName, DI_POWERSTATEOPTIONS adapterPowerStateOptions)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POWERSTATEOPTIONS gdiCmd = new CWDDECMD_DI_POWERSTATEOPTIONS();

				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_POWERSTATEOPTIONS>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERSTATEOPTIONS_SET;
				gdiCmd.InAndOut = adapterPowerStateOptions;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Header-only query whose DI_EVENTSPOWERMODECAPS payload is copied out only when the
		/// escape returns 0.
		/// </summary>
		internal override int DIGetAdapterEventsPowerCaps(int adapterIndex, string displayName,
			ref DI_EVENTSPOWERMODECAPS adapterEventsPowerCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_EVENTSPOWERMODECAPS gdiCmd = new CWDDECMD_DI_EVENTSPOWERMODECAPS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_EVENTSPOWERMODECAPS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_EVENTSPOWERMODECAPS;

				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterEventsPowerCaps = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Variable-length request: the structures hold room for three power-mode entries, and only
		/// numberOfPowerMode of them are sent and received.
		/// </summary>
		internal override int DIGetAdapterPowerModeEverything(int adapterIndex, string displayName,
			int numberOfPowerMode, DI_EVENTSPOWERMODEINDEX itemIndexArray,
			ref DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
		{
			int ret;
			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_EVENTSPOWERMODEINFO_GET gdiCmd = new CWDDECMD_DI_EVENTSPOWERMODEINFO_GET();

				// The index array is the whole payload. Once the tail is trimmed, only its first
				// numberOfPowerMode slots reach the driver.
				gdiCmd.InAndOut = itemIndexArray;
				// TMP2 is never sent. It is there so Marshal.SizeOf can measure one
				// DI_EVENTPOWERMODE entry.
				DI_EVENTPOWERMODE TMP2 = new DI_EVENTPOWERMODE();

				// Trims the unused index slots from the command. For numberOfPowerMode = 1, two
				// uint slots are dropped: 2 × 4 = 8 bytes shorter than the full structure. The
				// arithmetic assumes a capacity of three entries and that the index array sits at
				// the end of the command.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_EVENTSPOWERMODEINFO_GET>(gdiCmd)
								- Marshal.SizeOf(typeof(uint)) * (3 - numberOfPowerMode);
				// Trims the output the same way, in whole DI_EVENTPOWERMODE entries. For
				// numberOfPowerMode = 2, one entry is dropped. The entries must be the trailing
				// part of DI_EVENTSPOWERMODEINFOEVERYTHING.
				int outputLength = Marshal.SizeOf<DI_EVENTSPOWERMODEINFOEVERYTHING>(eventPowerModeEverything)
								   - Marshal.SizeOf<DI_EVENTPOWERMODE>(TMP2) * (3 - numberOfPowerMode);
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_EVENTSPOWERMODEINFO_GET;

				// The trimming stays inside both structures only for counts from 0 to 3. With 0,
				// all three index slots and all three entries are dropped.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref eventPowerModeEverything);
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}
			return ret;
		}

		internal override int DISetAdapterPowerModeEverything(int adapterIndex, string displayName,
			int numberOfPowerMode, DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_EVENTSPOWERMODEINFO_SET gdiCmd = new CWDDECMD_DI_EVENTSPOWERMODEINFO_SET();
				// The caller's whole structure, entries included, becomes the payload. The trimmed
				// length covers its leading numberOfPowerMode entries.
				gdiCmd.InAndOut = eventPowerModeEverything;

				// Set variant: the power-mode entries are in the input, so whole DI_EVENTPOWERMODE
				// entries are trimmed from the command. For numberOfPowerMode = 3, nothing is
				// trimmed.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_EVENTSPOWERMODEINFO_SET>(gdiCmd)
								- Marshal.SizeOf<DI_EVENTPOWERMODE>(default) * (3 - numberOfPowerMode);

				// ulSize carries the trimmed length, so header and escape call agree on how many
				// bytes are sent.
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_EVENTSPOWERMODEINFO_SET;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}
		/// <summary>
		/// Display-scoped queries from here on put the display index in the header's index field.
		/// Controller-scoped ones put the controller index there.
		/// </summary>
		internal override int DIGetAdapterRefreshRateCaps(int adapterIndex, string displayName,
			int displayIndex, ref DISPLAYREFRESHRATECAPS adapterRefreshRateCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYREFRESHRATECAPS gdiCmd = new CWDDECMD_DISPLAYREFRESHRATECAPS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYREFRESHRATECAPS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYREFRESHRATECAPS;

				// The display index rides in the header, and the payload half receives the
				// refresh-rate capabilities.
				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					adapterRefreshRateCaps = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterRefreshRateOption(int adapterIndex, string displayName,
			int displayIndex, ref DISPLAYREFRESHRATE displayRefreshRateOption)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYREFRESHRATE gdiCmd = new CWDDECMD_DISPLAYREFRESHRATE();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYREFRESHRATE>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query with the display index in the header.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYREFRESHRATE_GET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// The refresh option is written straight into the caller's structure, not into the
				// payload half.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref displayRefreshRateOption);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetAdapterRefreshRateOption(int adapterIndex, string displayName, int displayIndex,
			DISPLAYREFRESHRATE displayRefreshRateOption)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYREFRESHRATE gdiCmd = new CWDDECMD_DISPLAYREFRESHRATE();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYREFRESHRATE>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Pairs with the _GET escape above. The same structure goes in as payload.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYREFRESHRATE_SET;
				gdiCmd.InAndOut = displayRefreshRateOption;

				// The display index is set after the payload, which is fine because the header and
				// payload are separate fields.
				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetGamma16(int adapterIndex, string displayName, int controllerIndex, ref CONTROLLERGAMMA16 gamma16)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERGAMMA16 gdiCmd = new CWDDECMD_CONTROLLERGAMMA16();
				// Allocates the 1024-entry table before sizing and marshaling, so the payload has
				// an array for the driver's ramp to be copied into.
				gdiCmd.InAndOut.triGamma16 = new ushort[1024];
				// Only the header is input. The payload, with its 1024-entry table, is the output
				// buffer.
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CONTROLLERGAMMA16>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_GAMA_RAMP;

				// The controller index in the header chooses whose gamma ramp is read.
				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					// The whole CONTROLLERGAMMA16, table included, replaces gamma16 only on
					// success.
					gamma16 = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// The 3D gamma set uses the same escape as the plain gamma set.
		/// </summary>
		internal override int DISet3DGamma16(int adapterIndex, string displayName, int controllerIndex, CONTROLLERGAMMA16 gamma16)
		{
			return DISetGamma16(adapterIndex, displayName, controllerIndex, gamma16);
		}

		internal override int DISetGamma16(int adapterIndex, string displayName, int controllerIndex, CONTROLLERGAMMA16 gamma16)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERGAMMA16 gdiCmd = new CWDDECMD_CONTROLLERGAMMA16();
				// The input is the whole command: header plus the caller's full gamma table.
				int cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLERGAMMA16>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_SET_GAMMA_RAMP;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				// The caller's gamma16 must already hold its full table, because no array is
				// allocated on this path.
				gdiCmd.InAndOut = gamma16;

				IntPtr outputSize = new IntPtr();
				// The escape receives the full table and returns nothing but the status.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerConfig(int adapterIndex, string displayName, int controllerIndex, ref CONTROLLERCONFIG controllerConfig)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERCONFIG gdiCmd = new CWDDECMD_CONTROLLERCONFIG();
				// Header-only query with the controller index in the header. The payload half
				// receives the configuration.
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CONTROLLERCONFIG>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_QUERY_CONFIG;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					controllerConfig = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetControllerConfig(int adapterIndex, string displayName, int controllerIndex,
			CONTROLLERCONFIG controllerConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERCONFIG gdiCmd = new CWDDECMD_CONTROLLERCONFIG();
				// The whole command is the input for the set, with the controller index in the
				// header and the configuration as payload.
				int cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLERCONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_SET_CONFIG;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				gdiCmd.InAndOut = controllerConfig;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// This overload always targets index 0 in the header. Any per-controller selection must be
		/// carried inside CONTROLLERCONFIGDOUBLE.
		/// </summary>
		internal override int DISetControllerConfig(int adapterIndex, string displayName,
			CONTROLLERCONFIGDOUBLE controllerConfigDouble)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERCONFIGDOUBLE gdiCmd = new CWDDECMD_CONTROLLERCONFIGDOUBLE();
				int cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLERCONFIGDOUBLE>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// This overload uses the same _SET escape as the single-controller version, with a
				// CONTROLLERCONFIGDOUBLE payload.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_SET_CONFIG;

				gdiCmd.cmd.ulIndex = (uint)0;
				gdiCmd.InAndOut = controllerConfigDouble;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetOverlayInfo(int adapterIndex, string displayName,
			int controllerIndex, int overlayParaType,
			ref CONTROLLEROVERLAYINFO overlayInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLEROVERLAYINPUT gdiCmd = new CWDDECMD_CONTROLLEROVERLAYINPUT();
				// overlayParaType picks which overlay parameter the driver reports on.
				gdiCmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
				// The overlay input carries its own size, in addition to the header size set
				// below.
				gdiCmd.InAndOut.ulSize
					= (uint)Marshal.SizeOf<CONTROLLEROVERLAYINPUT>(gdiCmd.InAndOut);
				// The whole command, header plus overlay input, is sent because the payload
				// carries the parameter choice.
				int cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLEROVERLAYINPUT>(gdiCmd);
				int outputLength = Marshal.SizeOf<CONTROLLEROVERLAYINFO>(overlayInfo);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_QUERY_OVERLAY_INFO;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				// The caller's output structure is stamped with its size before the call, so any
				// ulSize the caller set is overwritten.
				overlayInfo.ulSize = (uint)Marshal.SizeOf<CONTROLLEROVERLAYINFO>(overlayInfo);
				// The driver writes straight into the caller's overlayInfo.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									outputLength,
									ref overlayInfo);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetOverlayData(int adapterIndex, string displayName, int controllerIndex,
			int overlayParaType,
			ref OUTPUTLONG overlayData)
		{
			// The preset value and the zero lengths are all replaced on each path below.
			int ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;

			int cmdLength = 0;
			int outputLength = 0;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLEROVERLAYINPUT gdiCmd = new CWDDECMD_CONTROLLEROVERLAYINPUT();
				// The same overlay input as the info query, but with the _DATA escape ID and a
				// single-value output.
				gdiCmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
				gdiCmd.InAndOut.ulSize
					= (uint)Marshal.SizeOf<CONTROLLEROVERLAYINPUT>(gdiCmd.InAndOut);
				cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLEROVERLAYINPUT>(gdiCmd);
				outputLength = Marshal.SizeOf<OUTPUTLONG>(overlayData);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_QUERY_OVERLAY_DATA;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				// Output size is stamped into the caller's structure because the driver fills it
				// in place.
				overlayData.ulSize = (uint)Marshal.SizeOf<OUTPUTLONG>(overlayData);
				// The value is written directly into overlayData, including on paths where ret is
				// nonzero.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
															cmdLength,
															ref gdiCmd,
															outputLength,
															ref overlayData);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetOverlayData(int adapterIndex, string displayName, int controllerIndex,
			int overlayParaType, int overlayDataValue)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLEROVERLAYINPUT gdiCmd = new CWDDECMD_CONTROLLEROVERLAYINPUT();
				gdiCmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
				// Unlike the two queries, the value to set rides in the same payload as the
				// parameter choice, and nothing is returned.
				gdiCmd.InAndOut.lValue = overlayDataValue;
				gdiCmd.InAndOut.ulSize
					= (uint)Marshal.SizeOf<CONTROLLEROVERLAYINPUT>(gdiCmd.InAndOut);
				int cmdLength = Marshal.SizeOf<CWDDECMD_CONTROLLEROVERLAYINPUT>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// The _SET escape, with the controller index in the header as in the overlay
				// queries.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_SET_OVERLAY_DATA;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									0,
									ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayCaps(int adapterIndex, string displayName, int displayIndex, ref DISPLAYCAPS displayCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCAPS gdiCmd = new CWDDECMD_DISPLAYCAPS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYCAPS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query with the display index in the header. DISPLAYCAPS is copied
				// out only on success.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYCAPS;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayCaps = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}


		/// <summary>
		/// Reads through the helper object rather than a device context, so displayName is not
		/// involved. The second argument is fixed at 0, and the helper's unsigned status is
		/// returned as int.
		/// </summary>
		internal override int DIGetRemoteTemperature(int driverIndex, ref uint temperature)
		{
			uint ret = 0;

			// The 0 preset is always overwritten by the helper's status.
			ret = priretia2ed.PriretiaEDUGetThermalRemoteTemperatureX((uint)driverIndex, 0, ref temperature);

			// The cast runs unchecked by default, so a status of 0xFFFFFFFF comes back as -1,
			// while 0 stays 0.
			return (int)ret;
		}

		/// <summary>
		/// Same route as DIGetRemoteTemperature: no device context, second argument fixed at 0.
		/// </summary>
		internal override int DIGetTemperatureOffset(int driverIndex, ref uint temperatureOffset)
		{
			uint ret = 0;

			// Same helper, same fixed second argument as the remote temperature read. Only the
			// helper method differs.
			ret = priretia2ed.PriretiaEDUGetAdapterTemperatureOffsetX((uint)driverIndex, 0, ref temperatureOffset);

			return (int)ret;
		}

		internal override int DIGetDDCInfo(int adapterIndex, string displayName, int displayIndex, ref DISPLAYDDCINFO displayDDCInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYDDCINFO gdiCmd = new CWDDECMD_DISPLAYDDCINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYDDCINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DDCINFO;

				// The display index selects which display's DDC data the payload receives.
				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayDDCInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Sends the same escape ID as DIGetDDCInfo but sizes the output from DISPLAYDDCINFOEX.
		/// </summary>
		internal override int DIGetDDCInfoEx(int adapterIndex, string displayName, int displayIndex, ref DISPLAYDDCINFOEX displayDDCInfoEx)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYDDCINFOEX gdiCmd = new CWDDECMD_DISPLAYDDCINFOEX();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// The output length here is the size of DISPLAYDDCINFOEX, so the driver may write
				// the larger extended layout.
				int outputLength = Marshal.SizeOf<DISPLAYDDCINFOEX>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DDCINFO;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayDDCInfoEx = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayInfo(int adapterIndex, string displayName, int displayIndex, ref DISPLAYINFO displayInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYINFO gdiCmd = new CWDDECMD_DISPLAYINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query for display information. The display index is in the header
				// and the copy to the caller happens on success.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYINFO;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayConfig(int adapterIndex, string displayName, int displayIndex, ref DISPLAYCONFIG displayConfig)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCONFIG gdiCmd = new CWDDECMD_DISPLAYCONFIG();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYCONFIG>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only get. The DISPLAYCONFIG payload is copied to displayConfig only when
				// the escape returns 0.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYCONFIG_GET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayConfig = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetDisplayConfig(int adapterIndex, string displayName, int displayIndex, DISPLAYCONFIG displayConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCONFIG gdiCmd = new CWDDECMD_DISPLAYCONFIG();
				// The set sends header and the caller's DISPLAYCONFIG together. The display index
				// goes in the header.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYCONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYCONFIG_SET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				gdiCmd.InAndOut = displayConfig;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayLimits(int adapterIndex, string displayName, int displayIndex, ref DISPLAYLIMITS displayLimits)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYLIMITS gdiCmd = new CWDDECMD_DISPLAYLIMITS();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYLIMITS>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query for display limits, with copy-on-success like the other
				// display getters.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYLIMITS_GET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayLimits = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetDisplayLimits(int adapterIndex, string displayName, int displayIndex, DISPLAYLIMITS displayLimits)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYLIMITS gdiCmd = new CWDDECMD_DISPLAYLIMITS();
				// The whole command carries the new limits as payload. Nothing is read back.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYLIMITS>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_DISPLAYLIMITS_SET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				gdiCmd.InAndOut = displayLimits;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerInfo(int adapterIndex, string displayName, int controllerIndex, ref CONTROLLERINFO controllerInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERINFO gdiCmd = new CWDDECMD_CONTROLLERINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CONTROLLERINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query with the controller index in the header. CONTROLLERINFO is
				// copied out only on success.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DIXP_CONTROLLERINFO;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					controllerInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerView(int adapterIndex, string displayName, int controllerIndex,
			int enumIndex, int displayFilter, ref CONTROLLERVIEW controllerViewRes)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG gdiCmd = new CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG();
				CONTROLLERVIEW controllerView = new CONTROLLERVIEW();
				// The view is built locally with its size set, and is copied to controllerViewRes
				// only when the escape returns 0.
				controllerView.ulSize = (uint)Marshal.SizeOf<CONTROLLERVIEW>(controllerView);
				// The whole command is input, because the payload carries the enumeration index
				// and display filter.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				int outputLength = Marshal.SizeOf(controllerView);

				// Filter and enumeration index travel in the payload, and the controller index in
				// the header.
				gdiCmd.InAndOut.ulDisplayFilter = (uint)displayFilter;
				gdiCmd.InAndOut.ulEnumIndex = (uint)enumIndex;
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLERVIEW;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									outputLength,
									ref controllerView);

				if (0 == ret)
				{
					// The caller's controllerViewRes is untouched on failure, because the driver
					// wrote into the local view.
					controllerViewRes = controllerView;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerEnumRefresh(int adapterIndex, string displayName,
			int controllerIndex, int enumIndex,
			int displayFilter, int resolutionCx, int resolutionCy, ref OUTPUTULONG refreshRateData)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERENUMREFRESH gdiCmd = new CWDDECMD_CONTROLLERENUMREFRESH();

				// The whole command is the input: header plus the view resolution, filter and
				// enumeration index.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				int outputLength = Marshal.SizeOf(refreshRateData);

				// The resolution names the view size whose refresh rates are enumerated.
				gdiCmd.InAndOut.lViewResolutionCx = resolutionCx;
				gdiCmd.InAndOut.lViewResolutionCy = resolutionCy;
				gdiCmd.InAndOut.ulDisplayFilter = (uint)displayFilter;
				gdiCmd.InAndOut.ulEnumIndex = (uint)enumIndex;
				gdiCmd.InAndOut.ulSize = (uint)Marshal.SizeOf<CONTROLLERENUMREFRESH>(gdiCmd.InAndOut);
				// Both the request payload and the output carry their own sizes; the caller's
				// ulSize is overwritten.
				refreshRateData.ulSize = (uint)Marshal.SizeOf<OUTPUTULONG>(refreshRateData);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_ENUMERATE_REFRESH;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				// The refresh data is written directly into refreshRateData, with the controller
				// index in the header.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									outputLength,
									ref refreshRateData);


				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayDeviceConfig(int adapterIndex, string displayName,
			int displayIndex, ref DISPLAYGETDEVICECONFIG displayGetDeviceConfig)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYGETDEVICECONFIG gdiCmd = new CWDDECMD_DISPLAYGETDEVICECONFIG();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYGETDEVICECONFIG>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query with the display index in the header. The device configuration
				// is copied out only on success.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYCONFIG_GET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayGetDeviceConfig = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// displaySetDeviceConfig is taken by ref but only read. Nothing is copied back into it.
		/// </summary>
		internal override int DISetDisplayDeviceConfig(int adapterIndex, string displayName, int displayIndex,
			ref DISPLAYSETDEVICECONFIG displaySetDeviceConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYSETDEVICECONFIG gdiCmd = new CWDDECMD_DISPLAYSETDEVICECONFIG();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYSETDEVICECONFIG>(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYCONFIG_SET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// The caller's settings become the payload of the whole command sent with the _SET
				// escape.
				gdiCmd.InAndOut = displaySetDeviceConfig;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayOption(int adapterIndex, string displayName, int displayIndex,
			ref DI_DISPLAYOPTION displayOption)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_DISPLAYOPTION gdiCmd = new CWDDECMD_DI_DISPLAYOPTION();
				// The caller's option is sent in as well as read back, so input fields must be set
				// before calling. The same variable receives the driver's output.
				gdiCmd.InAndOut = displayOption;

				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_DISPLAYOPTION>(gdiCmd);
				int outputLength = Marshal.SizeOf<DI_DISPLAYOPTION>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYOPTION_GET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// The input is the whole command and the output is the caller's displayOption.
				ret = ExtEscapeX(hDC,
											(int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											outputLength,
											ref displayOption);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetDisplayOption(int adapterIndex, string displayName,
			int displayIndex,
			DI_DISPLAYOPTION displayOption)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_DISPLAYOPTION gdiCmd = new CWDDECMD_DI_DISPLAYOPTION();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DI_DISPLAYOPTION>(gdiCmd);
				// Filled after sizing; the size does not depend on the contents.
				gdiCmd.InAndOut = displayOption;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// The _SET escape, with the display index in the header and no output.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAYOPTION_SET;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerTimingData(int adapterIndex, string displayName, int controllerIndex,
			ref CONTROLLERTIMINGDATA controllerTimingData)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERTIMINGDATA gdiCmd = new CWDDECMD_CONTROLLERTIMINGDATA();

				// Header-only query with the controller index in the header.
				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CONTROLLERTIMINGDATA>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_CONTROLLER_QUERY_TIMING_DATA;

				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				// The timing data goes straight into controllerTimingData, not into the payload
				// half.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref controllerTimingData);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex,
			int modeIndex, ref DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 gdiCmd = new CWDDECMD_DISPLAYCUSTOMIZEDMODE_1();

				// The whole command is input, since the mode index is the payload.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYCUSTOMIZEDMODE_1>(gdiCmd);
				int outputLength = Marshal.SizeOf<DISPLAYCUSTOMIZEDMODE>(displayCustomizedMode);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// The mode index is the whole payload; the display index goes in the header.
				gdiCmd.InAndOut = (uint)modeIndex;

				// Probes for the second enumeration escape and uses it when supported, otherwise
				// the first. The probe opens and closes its own device context while this one is
				// still open.
				if (DIGetEscapeSupport(adapterIndex, displayName, (uint)CWDDECmdType.CWDDE_CMD_DI_ENUMDISPLAYCUSTOMIZEDMODE2))
				{
					gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ENUMDISPLAYCUSTOMIZEDMODE2;
				}
				else
				{
					gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ENUMDISPLAYCUSTOMIZEDMODE;
				}

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// The chosen mode is written directly into displayCustomizedMode. Its type sets
				// the output length.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength,
													 ref displayCustomizedMode);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIAddDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCUSTOMIZEDMODE gdiCmd = new CWDDECMD_DISPLAYCUSTOMIZEDMODE();
				// The whole command carries the new mode as payload, with the display index in the
				// header.
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYCUSTOMIZEDMODE>(gdiCmd);
				gdiCmd.InAndOut = displayCustomizedMode;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Adds the mode. Only the status tells the caller whether the driver took it.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADDDISPLAYCUSTOMIZEDMODE;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIValidateDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex,
			DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCUSTOMIZEDMODE gdiCmd = new CWDDECMD_DISPLAYCUSTOMIZEDMODE();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYCUSTOMIZEDMODE>(gdiCmd);
				gdiCmd.InAndOut = displayCustomizedMode;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Same command and payload as the add call. Only the escape ID differs, and the
				// verdict is the returned status.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_VALIDATEDISPLAYCUSTOMIZEDMODE;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIDeleteDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex,
			int modeIndex)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 gdiCmd = new CWDDECMD_DISPLAYCUSTOMIZEDMODE_1();
				int cmdLength = Marshal.SizeOf<CWDDECMD_DISPLAYCUSTOMIZEDMODE_1>(gdiCmd);
				// The mode index is the whole payload, as in DIGetDisplayCustomizedMode, but here
				// it names the mode to delete.
				gdiCmd.InAndOut = (uint)modeIndex;

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DELETEDISPLAYCUSTOMIZEDMODE;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetXDTVMode(int adapterIndex, string displayName, int displayIndex,
			ref DI_DISPLAYSUPPORTEDXDTVMODES_TMP xDTVModeTmp)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP gdiCmd = new CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// The output length comes from the caller's structure type rather than from the
				// payload half.
				int outputLength = Marshal.SizeOf<DI_DISPLAYSUPPORTEDXDTVMODES_TMP>(xDTVModeTmp);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_XDTVMODES_REQUEST;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// Header in, and the caller's xDTVModeTmp out directly. Nothing is staged.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref xDTVModeTmp);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayDeviceInfo(int adapterIndex, string displayName, int displayIndex, ref DISPLAYDEVICEINFO displayDeviceInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYDEVICEINFO gdiCmd = new CWDDECMD_DISPLAYDEVICEINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DISPLAYDEVICEINFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Header-only query with the display index in the header. DISPLAYDEVICEINFO is
				// copied out only on success.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_DEVICE_INFO;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
													 ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayDeviceInfo = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayOutputDescriptor(int adapterIndex, string displayName,
			int displayIndex, ref DI_DISPLAYOUTPUTDESCRIPTOR displayOutputDescriptor)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR gdiCmd = new CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_DISPLAYOUTPUTDESCRIPTOR>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Same header-only, copy-on-success pattern, for the output descriptor of the
				// display at displayIndex.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_OUTPUT_DESCRIPTOR;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
													 ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (0 == ret)
				{
					displayOutputDescriptor = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetControllerMode(int adapterIndex, string displayName, int controllerIndex, ref CONTROLLERMODE controllerMode)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERGETMODE gdiCmd = new CWDDECMD_CONTROLLERGETMODE();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<CONTROLLERMODE>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_GET_MODE_REQUEST;

				// The controller index goes in the header index field, and the payload half
				// receives CONTROLLERMODE.
				gdiCmd.cmd.ulIndex = (uint)controllerIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
				if (ret == 0)
				{
					controllerMode = gdiCmd.InAndOut;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		/// <summary>
		/// Variable-length request: the header, the count field, and numberOfControllersToBeSet
		/// mode entries.
		/// </summary>
		internal override int DISetControllerMode(int adapterIndex, string displayName,
			int numberOfControllersToBeSet, CONTROLLERMODE controllerMode)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_CONTROLLERSETMODEINPUT gdiCmd = new CWDDECMD_CONTROLLERSETMODEINPUT();
				CWDDECMD_CONTROLLERSETMODEOUTPUT output = new CWDDECMD_CONTROLLERSETMODEOUTPUT();
				// The header is replaced with a fresh instance before its fields are set.
				gdiCmd.cmd = new CWDDECMD();
				gdiCmd.numberOfMode = numberOfControllersToBeSet;
				// A blank mode is put in place only so the length calculation has a value to
				// measure. The real mode replaces it below.
				gdiCmd.InputOne = new CONTROLLERMODE();
				// For one controller, the length is the size of CWDDECMD plus 4 for the int count
				// plus one CONTROLLERMODE. Only InputOne is filled, so the count must match what
				// the structure actually holds.
				int cmdLength = Marshal.SizeOf(gdiCmd.cmd) + Marshal.SizeOf(gdiCmd.numberOfMode) +
								Marshal.SizeOf(gdiCmd.InputOne) * gdiCmd.numberOfMode;
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_SET_MODE_REQUEST;

				// Index 0 in the header. Which controllers are set is carried by the count and the
				// mode entry.
				gdiCmd.cmd.ulIndex = 0;
				gdiCmd.InputOne = controllerMode;
				// Only the size of the first output entry is offered to the driver. The result
				// stays in a local and is not returned to the caller.
				int outputLength = Marshal.SizeOf(output.OutputOne);
				// The whole variable-length command goes in, and the driver may fill the local
				// output.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									outputLength,
									ref output);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayAdjustmentInfoEx(int adapterIndex, string displayName,
			int displayIndex, int displayParameterItem, ref DI_ADJUSTMENTINFOEX displayAdjustmentInfoEx)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYADJUSTMENTINFOINPUT gdiCmd = new CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
				gdiCmd.InAndOut.ulAdjust = (uint)displayParameterItem;

				// The whole structure is sent, because the payload names which adjustment item is
				// queried.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				// The output is sized from the caller's structure, which the driver fills
				// directly.
				int outputLength = Marshal.SizeOf(displayAdjustmentInfoEx);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Uses the same input layout as the data get and set below, with the INFO2 escape
				// ID.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_ADJUSTMENT_INFO2;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// The display index in the header and the item in the payload together select what
				// is described.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
													 ref gdiCmd, outputLength, ref displayAdjustmentInfoEx);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetDisplayAdjustmentData(int adapterIndex, string displayName, int displayIndex,
			int displayParameterItem, ref int displayParameterValue)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYADJUSTMENTINFOINPUT gdiCmd = new CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
				gdiCmd.InAndOut.ulAdjust = (uint)displayParameterItem;

				// The whole command is sent, so the driver sees the requested item.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_GET_CONTROL_COMMON;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// A local OUTPUTLONG receives the value, which keeps the caller's int untouched on
				// failure.
				OUTPUTLONG outputData = new OUTPUTLONG();
				int outputLength = Marshal.SizeOf(outputData);
				// The output carries its size. Only its value is copied out, and only when the
				// escape returns 0.
				outputData.ulSize = (uint)outputLength;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
									cmdLength,
									ref gdiCmd,
									outputLength,
									ref outputData);
				if (0 == ret)
				{
					displayParameterValue = outputData.lValue;
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetDisplayAdjustmentData(int adapterIndex, string displayName,
			int displayIndex, int displayParameterItem, int displayParameterValue)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DISPLAYADJUSTMENTINFOINPUT gdiCmd = new CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
				gdiCmd.InAndOut.ulAdjust = (uint)displayParameterItem;
				// Item and value travel together in one payload; there is no output.
				gdiCmd.InAndOut.lValue = displayParameterValue;
				// The whole command, header plus item and value, is the input.
				int cmdLength = Marshal.SizeOf(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// Pairs with the _GET_CONTROL_COMMON escape used by DIGetDisplayAdjustmentData.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_SET_CONTROL_COMMON;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetUnderScanInfo(int adapterIndex, string displayName, int displayIndex, ref UNDERSCANINFO underScanInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_UNDERSCANINFO gdiCmd = new CWDDECMD_UNDERSCANINFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// Sized from the caller's structure, which the driver fills in place.
				int outputLength = Marshal.SizeOf(underScanInfo);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_UNDERSCAN_INFO;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				// Header in with the display index, and underScanInfo out directly.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
													 ref gdiCmd.cmd, outputLength, ref underScanInfo);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetUnderScanModeInfo(int adapterIndex, string displayName, int displayIndex, ref UNDERSCANDESC underScanModeInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_UNDERSCANDESC gdiCmd = new CWDDECMD_UNDERSCANDESC();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				// Sized from the caller's UNDERSCANDESC, which is also the output buffer.
				int outputLength = Marshal.SizeOf(underScanModeInfo);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_QUERY_UNDERSCAN_DESC;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd.cmd, outputLength,
													 ref underScanModeInfo);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetUnderScanModeInfo(int adapterIndex, string displayName,
			int displayIndex, UNDERSCANDESC underScanModeInfo)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_UNDERSCANDESC gdiCmd = new CWDDECMD_UNDERSCANDESC();
				// The payload is filled before sizing here. As elsewhere, the size depends only on
				// the type.
				gdiCmd.InAndOut = underScanModeInfo;
				int cmdLength = Marshal.SizeOf(gdiCmd);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				// The _SET escape, with the same UNDERSCANDESC layout the get call returns.
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_DISPLAY_SET_UNDERSCAN_DESC;

				gdiCmd.cmd.ulIndex = (uint)displayIndex;

				IntPtr outputSize = new IntPtr();
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
											cmdLength,
											ref gdiCmd,
											0,
											ref outputSize);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetPowerXpressConfig(int adapterIndex, string displayName,
			ref DI_POWERXPRESS_GETCONFIG powerXpressConfig)
		{
			// Preset to the not-found code; the else branch sets the same value again.
			int ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			int cmdLength = 0;
			int outputLength = 0;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				// A bare header suffices, because this query needs no input payload.
				CWDDECMD gdiCmd = new CWDDECMD();
				cmdLength = Marshal.SizeOf(gdiCmd);
				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERXPRESS_GETCONFIG;
				outputLength = Marshal.SizeOf<DI_POWERXPRESS_GETCONFIG>(powerXpressConfig);

				// The configuration is written straight into powerXpressConfig.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref powerXpressConfig);

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DISetPowerXpressConfig(int adapterIndex, string displayName, DI_POWERXPRESS_SETCONFIG powerXpressConfig)
		{
			// No else branch: the preset not-found code is what is returned when no device context
			// opens.
			int ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_POWERXPRESS_SETCONFIG gdiCmd = new CWDDECMD_DI_POWERXPRESS_SETCONFIG();
				// The whole command, header plus the caller's settings, is the input. No index is
				// set.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_POWERXPRESS_SETCONFIG;
				gdiCmd.InAndOut = powerXpressConfig;

				IntPtr outputSize = new IntPtr();
				// Only the status comes back. With no device context, the preset not-found code is
				// returned.
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
									ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}

			return ret;
		}

		/// <summary>
		/// True only when the query escape returns 0. A missing device context or any driver error
		/// reports the escape as unsupported.
		/// </summary>
		internal override bool DIGetEscapeSupport(int adapterIndex, string displayName, uint escapeID)
		{
			// Preset so that a failed CreateHDC, which has no else branch here, still ends in
			// false.
			int ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_SUPPORTED gdiCmd = new CWDDECMD_DI_SUPPORTED();
				// The whole command is sent so the driver can read which escape ID is being asked
				// about.
				int cmdLength = Marshal.SizeOf(gdiCmd);
				int outputLength = Marshal.SizeOf(gdiCmd.InAndOut);
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_GETSUPPORTED;
				// The escape ID being asked about goes in the payload, not in the header's index
				// field.
				gdiCmd.InAndOut.ulEscape = escapeID;

				// With a zero output length the answer is carried only by the status. outputSize
				// fills the ref argument.
				IntPtr outputSize = IntPtr.Zero;
				ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
									ref gdiCmd, 0, ref outputSize);

				DeleteHDC(hDC);
			}

			// For example, a status of 0 gives true, while any other status, including the preset
			// not-found code, gives false.
			return ret == 0;
		}
		#endregion

		#region Drixp indexed method (similar to RX)

		/// <summary>
		/// BDF-addressed overloads: when useBDF is set, UpdateIndexField writes the header index
		/// from the bus, device and function data. If that fails, the escape is skipped, the device
		/// context is still deleted, and its error is returned.
		/// </summary>
		internal override int DIGetAdapterClockInfo(int adapterIndex, string displayName,
			BDFDataStruct BDF, bool useBDF, ref DI_ADAPTERCLOCK_INFO adapterClockInfo)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_DI_ADAPTERCLOCK_INFO gdiCmd = new CWDDECMD_DI_ADAPTERCLOCK_INFO();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd.cmd);
				int outputLength = Marshal.SizeOf<DI_ADAPTERCLOCK_INFO>(gdiCmd.InAndOut);

				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_DI_ADAPTER_CLOCK_INFO;

				if (useBDF)
				{
					// UpdateIndexField gets the header's index field by ref and writes the
					// resolved index into it. Its status decides whether the escape runs at all.
					ret = UpdateIndexField(displayName, BDF, ref gdiCmd.cmd.ulIndex);
				}
				else
				{
					// Without BDF the index field keeps its initial value and the escape runs
					// straight away.
					ret = 0;
				}

				if (0 == ret)
				{
					// This variant goes through the tracing wrapper, unlike the unindexed clock
					// query.
					ret = TraceExtEscape(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength,
										  ref gdiCmd.cmd, outputLength, ref gdiCmd.InAndOut);
					if (0 == ret)
					{
						adapterClockInfo = gdiCmd.InAndOut;
					}
				}

				// Reached after a failed lookup too, so the context is released even when no
				// escape was sent.
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetSavedPath(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref string regPath)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD gdiCmd = new CWDDECMD();
				SAVEDATA saveData = new SAVEDATA();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd);
				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_SAVEDPATH;

				int outputLength = Marshal.SizeOf<SAVEDATA>(saveData);
				if (useBDF)
				{
					// The resolved index goes into the bare header, which is the whole input for
					// this command.
					ret = UpdateIndexField(displayName, BDF, ref gdiCmd.ulIndex);
				}
				else
				{
					ret = 0;
				}

				// The size is stamped after the index lookup, but it is used only if the lookup
				// succeeded.
				saveData.ulSize = (uint)outputLength;

				if (0 == ret)
				{
					ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref saveData);

					if (0 == ret)
					{
						// Replaced only when both the index lookup and the escape succeed.
						regPath = saveData.cStrName;
					}
				}
				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterCaps(int adapterIndex, string displayName,
			BDFDataStruct BDF, bool useBDF, ref ADAPTERCAPS adapterCaps)
		{
			int ret;

			IntPtr hDC;

			hDC = CreateHDC(displayName);
			if (IntPtr.Zero != hDC)
			{
				CWDDECMD gdiCmd = new CWDDECMD();

				int cmdLength = Marshal.SizeOf<CWDDECMD>(gdiCmd);
				int outputLength = Marshal.SizeOf<ADAPTERCAPS>(adapterCaps);

				gdiCmd.ulSize = (uint)cmdLength;
				gdiCmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_ADAPTERCAPS;

				if (useBDF)
				{
					// The lookup targets the bare header's index field, because this command has
					// no payload half.
					ret = UpdateIndexField(displayName, BDF, ref gdiCmd.ulIndex);
				}
				else
				{
					ret = 0;
				}

				// When the lookup fails, adapterCaps is not passed to the driver, unlike the
				// unindexed overload.
				if (0 == ret)
				{
					ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE, cmdLength, ref gdiCmd, outputLength, ref adapterCaps);
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		internal override int DIGetAdapterConfig(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref ADAPTERCONFIG adapterConfig)
		{
			int ret;

			IntPtr hDC;
			hDC = CreateHDC(displayName);

			if (IntPtr.Zero != hDC)
			{
				CWDDECMD_ADAPTERCONFIG gdiCmd = new CWDDECMD_ADAPTERCONFIG();
				int cmdLength = Marshal.SizeOf<CWDDECMD_ADAPTERCONFIG>(gdiCmd);

				int outputLength = Marshal.SizeOf(gdiCmd.InAndOut);
				gdiCmd.cmd.ulSize = (uint)cmdLength;
				gdiCmd.cmd.ulEscape32 = (int)CWDDECmdType.CWDDE_CMD_GETATTRIBUTES;
				if (useBDF)
				{
					// The index is resolved before the caller's configuration is copied in.
					// Neither step depends on the other.
					ret = UpdateIndexField(displayName, BDF, ref gdiCmd.cmd.ulIndex);
				}
				else
				{
					ret = 0;
				}

				// Pass the struct to the driver in case of dual GPUs.
				gdiCmd.InAndOut = adapterConfig;

				// Same input-versus-output split as the unindexed overload, but only after a
				// successful index lookup.
				if (0 == ret)
				{
					ret = ExtEscapeX(hDC, (int)DisplayDriver.PRIRETIA_ESCAPE_CODE,
										   cmdLength,
										   ref gdiCmd,
										   outputLength,
										   ref adapterConfig);
				}

				DeleteHDC(hDC);
			}
			else
			{
				ret = (int)GdiResultType.GDI_ERROR_DEVICE_NOT_FOUND;
			}

			return ret;
		}

		#endregion
	}
}

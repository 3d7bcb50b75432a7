/*
 * Reads and changes GPU power-management settings such as features, power-source mappings, battery
 * level, clocks, fan speed, temperature, overdrive levels and PowerXpress adapter choice, by
 * sending driver escape commands through a device context for a display. Every operation follows
 * the same path: CreateHDC on the display name, build a CWDDECMD header (alone, or wrapped with a
 * payload in an _INPUT structure), set its byte size and command number, call ExtEscapeX with
 * DRIVERESCAPE_PM, DeleteHDC, then map the driver code through GetPMCallResult. Overloads taking a
 * BDFDataStruct also route the header's ulIndex through UpdateIndexField and skip the escape if
 * that step fails. No state is kept between calls, and adapterIndex is accepted everywhere but
 * never read.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace PRIRETIA.ACE.DEM.Graphics
{
	/// <summary>
	/// Power-management driver that answers each DemDriverPM request with one escape call on a
	/// freshly created device context; getters pass the caller's structure by ref as the output
	/// buffer, setters pass an empty pointer with an output size of 0.
	/// </summary>
	public sealed class DemDriverXPPM : DemDriverPM
	{
		/// <summary>
		/// Internal, so only code in the same assembly can create the driver; the body adds nothing
		/// to the base setup.
		/// </summary>
		internal DemDriverXPPM()
			: base()
		{
				
		}

		#region internal overriden functions

		#region single adapter

		/// <summary>
		/// Sends no BDF, so the device is picked by the display name alone and the escape header's
		/// ulIndex is left untouched.
		/// </summary>
		internal override int PMGetFeature(int adapterIndex, string displayName, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
		{
			// The empty BDFDataStruct is never read because useBDF is false, which keeps
			// PMGetFeatureBase from calling UpdateIndexField.
			return PMGetFeatureBase(adapterIndex, displayName, new BDFDataStruct(), false, featureID, ref featureStatus);
		}

		/// <summary>
		/// Single-adapter set: the caller's structure is sent as the payload and nothing comes back
		/// except the result code.
		/// </summary>
		internal override int PMSetFeature(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus)
		{
			int resultCode = 0;
			// Each call opens its own device context here and deletes it after the escape, so no
			// handle is shared between calls or methods.
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT input = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
				// The caller's structure replaces the one created above and is sent as is, so any
				// size or field values inside the payload are the caller's to fill; only the
				// command header is set by this method.
				input.InAndOut = setFeatureStatus;
				// The marshaled size of the whole wrapper, header plus payload, is what the
				// header's ulSize declares to the driver.
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				// DRIVERESCAPE_PM is the same outer escape for every method; the operation itself
				// is chosen by the command number written into ulEscape32.
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETFEATURESTATUS;

				// A zero pointer stands in for the output buffer because cbOutput is 0 and a set
				// call expects no data back.
				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Sends a header-only command and lets the driver write the configuration into the
		/// caller's structure.
		/// </summary>
		internal override int PMGetPowerSourceConfiguration(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION powerSourceConfigration)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer = new Gdi32APIPM.CWDDECMD();
				int cbInput = Marshal.SizeOf(inputBuffer);
				// The output size comes from the caller's structure; unlike PMGetCurrentClock, the
				// structure's own ulSize is not filled in here before the call.
				int cbOutput = Marshal.SizeOf(powerSourceConfigration);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETPOWERSOURCECONFIGURATION;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref powerSourceConfigration);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Asks for the mapping of one power source: the id goes into the payload and the answer is
		/// written into the caller's structure.
		/// </summary>
		internal override int PMGetPowerSourceMapping(int adapterIndex, string displayName, int powerSourceID, ref Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING powerSourceMapping)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT input = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
				input.InAndOut.ulPowerSource = (uint)powerSourceID;
				// Two sizes are kept apart: the payload's ulSize counts only the inner structure,
				// while cmd.ulSize below counts the header and payload together.
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = Marshal.SizeOf(powerSourceMapping);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETPOWERSOURCEMAPPING;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref powerSourceMapping);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Sends the caller's mapping structure unchanged as the payload, with no output buffer.
		/// </summary>
		internal override int PMSetPowerSourceMapping(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING setPowerSourceMapping)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING_INPUT input = new Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING();
				input.InAndOut = setPowerSourceMapping;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETPOWERSOURCEMAPPING;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Reads the battery level for the power source fixed below; the result is written straight
		/// into the caller's structure.
		/// </summary>
		internal override int PMGetBatteryLevel(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL batteryLevel)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT input = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();

				int cbInput = Marshal.SizeOf(input);
				int cbOutput = Marshal.SizeOf(batteryLevel);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETBATTERYLEVEL;

				input.InAndOut.ulSize = ((uint)(cbInput));
				input.InAndOut.ulPowerSource = 2; //set to battery power source

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref batteryLevel);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Sends the caller's battery-level structure unchanged as the payload; nothing is read
		/// back.
		/// </summary>
		internal override int PMSetBatteryLevel(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL setbatteryLevel)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL_INPUT input = new Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL();
				input.InAndOut = setbatteryLevel;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETBATTERYLEVEL;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Reads into a local buffer and then copies only its ulPowerState field out to the
		/// caller's int.
		/// </summary>
		internal override int PMGetPowerSavingState(int adapterIndex, string displayName, ref int powerSavingState)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();

				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETPOWERSAVINGSTATE;

				Gdi32APIPM.CWDDEPM_POWERSAVINGSTATE powerSavingStateData;
				powerSavingStateData = new Gdi32APIPM.CWDDEPM_POWERSAVINGSTATE();

				// The buffer's own ulSize is set to its marshaled size and then reused as the
				// output byte count, so the two always agree.
				powerSavingStateData.ulSize = (uint)Marshal.SizeOf(powerSavingStateData);
				int cbOutput = (int)powerSavingStateData.ulSize;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref powerSavingStateData);
				// return parameter value to caller
				powerSavingState = (int)powerSavingStateData.ulPowerState;
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// The requested user-state type and the payload size go in, and the driver fills the
		/// caller's parameter structure.
		/// </summary>
		internal override int PMGetUserStatesInfo(int adapterIndex, string displayName, int userStateType, ref Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS userStatesInfo)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_USERSTATE_INPUT input = new Gdi32APIPM.CWDDEPM_USERSTATE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_USERSTATE();
				input.InAndOut.ulUserState = (uint)userStateType;
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = Marshal.SizeOf(userStatesInfo);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETUSERSTATESINFO;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref userStatesInfo);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// The caller's structure becomes the payload directly, without a fresh instance being
		/// created first.
		/// </summary>
		internal override int PMSetUserStates(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETUSERSTATE userState)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETUSERSTATE_INPUT input = new Gdi32APIPM.CWDDEPM_SETUSERSTATE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = userState;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETUSERSTATE;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Delegates to the shared temperature routine with an empty BDF and usingBDF false, so
		/// UpdateIndexField is skipped.
		/// </summary>
		internal override int PMGetTemperature(int adapterIndex, string displayName, ref int temperature)
		{
			return PMGetTemperature(adapterIndex, displayName, new BDFDataStruct(), false, ref temperature);
		}

		/// <summary>
		/// Header-only command; the caller's clock structure is both the size source and the output
		/// buffer.
		/// </summary>
		internal override int PMGetCurrentClock(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_CLOCKINFO currentClockInfo)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();

				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETCURRENTCLOCK;

				// The output structure's ulSize is written before the call so the driver sees the
				// size it may fill, and the same value is then passed as cbOutput.
				currentClockInfo.ulSize = (uint)Marshal.SizeOf(currentClockInfo);
				int cbOutput = (int)currentClockInfo.ulSize;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref currentClockInfo);

				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Same pattern as PMGetCurrentClock: header-only input, caller's structure sized and
		/// filled by the driver.
		/// </summary>
		internal override int PMGetVariBright2(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();

				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETVARIBRIGHT2LEVEL;

				variBrightLevel.ulSize = (uint)Marshal.SizeOf(variBrightLevel);
				int cbOutput = (int)variBrightLevel.ulSize;

				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref variBrightLevel);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// The BDF overload never creates a device context or calls the driver; it hands a fixed
		/// code to GetPMCallResult and returns what that gives.
		/// </summary>
		internal override int PMGetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel)
		{
			return (GetPMCallResult(12582915));
		}

		/// <summary>
		/// The caller's level structure is copied into the wrapper's InputData field, then sent
		/// with no output buffer.
		/// </summary>
		internal override int PMSetVariBright2(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL VariBrightLevel)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT input = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InputData = VariBrightLevel;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETVARIBRIGHT2LEVEL;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Like the BDF getter above, this overload does no driver call and returns the fixed code
		/// passed through GetPMCallResult.
		/// </summary>
		internal override int PMSetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL VariBrightLevel)
		{
			return (GetPMCallResult(12582915));
		}

		/// <summary>
		/// PowerXpress methods start from -1 and return -1 when no device context could be created;
		/// only a real escape result is passed through GetPMCallResult.
		/// </summary>
		internal override int PMGetPowerXpressActiveAdapter(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER currentActiveAdapter)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer = new Gdi32APIPM.CWDDECMD();
				int cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETACTIVEADAPTER;

				// Set Size
				currentActiveAdapter.ulSize = (uint)Marshal.SizeOf(currentActiveAdapter);
				int cbOutput = (int)currentActiveAdapter.ulSize;

				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref currentActiveAdapter);
				//Clean data of HDC
				DeleteHDC(HDC);
				// Mapping happens inside the success branch, so the -1 from the else branch is
				// never altered by GetPMCallResult.
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}

		/// <summary>
		/// Sends the caller's event structure as the payload with an output size of 0 written as a
		/// literal in the call.
		/// </summary>
		internal override int PMSetPowerXpressActiveAdapter(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_EVENT currentActiveAdapter)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_EVENT_INPUT input = new Gdi32APIPM.CWDDEPM_EVENT_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_EVENT();
				input.InAndOut = currentActiveAdapter;
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETACTIVEADAPTER;

				IntPtr ptr = new IntPtr((int)0);
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, 0, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}

		/// <summary>
		/// Header-only command with no payload and no output; only the result code carries
		/// information.
		/// </summary>
		internal override int PMRestorePowerXpressDefaultAdapter(int adapterIndex, string displayName)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD input = new Gdi32APIPM.CWDDECMD();
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.ulSize = ((uint)(cbInput));
				input.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_RESTOREDEFAULTADAPTER;

				IntPtr ptr = new IntPtr((int)0);
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, 0, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}

		/// <summary>
		/// The caller's power-source structure is copied in whole, including any ulSize it carries,
		/// and the default mapping comes back in the ref structure.
		/// </summary>
		internal override int PMGetPXDefaultUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING defaultPwrSourceMapping)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT input = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
				input.InAndOut = powerSource;
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETDEFAULTPOWERSOURCEMAPPING;

				// Sets the output structure's size field first so the driver and cbOuput use the
				// same byte count.
				defaultPwrSourceMapping.ulSize = (uint)Marshal.SizeOf(defaultPwrSourceMapping);
				int cbOuput = (int)defaultPwrSourceMapping.ulSize;

				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOuput, ref defaultPwrSourceMapping);
				//Clean data of HDC
				DeleteHDC(HDC);
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}

		/// <summary>
		/// Same exchange as the default-preference query but with the current-mapping command
		/// number.
		/// </summary>
		internal override int PMGetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING currentPwrSourceMapping)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT input = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
				input.InAndOut = powerSource;
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETCURRENTPOWERSOURCEMAPPING;


				currentPwrSourceMapping.ulSize = (uint)Marshal.SizeOf(currentPwrSourceMapping);
				int cbOuput = (int)currentPwrSourceMapping.ulSize;
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOuput, ref currentPwrSourceMapping);
				//Clean data of HDC
				DeleteHDC(HDC);
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}

		/// <summary>
		/// Sends the caller's new mapping as the payload; nothing is read back.
		/// </summary>
		internal override int PMSetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING newPwrSourceMapping)
		{
			int resultCode = -1;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT input = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING();
				input.InAndOut = newPwrSourceMapping;
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETCURRENTPOWERSOURCEMAPPING;

				IntPtr ptr = new IntPtr((int)0);
				resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, 0, ref ptr);
				//Clean data of HDC
				DeleteHDC(HDC);
				resultCode = GetPMCallResult(resultCode);
			}
			else
			{
				resultCode = -1;
			}
			return resultCode;
		}
		#endregion
		#endregion

		/// <summary>
		/// Translates a driver return code into the caller's convention: the driver's success value
		/// becomes 0 and any other value, including 0 itself, is returned unchanged; for example, a
		/// success code from the driver gives 0, while an error code such as 5 stays 5.
		/// </summary>
		private int GetPMCallResult(int returnValue)
		{
			if (returnValue == (int)Gdi32APIPM.CwddeptPMEscapeResult.CWDDEEPM_SUCCESS)
			{
				return 0;
			}

			return returnValue;
		}

		#region private overriden functions

		#region multi adapters and BDF data support

		/// <summary>
		/// BDF overload of PMGetFeature: same escape as the single-adapter form, but the header's
		/// ulIndex is set from the BDF first.
		/// </summary>
		internal override int PMGetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
		{
			return PMGetFeatureBase(adapterIndex, displayName, BDF, true, featureID, ref featureStatus);
		}

		/// <summary>
		/// Shared body for both PMGetFeature overloads; useBDF decides whether UpdateIndexField
		/// runs.
		/// </summary>
		private int PMGetFeatureBase(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_FEATURE_INPUT input = new Gdi32APIPM.CWDDEPM_FEATURE_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_FEATURE();
				// The feature id and the payload's own size go in the inner structure; cmd.ulSize
				// below covers the whole wrapper.
				input.InAndOut.ulFeature = (uint)featureID;
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = Marshal.SizeOf(featureStatus);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETFEATURESTATUS;

				if (useBDF)
				{
					// UpdateIndexField writes the device index straight into the header; a nonzero
					// result leaves the escape unsent and is returned through GetPMCallResult.
					resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);
				}

				// call Escape
				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref featureStatus);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}


		/// <summary>
		/// Header-only request; the version structure is filled by the driver once the device index
		/// has been resolved.
		/// </summary>
		internal override int PMGetVersion(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_VERSION version)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				// prepare input data
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();
				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETVERSION;

				//prepare parameters
				int cbOutput = Marshal.SizeOf(version);

				// call Escape
				// set the driver's device index 
				resultCode = UpdateIndexField(displayName, BDF, ref inputBuffer.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref version);
				}

				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}


		/// <summary>
		/// Sends the thermal controller index 0 and lets the driver fill the caller's fan-speed
		/// info structure.
		/// </summary>
		internal override int PMGetFanSpeedInfo(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_FANSPEEDINFO fanSpeedInfo)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				// We only support one thermal controller for the time being
				Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT input = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
				input.InAndOut.ulThermalControllerIndex = 0;
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETFANSPEEDINFO;

				int cbOutput = Marshal.SizeOf(fanSpeedInfo);

				// call Escape
				// set the driver's device index 
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref fanSpeedInfo);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}


		/// <summary>
		/// The speed type chosen by the caller and controller 0 go in the payload; the current
		/// value comes back in fanSpeed.
		/// </summary>
		internal override int PMGetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, ref Gdi32APIPM.CWDDEPM_FANSPEEDVALUE fanSpeed)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_FANSPEEDQUERY_INPUT input = new Gdi32APIPM.CWDDEPM_FANSPEEDQUERY_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_FANSPEEDQUERY();
				// speedType is cast to uint without a range check, so a negative int reaches the
				// driver as a large unsigned value, for example -1 becomes 4294967295.
				input.InAndOut.ulSpeedType = (uint)speedType;
				input.InAndOut.ulThermalControllerIndex = 0; //We only support one thermal controller for the time being
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETFANSPEED;

				int cbOutput = Marshal.SizeOf(fanSpeed);

				// call Escape
				// set the driver's device index 
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref fanSpeed);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}


		/// <summary>
		/// Packs speed type, controller 0 and the new fan speed into the payload and sends it with
		/// no output buffer.
		/// </summary>
		internal override int PMSetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, int fanSpeed)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_FANSPEEDSETTING_INPUT input = new Gdi32APIPM.CWDDEPM_FANSPEEDSETTING_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_FANSPEEDSETTING();
				input.InAndOut.ulSpeedType = (uint)speedType;
				input.InAndOut.ulThermalControllerIndex = 0; //We only support one thermal controller for the time being
				// The int speed is cast to uint unchecked, so negative values wrap the same way as
				// speedType.
				input.InAndOut.ulFanSpeed = (uint)fanSpeed;
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETFANSPEED;

				int cbOutput = Marshal.SizeOf(fanSpeed);

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				// set the driver's device index 
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}

		/// <summary>
		/// Restores the default fan speed for controller 0; the only payload is the controller
		/// index and its size.
		/// </summary>
		internal override int PMSResetFanSpeedToDefault(int adapterIndex, string displayName, BDFDataStruct BDF)
		{

			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT input = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
				input.InAndOut.ulThermalControllerIndex = 0; //We only support one thermal controller for the time being
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_RESTOREFANSPEEDDEFAULT;
				int cbOutput = 0;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				// set the driver's device index 
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);
				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				}

				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Header-only request; the overdrive parameters are written into the caller's structure
		/// once the index is resolved.
		/// </summary>
		internal override int PMGetOD5Parameters(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ODPARAMETERS OD5Parameters)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();

				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETODPARAMETERS;

				int cbOutput = Marshal.SizeOf(OD5Parameters);

				resultCode = UpdateIndexField(displayName, BDF, ref inputBuffer.ulIndex);

				// call Escape
				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref OD5Parameters);
				}
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Current and default level queries share one routine and differ only in the command
		/// number passed in.
		/// </summary>
		internal override int PMGetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
		{
			return PMGetOD5CurrentOrDefaultPerformanceLevels(adapterIndex, displayName, BDF, (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_OD_GETCURRENTCLOCKS, numberOfLevels, ref OD5PerformanceLevels);
		}


		internal override int PMGetOD5DefaultPerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5DefaultPerformanceLevels)
		{
			return PMGetOD5CurrentOrDefaultPerformanceLevels(adapterIndex, displayName, BDF, (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_OD_GETDEFAULTCLOCKS, numberOfLevels, ref OD5DefaultPerformanceLevels);
		}


		/// <summary>
		/// Reads up to three overdrive performance levels into a fixed output buffer and appends
		/// the first numberOfLevels of them to the caller's list.
		/// </summary>
		private int PMGetOD5CurrentOrDefaultPerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, uint PMCallNumber, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT_INPUT input = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT();
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				// The command number comes from the caller, which is how one routine serves both
				// the current-clock and default-clock queries.
				input.cmd.ulEscape32 = PMCallNumber;

				Gdi32APIPM.CWDDEPM_ODGETCLOCKSOUTPUT outputBuffer = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSOUTPUT();
				// The output size is the size of the ulSize field plus one level structure per
				// requested level; with numberOfLevels 2 and a level size L, the driver is given
				// room for the size field and 2·L bytes, so level2 lies outside it.
				int cbOutput = Marshal.SizeOf(outputBuffer.ulSize) + (Marshal.SizeOf(outputBuffer.level0) * numberOfLevels);

				// call Escape
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);
				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref outputBuffer);
					// Levels are copied only when the mapped result is 0, so a failed call leaves
					// the caller's list untouched.
					if (GetPMCallResult(resultCode) == 0)
					{
						// Items are added to whatever the list already holds, never cleared first,
						// so the list must be non-null; any numberOfLevels outside 1 to 3 adds
						// nothing while the call result is still returned.
						switch (numberOfLevels)
						{
							case 3:
								OD5PerformanceLevels.Add(outputBuffer.level0);
								OD5PerformanceLevels.Add(outputBuffer.level1);
								OD5PerformanceLevels.Add(outputBuffer.level2);
								break;

							case 2:
								OD5PerformanceLevels.Add(outputBuffer.level0);
								OD5PerformanceLevels.Add(outputBuffer.level1);
								break;

							case 1:
								OD5PerformanceLevels.Add(outputBuffer.level0);
								break;

							default:
								break;
						}

					}
				}
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// Copies up to three levels from the caller's list into the payload and declares an input
		/// size that only counts the levels being sent.
		/// </summary>
		internal override int PMSetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_ODSETCLOCKS_INPUT input = new Gdi32APIPM.CWDDEPM_ODSETCLOCKS_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_ODSETCLOCKS();
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);
				// The byte count is the header, two fields the size of ulSize, and one level
				// structure per level; with numberOfLevels 1 it covers only level0, so level1 and
				// level2 are not counted in the size sent.
				int cbInput = Marshal.SizeOf(input.cmd) + (Marshal.SizeOf(input.InAndOut.ulSize) * 2) + (Marshal.SizeOf(input.InAndOut.level0) * numberOfLevels);

				// Each case falls through to the lower ones with goto, so 3 fills level2, level1
				// and level0, and 2 fills level1 and level0; the list must hold at least
				// numberOfLevels items or its indexer throws ArgumentOutOfRangeException.
				switch (numberOfLevels)
				{
					case 3:
						input.InAndOut.level2 = OD5PerformanceLevels[2];

						goto case 2;

					case 2:
						input.InAndOut.level1 = OD5PerformanceLevels[1];

						goto case 1;

					case 1:
						input.InAndOut.level0 = OD5PerformanceLevels[0];
						break;

					default:
						break;
				}

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_OD_SETCLOCKS;

				int cbOutput = 0;

				IntPtr ptr = new IntPtr((int)0);
				// call Escape
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);
				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				}
				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}

		/// <summary>
		/// Header-only request for the current activity; the output size is computed only once the
		/// device index has been resolved.
		/// </summary>
		internal override int PMGetOD5CurrentActivity(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ACTIVITY OD5CurrentActivity)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDECMD inputBuffer;
				inputBuffer = new Gdi32APIPM.CWDDECMD();

				int cbInput;
				cbInput = Marshal.SizeOf(inputBuffer);

				// set the cmd values
				inputBuffer.ulSize = ((uint)(cbInput));
				inputBuffer.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_OD_GETCURRENTACTIVITY;

				resultCode = UpdateIndexField(displayName, BDF, ref inputBuffer.ulIndex);
				if (resultCode == 0)
				{
					int cbOutput = Marshal.SizeOf(OD5CurrentActivity);

					// call Escape
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref inputBuffer, cbOutput, ref OD5CurrentActivity);
				}

				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}

		/// <summary>
		/// BDF overload: delegates with usingBDF true so the device index is resolved before the
		/// temperature is read.
		/// </summary>
		internal override int PMGetTemperature(int adapterIndex, string displayName, BDFDataStruct BDF, ref int temperature)
		{
			return PMGetTemperature(adapterIndex, displayName, BDF, true, ref temperature);
		}

		/// <summary>
		/// Reads the temperature of controller 0 into a local buffer and copies its ulTemperature
		/// to the caller's int.
		/// </summary>
		internal int PMGetTemperature(int adapterIndex, string displayName, BDFDataStruct BDF, bool usingBDF, ref int temperature)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				// We only support one thermal controller for the time being
				Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT input = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				int cbInput = Marshal.SizeOf(input);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETTEMPERATURE;
				// Controller 0 and the payload size are set on the payload without creating a
				// fresh payload instance first.
				input.InAndOut.ulThermalControllerIndex = 0;
				input.InAndOut.ulSize = (uint)Marshal.SizeOf(input.InAndOut);

				// zero parameter values to be set by call
				Gdi32APIPM.CWDDEPM_TEMPERATURE temperatureBuffer;
				temperatureBuffer = new Gdi32APIPM.CWDDEPM_TEMPERATURE();
				// The buffer declares its own size, and the same value is the output length, so
				// the driver is told exactly the structure's marshaled size.
				temperatureBuffer.ulSize = (uint)Marshal.SizeOf(temperatureBuffer);
				int cbOutput = (int)temperatureBuffer.ulSize;
				// call Escape
				// set the driver's device index 
				if (usingBDF)
				{
					resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);
				}

				if (resultCode == 0)
				{
					// Runs only when no index lookup happened or it returned 0; the caller's int
					// is then written from the buffer whatever the escape returned, and left as it
					// was when the lookup failed.
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref temperatureBuffer);
					temperature = (int)temperatureBuffer.ulTemperature;
				}

				//Clean data of HDC
				DeleteHDC(HDC);
			}

			return GetPMCallResult(resultCode);
		}


		/// <summary>
		/// The caller's counter structure is sent as the payload and the count of that event is
		/// written into eventCount.
		/// </summary>
		internal override int PMGetCountOfEvent(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_EVENTCOUNTER eventCounter, ref Gdi32APIPM.CWDDEPM_EVENTCOUNT eventCount)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_EVENTCOUNTER_INPUT input = new Gdi32APIPM.CWDDEPM_EVENTCOUNTER_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_EVENTCOUNTER();
				input.InAndOut = eventCounter;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = Marshal.SizeOf(eventCount);

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_GETCOUNTOFEVENT;

				// call Escape
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref eventCount);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}


		/// <summary>
		/// BDF form of PMSetFeature: identical payload and command, with the device index set in
		/// the header before the escape.
		/// </summary>
		internal override int PMSetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus)
		{
			int resultCode = 0;
			IntPtr HDC = CreateHDC(displayName);
			if (IntPtr.Zero != HDC)
			{
				Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT input = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT();
				input.cmd = new Gdi32APIPM.CWDDECMD();
				input.InAndOut = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
				input.InAndOut = setFeatureStatus;
				int cbInput = Marshal.SizeOf(input);
				int cbOutput = 0;

				// set the cmd values
				input.cmd.ulSize = ((uint)(cbInput));
				input.cmd.ulEscape32 = (uint)Gdi32APIPM.CwddeptPMEscapeType.CWDDEPM_CMD_SETFEATURESTATUS;

				IntPtr ptr = new IntPtr((int)0);

				// call Escape
				resultCode = UpdateIndexField(displayName, BDF, ref input.cmd.ulIndex);

				if (resultCode == 0)
				{
					resultCode = Gdi32APIPM.ExtEscapeX(HDC, Gdi32APIPM.CwddeptPMEscapeType.DRIVERESCAPE_PM, cbInput, ref input, cbOutput, ref ptr);
				}

				DeleteHDC(HDC);
			}

			return (GetPMCallResult(resultCode));
		}

		#endregion

		#endregion

	}
}

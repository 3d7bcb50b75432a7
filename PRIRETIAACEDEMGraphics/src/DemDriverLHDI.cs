/*
 * Passes display-driver queries and settings for one adapter, through the DemDriverDI overrides,
 * to a shared DEMToADLCall dispatcher. Each escape method builds its own command locally: a
 * CWDDECMD header whose ulIndex picks a controller or display, plus an optional InAndOut payload.
 * It hands that command, an escape ID and an output seed to DoOneDriverCall, then returns the int
 * status. Getters follow one of two shapes. Some copy the result into the caller's ref only when
 * status is 0. Others assign the ref straight from the call whatever the status. Setters pass an
 * empty IntPtr as the output and discard what comes back, so the status is their only result. A
 * few methods differ from this: the power-mode pair, which sends trimmed byte counts; the
 * custom-mode getter, which probes escape support first; and the overloads at the end, which
 * forward BDF arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Driver-access implementation that reaches the video driver through escape calls made by
    /// DEMToADLCall. Each method returns the escape status, where 0 means success. The gamma
    /// methods are the exception: they go through GDI gamma-ramp calls. The temperature methods are
    /// also an exception: they go through the Priretia2ed helper.
    /// </summary>
    public sealed class DemDriverLHDI : DemDriverDI
    {
        /// <summary>
        /// The one dispatcher that every escape-based method calls. It is created in the
        /// constructor and never reassigned, so it is the only state these methods share.
        /// </summary>
        private DEMToADLCall EscapeCall;
        /// <summary>
        /// Temperature helper used only by DIGetRemoteTemperature and DIGetTemperatureOffset. Only
        /// the constructor assigns it, so the variant chosen there holds for the object's lifetime.
        /// </summary>
        private Gdi32APIDI.Priretia2ed priretia2ed;

        /// <summary>
        /// Internal constructor that sets both fields once. Every later call, escape-based or
        /// helper-based, uses these same two instances.
        /// </summary>
        internal DemDriverLHDI()
        {
            EscapeCall = new DEMToADLCall();
            DemShare s = new DemShare();
            // When GetIsOSandApplication64 returns true the 64-bit helper is created; any other
            // result gets the 32-bit one.
            if (s.GetIsOSandApplication64())
            {
                priretia2ed = new Gdi32APIDI.Priretia2ed64();
            }
            else
            {
                priretia2ed = new Gdi32APIDI.Priretia2ed32();
            }
        }

        /// <summary>
        /// Sends a header-only command and reads a SAVEDATA back. regPath is replaced by its
        /// cStrName only when status is 0, so on failure the caller's string keeps the value it
        /// came in with.
        /// </summary>
        internal override int DIGetSavedPath(int adapterIndex, string displayName, ref string regPath)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();
            Gdi32APIDI.SAVEDATA outData = new Gdi32APIDI.SAVEDATA();

            outData = (Gdi32APIDI.SAVEDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_SAVED_PATH, cmd, outData, ref status);
            if (status == 0)
            {
                regPath = outData.cStrName;
            }

            return status;
        }

        /// <summary>
        /// The version arrives in OUTPUTULONG.lValue and is cast to int. On a nonzero status
        /// driverVersion keeps the caller's value.
        /// </summary>
        internal override int DIGetDriverVersion(int adapterIndex, string displayName, ref int driverVersion)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();
            Gdi32APIDI.OUTPUTULONG outData = new Gdi32APIDI.OUTPUTULONG();

            outData = (Gdi32APIDI.OUTPUTULONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DRIVER_VERSION, cmd, outData, ref status);
            if (status == 0)
            {
                driverVersion = (int)outData.lValue;
            }

            return status;
        }

        /// <summary>
        /// Unlike most getters here, adapterCaps is assigned from the call's result whatever the
        /// status, and the caller's incoming value serves as the output seed. A caller must check
        /// the returned status before trusting the struct.
        /// </summary>
        internal override int DIGetAdapterCaps(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERCAPS adapterCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();

            adapterCaps = (Gdi32APIDI.ADAPTERCAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_CAPS, cmd, adapterCaps, ref status);

            return status;
        }

        /// <summary>
        /// Sends the bare header with a default CRTCOWNED as the seed. The result lands in
        /// cmd.InAndOut first and reaches displayCrtcOwner only on status 0.
        /// </summary>
        internal override int DIGetDisplayCrtcOwner(int adapterIndex, string displayName, ref Gdi32APIDI.CRTCOWNED displayCrtcOwner)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CRTCOWNED cmd = new Gdi32APIDI.CWDDECMD_CRTCOWNED();

            cmd.InAndOut = (Gdi32APIDI.CRTCOWNED)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_CRTC_OWNER, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayCrtcOwner = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The incoming adapterConfig is both copied into the command payload and used as the
        /// output seed, so the driver sees the caller's values. adapterConfig is then overwritten
        /// with the call's result regardless of status.
        /// </summary>
        internal override int DIGetAdapterConfig(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERCONFIG adapterConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_ADAPTERCONFIG cmd = new Gdi32APIDI.CWDDECMD_ADAPTERCONFIG();
            cmd.InAndOut = adapterConfig;

            adapterConfig = (Gdi32APIDI.ADAPTERCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_CONFIG, cmd, adapterConfig, ref status);

            return status;
        }

        /// <summary>
        /// Setter shape used throughout: the value travels inside the command and an empty IntPtr
        /// is the output argument. Its returned value is thrown away, so the status is the only
        /// result.
        /// </summary>
        internal override int DISetAdapterConfig(int adapterIndex, string displayName, Gdi32APIDI.ADAPTERCONFIG adapterConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_ADAPTERCONFIG cmd = new Gdi32APIDI.CWDDECMD_ADAPTERCONFIG();
            cmd.InAndOut = adapterConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_ADAPTER_CONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// doDetection rides in the header's ulIndex, the same field that selects a controller or
        /// display in other methods. The int-to-uint cast turns -1 into 4294967295.
        /// </summary>
        internal override int DIGetAdapterInfo(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERINFO adapterInfo, int doDetection)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_ADAPTERINFO cmd = new Gdi32APIDI.CWDDECMD_ADAPTERINFO();
            cmd.cmd.ulIndex = (uint)doDetection;

            cmd.InAndOut = (Gdi32APIDI.ADAPTERINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_INFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Reads the adjustment capabilities with a header-only command. The caller's struct is
        /// updated only when status is 0.
        /// </summary>
        internal override int DIGetAdapterAdjustCaps(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERADJUSTCAPS adapterAdjustCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTCAPS cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTCAPS();

            cmd.InAndOut = (Gdi32APIDI.DI_ADAPTERADJUSTCAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_ADJUSTCAPS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterAdjustCaps = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The caller's input struct becomes the payload, and the whole command, not just the
        /// header, is sent as input.
        /// </summary>
        internal override int DIGetAdapterAdjustInfo(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref Gdi32APIDI.DI_ADAPTERADJUSTINFO adapterAdjustInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTINFO cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTINFO();
            cmd.InAndOut = adapterAdjustInput;

            // The input selects which adjustment is described, and adapterAdjustInfo is overwritten regardless of status.
            adapterAdjustInfo = (Gdi32APIDI.DI_ADAPTERADJUSTINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_ADJUSTINFO, cmd, adapterAdjustInfo, ref status);

            return status;
        }

        /// <summary>
        /// Same request shape as DIGetAdapterAdjustInfo but a different escape, which answers with
        /// a single value in OUTPUTLONG. adapterAdjustData is overwritten whatever the status.
        /// </summary>
        internal override int DIGetAdapterAdjustData(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref Gdi32APIDI.OUTPUTLONG adapterAdjustData)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTDATA cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTDATA();
            cmd.InAndOut = adapterAdjustInput;

            adapterAdjustData = (Gdi32APIDI.OUTPUTLONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_ADJUSTDATA, cmd, adapterAdjustData, ref status);

            return status;
        }

        /// <summary>
        /// Reuses the adjust-data command type with the input struct as its payload, sent through
        /// the SET escape. The payload struct is what carries the value being written.
        /// </summary>
        internal override int DISetAdapterAdjustData(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTDATA cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERADJUSTDATA();
            cmd.InAndOut = adapterAdjustInput;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_ADAPTER_ADJUSTDATA, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read. adapterDriverConfig changes only when status is 0.
        /// </summary>
        internal override int DIGetAdapterDriverConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERDRIVERCONFIG cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERDRIVERCONFIG();

            cmd.InAndOut = (Gdi32APIDI.DI_ADAPTERDRIVERCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_DRIVERCONFIG, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterDriverConfig = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Writes a driver config held in the payload. Nothing is read back, so a caller that needs
        /// the applied values must call DIGetAdapterDriverConfig afterwards.
        /// </summary>
        internal override int DISetAdapterDriverConfig(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERDRIVERCONFIG cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERDRIVERCONFIG();
            cmd.InAndOut = adapterDriverConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_ADAPTER_DRIVERCONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read of DRIVERINFO, copied out on success only.
        /// </summary>
        internal override int DIGetAdapterDriverInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DRIVERINFO adapterDriverInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DRIVERINFO cmd = new Gdi32APIDI.CWDDECMD_DRIVERINFO();

            cmd.InAndOut = (Gdi32APIDI.DRIVERINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_DRIVERINFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterDriverInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// cRTCMapped is the whole payload of the request. The mapping struct is assigned from the
        /// call whatever the status, with the caller's value as seed.
        /// </summary>
        internal override int DIGetAdapterCRTCMapping(int adapterIndex, string displayName, uint cRTCMapped, ref Gdi32APIDI.DI_POSSIBLECRTCMAPPING adapterCRTCMapping)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLECRTCMAPPING cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLECRTCMAPPING();
            cmd.InAndOut = cRTCMapped;

            adapterCRTCMapping = (Gdi32APIDI.DI_POSSIBLECRTCMAPPING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_POSSIBLECRTCMAPPING, cmd, adapterCRTCMapping, ref status);

            return status;
        }

        /// <summary>
        /// Two inputs: displayMapped goes in the payload and controllerIndex in the header's
        /// ulIndex. adapterDisplayMapping is overwritten regardless of status.
        /// </summary>
        internal override int DIGetAdapterDisplayMapping(int adapterIndex, string displayName, int controllerIndex, uint displayMapped, ref Gdi32APIDI.DI_POSSIBLEDISPLAYMAPPINGS adapterDisplayMapping)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS();
            cmd.InAndOut = displayMapped;
            cmd.cmd.ulIndex = (uint)controllerIndex;

            adapterDisplayMapping = (Gdi32APIDI.DI_POSSIBLEDISPLAYMAPPINGS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_POSSIBLEDISPLAYMAPPINGS, cmd, adapterDisplayMapping, ref status);

            return status;
        }

        /// <summary>
        /// Sends the possible-mode request through the GET_POSSIBLEMODES escape and receives a
        /// count in OUTPUTULONG. DIGetAdapterPossibleMode sends the same request through the
        /// enum-array escape.
        /// </summary>
        internal override int DIGetAdapterNumOfPossibleMode(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest, ref Gdi32APIDI.OUTPUTULONG adapterNumOfMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO();
            cmd.InAndOut = possibleModeRequest;

            adapterNumOfMode = (Gdi32APIDI.OUTPUTULONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.D3DKMDT_DI_ESCAPE_GET_POSSIBLEMODES, cmd, adapterNumOfMode, ref status);

            return status;
        }

        /// <summary>
        /// Same request as DIGetAdapterNumOfPossibleMode but through the GET_ENUM_ARRAY escape,
        /// filling a DI_POSSIBLEMODES_TMP. The ref is overwritten whatever the status.
        /// </summary>
        internal override int DIGetAdapterPossibleMode(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest, ref Gdi32APIDI.DI_POSSIBLEMODES_TMP adapterNumModeTmp)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO();
            cmd.InAndOut = possibleModeRequest;

            adapterNumModeTmp = (Gdi32APIDI.DI_POSSIBLEMODES_TMP)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.D3DKMDT_DI_ESCAPE_GET_ENUM_ARRAY, cmd, adapterNumModeTmp, ref status);

            return status;
        }

        /// <summary>
        /// The only difference from DIGetAdapterNumOfPossibleMode is the INFO2 request type. The
        /// escape ID and the count output are the same.
        /// </summary>
        internal override int DIGetAdapterNumOfPossibleMode2(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest, ref Gdi32APIDI.OUTPUTULONG adapterNumOfMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2();
            cmd.InAndOut = possibleModeRequest;

            adapterNumOfMode = (Gdi32APIDI.OUTPUTULONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.D3DKMDT_DI_ESCAPE_GET_POSSIBLEMODES, cmd, adapterNumOfMode, ref status);

            return status;
        }

        /// <summary>
        /// The INFO2 counterpart of DIGetAdapterPossibleMode. It uses the same enum-array escape
        /// and the same output struct.
        /// </summary>
        internal override int DIGetAdapterPossibleMode2(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest, ref Gdi32APIDI.DI_POSSIBLEMODES_TMP adapterNumModeTmp)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 cmd = new Gdi32APIDI.CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2();
            cmd.InAndOut = possibleModeRequest;

            adapterNumModeTmp = (Gdi32APIDI.DI_POSSIBLEMODES_TMP)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.D3DKMDT_DI_ESCAPE_GET_ENUM_ARRAY, cmd, adapterNumModeTmp, ref status);

            return status;
        }

        /// <summary>
        /// Header-only overlay read, copied into adapterOverlayInfo only on success.
        /// </summary>
        internal override int DIGetAdapterOverlayInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DIOVERLAYINFO adapterOverlayInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DIOVERLAYINFO cmd = new Gdi32APIDI.CWDDECMD_DIOVERLAYINFO();

            cmd.InAndOut = (Gdi32APIDI.DIOVERLAYINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_OVERLAYINFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterOverlayInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Sends the flush escape with a header-only command and returns SAVEDATA from the driver.
        /// saveData is replaced only when status is 0, so a failed flush leaves the caller's struct
        /// as it was.
        /// </summary>
        internal override int DIAdapterFlushSaveData(int adapterIndex, string displayName, ref Gdi32APIDI.SAVEDATA saveData)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_SAVEDATA cmd = new Gdi32APIDI.CWDDECMD_SAVEDATA();

            cmd.InAndOut = (Gdi32APIDI.SAVEDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_FLUSH_SAVE_DATA, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                saveData = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The caller's struct is both the payload and the output seed, so any selector fields set
        /// in it reach the driver. It is then overwritten regardless of status.
        /// </summary>
        internal override int DIGetAdapterPowerFeature(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERFEATURE adapterPowerFeature)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POWERFEATURE cmd = new Gdi32APIDI.CWDDECMD_DI_POWERFEATURE();
            cmd.InAndOut = adapterPowerFeature;

            adapterPowerFeature = (Gdi32APIDI.DI_POWERFEATURE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_POWERFEATURE, cmd, adapterPowerFeature, ref status);

            return status;
        }

        /// <summary>
        /// Writes the power feature held in the payload. The result is reported only through
        /// status.
        /// </summary>
        internal override int DISetAdapterPowerFeature(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERFEATURE adapterPowerFeature)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POWERFEATURE cmd = new Gdi32APIDI.CWDDECMD_DI_POWERFEATURE();
            cmd.InAndOut = adapterPowerFeature;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_POWERFEATURE, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read of POWERSETTING, copied out on success.
        /// </summary>
        internal override int DIGetAdapterPowerState(int adapterIndex, string displayName, ref Gdi32APIDI.POWERSETTING adapterPowerSetting)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_POWERSETTING cmd = new Gdi32APIDI.CWDDECMD_POWERSETTING();

            cmd.InAndOut = (Gdi32APIDI.POWERSETTING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_POWERSTATE, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterPowerSetting = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Header-only read of power capabilities, copied out on success.
        /// </summary>
        internal override int DIGetAdapterPowerCaps(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_ADAPTERPOWERCAPS cmd = new Gdi32APIDI.CWDDECMD_ADAPTERPOWERCAPS();

            cmd.InAndOut = (Gdi32APIDI.ADAPTERPOWERCAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_POWERCAPS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterPowerCaps = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Reads clock info with a header-only command. adapterClockInfo changes only on status 0.
        /// The BDF overload near the end sends the same escape.
        /// </summary>
        internal override int DIGetAdapterClockInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO();

            cmd.InAndOut = (Gdi32APIDI.DI_ADAPTERCLOCK_INFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_CLOCKINFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterClockInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Same command type and copy-on-success shape as DIGetAdapterClockInfo, but a different
        /// escape ID.
        /// </summary>
        internal override int DIGetAdapterODClockInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO();

            cmd.InAndOut = (Gdi32APIDI.DI_ADAPTERCLOCK_INFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_OD_CLOCKINFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterClockInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Sends the clock config in the payload and discards the IntPtr output. Because the
        /// parameter is ref, on status 0 it is reassigned from cmd.InAndOut.
        /// </summary>
        internal override int DISetAdapterODClockConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_CONFIG adapterODClockConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_CONFIG cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_CONFIG();
            cmd.InAndOut = adapterODClockConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_ADAPTER_OD_CLOCKCONFIG, cmd, outPtr, ref status);

            if (status == 0)
            {
                adapterODClockConfig = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Sends only the header. Nothing from adapterPowerStateOptions goes to the driver; it is
        /// only the output seed, and it is overwritten whatever the status.
        /// </summary>
        internal override int DIGetAdapterPowerStateOptions(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERSTATEOPTIONS adapterPowerStateOptions)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POWERSTATEOPTIONS cmd = new Gdi32APIDI.CWDDECMD_DI_POWERSTATEOPTIONS();

            adapterPowerStateOptions = (Gdi32APIDI.DI_POWERSTATEOPTIONS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_POWERSTATEOPTIONS, cmd.cmd, adapterPowerStateOptions, ref status);

            return status;
        }

        /// <summary>
        /// Writes the options held in the payload through the SET escape. The status is the only
        /// result.
        /// </summary>
        internal override int DISetAdapterPowerStateOptions(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERSTATEOPTIONS adapterPowerStateOptions)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POWERSTATEOPTIONS cmd = new Gdi32APIDI.CWDDECMD_DI_POWERSTATEOPTIONS();
            cmd.InAndOut = adapterPowerStateOptions;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_POWERSTATEOPTIONS, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read of event power-mode caps, copied out only when status is 0.
        /// </summary>
        internal override int DIGetAdapterEventsPowerCaps(int adapterIndex, string displayName, ref Gdi32APIDI.DI_EVENTSPOWERMODECAPS adapterEventsPowerCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODECAPS cmd = new Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODECAPS();

            cmd.InAndOut = (Gdi32APIDI.DI_EVENTSPOWERMODECAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_EVENTSPOWERMODECAPS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterEventsPowerCaps = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Reads the first numberOfPowerMode entries using explicit byte counts instead of full
        /// struct sizes. Both counts shrink as numberOfPowerMode drops below
        /// MAX_ITEM_COUNT_EVENTSPOWERMODEINFO.
        /// </summary>
        internal override int DIGetAdapterPowerModeEverything(int adapterIndex, string displayName, int numberOfPowerMode, Gdi32APIDI.DI_EVENTSPOWERMODEINDEX itemIndexArray, ref Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
        {
            int status = 0;
            int inSize = 0;
            int outSize;
            Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODEINFO_GET cmd = new Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODEINFO_GET();
            cmd.InAndOut = itemIndexArray;
            Gdi32APIDI.DI_EVENTPOWERMODE nullEventPowerMode = new Gdi32APIDI.DI_EVENTPOWERMODE();
            // Trims the unused tail of the uint index array. If the full command marshals to S
            // bytes and numberOfPowerMode is three below the maximum, inSize is S minus 3 times 4,
            // that is S minus 12. At the maximum nothing is trimmed.
            inSize = Marshal.SizeOf(cmd) - (Marshal.SizeOf(typeof(uint)) * (Gdi32APIDI.MAX_ITEM_COUNT_EVENTSPOWERMODEINFO - numberOfPowerMode));
            // Trims the output per DI_EVENTPOWERMODE record, not per uint. With records of E bytes
            // and three unused slots, outSize is the full struct size minus 3E. The default
            // instance exists only so Marshal.SizeOf can measure one record.
            outSize = Marshal.SizeOf(eventPowerModeEverything) - (Marshal.SizeOf(nullEventPowerMode) * (Gdi32APIDI.MAX_ITEM_COUNT_EVENTSPOWERMODEINFO - numberOfPowerMode));

            // The trimmed sizes are also written into the structs' own ulSize fields, so the
            // lengths declared inside the data match the byte counts passed to the call.
            cmd.cmd.ulSize = (uint)inSize;
            eventPowerModeEverything.ulSize = (uint)outSize;
            // The explicit inSize and outSize go to an overload of DoOneDriverCall.
            // eventPowerModeEverything is overwritten whatever the status.
            eventPowerModeEverything = (Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_EVENTSPOWERMODEINFO, inSize, outSize, cmd, eventPowerModeEverything, ref status);

            return status;
        }

        /// <summary>
        /// Setter counterpart of DIGetAdapterPowerModeEverything. The whole info struct becomes the
        /// payload and only the used records are sent.
        /// </summary>
        internal override int DISetAdapterPowerModeEverything(int adapterIndex, string displayName, int numberOfPowerMode, Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
        {
            int status = 0;
            int inSize;
            Gdi32APIDI.DI_EVENTPOWERMODE nullEventPowerMode = new Gdi32APIDI.DI_EVENTPOWERMODE();
            Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODEINFO_SET cmd = new Gdi32APIDI.CWDDECMD_DI_EVENTSPOWERMODEINFO_SET();
            // The payload here is a whole info struct, so whole DI_EVENTPOWERMODE records are
            // trimmed, not uint indices. With E-byte records and two unused slots, inSize is the
            // full command size minus 2E.
            inSize = Marshal.SizeOf(cmd) - (Marshal.SizeOf(nullEventPowerMode) * (Gdi32APIDI.MAX_ITEM_COUNT_EVENTSPOWERMODEINFO - numberOfPowerMode));
            

            cmd.cmd.ulSize = (uint)inSize;
            cmd.InAndOut = eventPowerModeEverything;
            IntPtr outPtr = new IntPtr();

            // An output size of 0 is passed because nothing is read back. The IntPtr result is
            // discarded.
            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_ADAPTER_EVENTSPOWERMODEINFO, inSize, 0, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// displayIndex selects the display through ulIndex. The caps are copied out only on
        /// success.
        /// </summary>
        internal override int DIGetAdapterRefreshRateCaps(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYREFRESHRATECAPS adapterRefreshRateCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATECAPS cmd = new Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATECAPS();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYREFRESHRATECAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_REFRESH_RATE_CAPS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                adapterRefreshRateCaps = cmd.InAndOut;
            }

            return status;
        }
        /// <summary>
        /// Sends the header with displayIndex, and the caller's struct serves only as output seed.
        /// displayRefreshRateOption is overwritten regardless of status.
        /// </summary>
        internal override int DIGetAdapterRefreshRateOption(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYREFRESHRATE displayRefreshRateOption)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATE cmd = new Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATE();
            cmd.cmd.ulIndex = (uint)displayIndex;

            displayRefreshRateOption = (Gdi32APIDI.DISPLAYREFRESHRATE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_REFRESH_RATE_OPTION, cmd.cmd, displayRefreshRateOption, ref status);

            return status;
        }
        /// <summary>
        /// The option goes in the payload and displayIndex in ulIndex, both set before the full
        /// command is sent.
        /// </summary>
        internal override int DISetAdapterRefreshRateOption(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYREFRESHRATE displayRefreshRateOption)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATE cmd = new Gdi32APIDI.CWDDECMD_DISPLAYREFRESHRATE();
            cmd.InAndOut = displayRefreshRateOption;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_ADAPTER_REFRESH_RATE_OPTION, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Reads the current ramp of the display named by displayName through GDI.
        /// </summary>
        internal override int DIGetGamma16(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERGAMMA16 gamma16)
        {
            int status = 0;
            // triGamma16 is replaced below with a new zeroed 1024-element array before any HDC
            // exists. If CreateHDC returns zero, status keeps its initial 0, and the caller gets
            // that zeroed array together with a 0 status.
            Gdi32API.RAMP ramp = new Gdi32API.RAMP();            

            // Initial the gamma16 array
            gamma16.triGamma16 = new ushort[256 * 4];
            
            // Create the HDC
            IntPtr hdc = CreateHDC(displayName);

            // GetDeviceGammaRamp's bool is mapped to 0 for true and -1 for false, and only a true
            // result fills the array.
            if (hdc != IntPtr.Zero)
            {
                // Get the Gamma Ramp value
                status = Gdi32API.GetDeviceGammaRamp(hdc, ref ramp) ? 0 : -1;

                // Fill the gamma16 control struct
                if (0 == status)
                {
                    // Stores four entries per level in red, green, blue, pad order. Level 2 writes
                    // slots 8, 9, 10 and 11, and level 255 ends at slot 1023.
                    for (int i = 0;i < 256;i++)
                    {
                        gamma16.triGamma16[i * 4] = ramp.Red[i];
                        gamma16.triGamma16[i * 4 + 1] = ramp.Green[i];
                        gamma16.triGamma16[i * 4 + 2] = ramp.Blue[i];
                        // The fourth slot of each level is always written as zero, so any pad
                        // value the caller held is lost.
                        gamma16.triGamma16[i * 4 + 3] = 0x00;
                    }
                }
            }

            // Delete HDC 
            DeleteHDC(hdc);


            // Every path has passed through DeleteHDC before this return, including the one where
            // the handle is zero.
            return status;
        }

        /// <summary>
        /// Unlike DIGetGamma16 and DISetGamma16, this 3D variant sends the interleaved array to the
        /// driver by escape, with controllerIndex in ulIndex, and does not touch GDI.
        /// </summary>
        internal override int DISet3DGamma16(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERGAMMA16 gamma16)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERGAMMA16 cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERGAMMA16();
            cmd.InAndOut = gamma16;
            cmd.cmd.ulIndex = (uint)controllerIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_3DGAMMA16, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Writes a ramp through GDI. triGamma16 must be non-null with at least 1023 entries,
        /// because level 255 reads slots 1020 to 1022; every fourth, pad slot is ignored.
        /// </summary>
        internal override int DISetGamma16(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERGAMMA16 gamma16)
        {
            int status = 0;
            Gdi32API.RAMP ramp = new Gdi32API.RAMP();

            // Build the Ramp Struct
            ramp.Red = new ushort[256];
            // All three channel arrays are allocated at 256 entries each, the same per-channel
            // count that DIGetGamma16 reads back out of a ramp.
            ramp.Green = new ushort[256];
            ramp.Blue = new ushort[256];
            
            // Splits the interleaved triples into channels; level 10, for example, reads slots 40,
            // 41 and 42.
            for(int index = 0 ; index < 256 ; index ++)
            {
                ramp.Red[index] = gamma16.triGamma16[index*4];
                ramp.Green[index] = gamma16.triGamma16[index*4+1];
                ramp.Blue[index] = gamma16.triGamma16[index*4+2];
            }

            // Create the HDC
            IntPtr hdc = CreateHDC(displayName);

            // With no HDC, status stays 0 and no ramp is written. Otherwise a false from
            // SetDeviceGammaRamp becomes -1.
            if (hdc != IntPtr.Zero)
            {
                // Set the Gamma Ramp value
                status = Gdi32API.SetDeviceGammaRamp(hdc, ref ramp) ? 0 : -1;
            }


            // Delete HDC 
            DeleteHDC(hdc);

            // The status is 0 either when the ramp was set or when no HDC was obtained. It is -1
            // only when SetDeviceGammaRamp returned false.
            return status;
        }

        /// <summary>
        /// controllerIndex goes in ulIndex. controllerConfig changes only when status is 0.
        /// </summary>
        internal override int DIGetControllerConfig(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERCONFIG controllerConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERCONFIG cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERCONFIG();
            cmd.cmd.ulIndex = (uint)controllerIndex;

            cmd.InAndOut = (Gdi32APIDI.CONTROLLERCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLERCONFIG, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                controllerConfig = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The config goes in the payload and controllerIndex in ulIndex. The status is the only
        /// result.
        /// </summary>
        internal override int DISetControllerConfig(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERCONFIG controllerConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERCONFIG cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERCONFIG();
            cmd.cmd.ulIndex = (uint)controllerIndex;
            cmd.InAndOut = controllerConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_CONTROLLERCONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Overload for the double config. It uses the same SET_CONTROLLERCONFIG escape but pins
        /// ulIndex to 0 instead of taking a controller index, so any per-controller selection has
        /// to live inside CONTROLLERCONFIGDOUBLE.
        /// </summary>
        internal override int DISetControllerConfig(int adapterIndex, string displayName, Gdi32APIDI.CONTROLLERCONFIGDOUBLE controllerConfigDouble)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERCONFIGDOUBLE cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERCONFIGDOUBLE();
            cmd.cmd.ulIndex = 0;
            cmd.InAndOut = controllerConfigDouble;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_CONTROLLERCONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// overlayParaType picks which overlay parameter the driver describes and controllerIndex
        /// picks the controller. overlayInfo is overwritten whatever the status.
        /// </summary>
        internal override int DIGetOverlayInfo(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, ref Gdi32APIDI.CONTROLLEROVERLAYINFO overlayInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT cmd = new Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT();
            cmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
            cmd.cmd.ulIndex = (uint)controllerIndex;

            overlayInfo = (Gdi32APIDI.CONTROLLEROVERLAYINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLEROVERLAYINFO, cmd, overlayInfo, ref status);

            return status;
        }

        /// <summary>
        /// Same request as DIGetOverlayInfo, sent through the adjust-overlay escape. The current
        /// value comes back in OUTPUTLONG, and the ref is overwritten regardless of status.
        /// </summary>
        internal override int DIGetOverlayData(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, ref Gdi32APIDI.OUTPUTLONG overlayData)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT cmd = new Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT();
            cmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
            cmd.cmd.ulIndex = (uint)controllerIndex;

            overlayData = (Gdi32APIDI.OUTPUTLONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLERADJUSTOVERLAY, cmd, overlayData, ref status);

            return status;
        }

        /// <summary>
        /// Pairs the parameter type with the new value in one payload, so a single call selects and
        /// sets one overlay parameter.
        /// </summary>
        internal override int DISetOverlayData(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, int overlayDataValue)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT cmd = new Gdi32APIDI.CWDDECMD_CONTROLLEROVERLAYINPUT();
            cmd.InAndOut.ulOverlayAdjust = (uint)overlayParaType;
            cmd.InAndOut.lValue = overlayDataValue;
            cmd.cmd.ulIndex = (uint)controllerIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_CONTROLLERADJUSTOVERLAY, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// displayIndex goes in ulIndex, and the caps are copied out only on success.
        /// </summary>
        internal override int DIGetDisplayCaps(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYCAPS displayCaps)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCAPS cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCAPS();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYCAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_CAPS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayCaps = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Takes a driver index rather than an adapter index and display name, because the query
        /// goes through the Priretia2ed helper instead of an escape. The second argument is always 0.
        /// The helper's UInt32 status is cast to int, so codes above int.MaxValue come back
        /// negative.
        /// </summary>
        internal override int DIGetRemoteTemperature(int driverIndex, ref uint temperature)
        {
            // The ADL_OK initializer is replaced by whatever status the helper returns on the next
            // line.
            UInt32 status = Gdi32APIDI.ADL_OK;

            // driverIndex is cast to UInt32, so a negative index reaches the helper as a large
            // unsigned value; -1 becomes 4294967295.
            status = priretia2ed.PriretiaEDUGetThermalRemoteTemperatureX((UInt32)driverIndex, 0, ref temperature);

           
            return (int)status;
        }

        /// <summary>
        /// Follows the same pattern as DIGetRemoteTemperature: the driver index and a fixed 0 go to
        /// the helper, temperatureOffset is written through ref, and the UInt32 status is returned
        /// cast to int.
        /// </summary>
        internal override int DIGetTemperatureOffset(int driverIndex, ref uint temperatureOffset)
        {
            UInt32 status = Gdi32APIDI.ADL_OK;


            status = priretia2ed.PriretiaEDUGetAdapterTemperatureOffsetX((UInt32)driverIndex, 0, ref temperatureOffset);


            return (int)status;
        }

        /// <summary>
        /// Header-only DDC read for displayIndex, copied out only when status is 0.
        /// </summary>
        internal override int DIGetDDCInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYDDCINFO cmd = new Gdi32APIDI.CWDDECMD_DISPLAYDDCINFO();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYDDCINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DDC_INFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayDDCInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Sends the same escape ID as DIGetDDCInfo but reads into the larger DISPLAYDDCINFOEX. The
        /// output struct chosen is the only thing that differs between the two methods.
        /// </summary>
        internal override int DIGetDDCInfoEx(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFOEX displayDDCInfoEx)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYDDCINFOEX cmd = new Gdi32APIDI.CWDDECMD_DISPLAYDDCINFOEX();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYDDCINFOEX)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DDC_INFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayDDCInfoEx = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// displayIndex in ulIndex, and displayInfo is updated only on success.
        /// </summary>
        internal override int DIGetDisplayInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYINFO displayInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYINFO cmd = new Gdi32APIDI.CWDDECMD_DISPLAYINFO();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_INFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Header-only config read, copied into displayConfig only when status is 0.
        /// </summary>
        internal override int DIGetDisplayConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCONFIG cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCONFIG();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_CONFIG, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayConfig = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The config goes in the payload and displayIndex in ulIndex. The status is the only
        /// result.
        /// </summary>
        internal override int DISetDisplayConfig(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCONFIG cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCONFIG();
            cmd.cmd.ulIndex = (uint)displayIndex;
            cmd.InAndOut = displayConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_DISPLAY_CONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Limits are read into cmd.InAndOut and reach displayLimits only when status is 0.
        /// </summary>
        internal override int DIGetDisplayLimits(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYLIMITS displayLimits)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYLIMITS cmd = new Gdi32APIDI.CWDDECMD_DISPLAYLIMITS();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYLIMITS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_LIMITS, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayLimits = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Writes limits held in the payload for displayIndex. To see the values in effect, call
        /// DIGetDisplayLimits afterwards.
        /// </summary>
        internal override int DISetDisplayLimits(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYLIMITS displayLimits)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYLIMITS cmd = new Gdi32APIDI.CWDDECMD_DISPLAYLIMITS();
            cmd.cmd.ulIndex = (uint)displayIndex;
            cmd.InAndOut = displayLimits;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_DISPLAY_LIMITS, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// controllerIndex in ulIndex, and the info is copied out only on success.
        /// </summary>
        internal override int DIGetControllerInfo(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERINFO controllerInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERINFO cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERINFO();
            cmd.cmd.ulIndex = (uint)controllerIndex;

            cmd.InAndOut = (Gdi32APIDI.CONTROLLERINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLER_INFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                controllerInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The request carries the filter and enumeration index in its payload and the controller
        /// in ulIndex. The result goes into a fresh local first, so controllerViewRes changes only
        /// when status is 0.
        /// </summary>
        internal override int DIGetControllerView(int adapterIndex, string displayName, int controllerIndex, int enumIndex, int displayFilter, ref Gdi32APIDI.CONTROLLERVIEW controllerViewRes)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG cmd = new Gdi32APIDI.CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG();
            cmd.InAndOut.ulDisplayFilter = (uint)displayFilter;
            cmd.InAndOut.ulEnumIndex = (uint)enumIndex;
            cmd.cmd.ulIndex = (uint)controllerIndex;
            Gdi32APIDI.CONTROLLERVIEW controllerviewres = new Gdi32APIDI.CONTROLLERVIEW();

            controllerviewres = (Gdi32APIDI.CONTROLLERVIEW)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLER_VIEW, cmd, controllerviewres, ref status);
            if (status == 0)
            {
                controllerViewRes = controllerviewres;
            }

            return status;
        }

        /// <summary>
        /// Asks for refresh rates of one view resolution. Width, height, filter and enumeration
        /// index all go in the payload. refreshRateData is overwritten whatever the status.
        /// </summary>
        internal override int DIGetControllerEnumRefresh(int adapterIndex, string displayName, int controllerIndex, int enumIndex, int displayFilter, int resolutionCx, int resolutionCy, ref Gdi32APIDI.OUTPUTULONG refreshRateData)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERENUMREFRESH cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERENUMREFRESH();
            cmd.InAndOut.lViewResolutionCx = resolutionCx;
            cmd.InAndOut.lViewResolutionCy = resolutionCy;
            cmd.InAndOut.ulDisplayFilter = (uint)displayFilter;
            cmd.InAndOut.ulEnumIndex = (uint)enumIndex;
            cmd.cmd.ulIndex = (uint)controllerIndex;

            refreshRateData = (Gdi32APIDI.OUTPUTULONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLER_ENUMREFRESH, cmd, refreshRateData, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read of the device config, copied out on success.
        /// </summary>
        internal override int DIGetDisplayDeviceConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYGETDEVICECONFIG displayGetDeviceConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYGETDEVICECONFIG cmd = new Gdi32APIDI.CWDDECMD_DISPLAYGETDEVICECONFIG();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYGETDEVICECONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_DEVICE_CONFIG, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayGetDeviceConfig = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Although displaySetDeviceConfig is passed by ref, nothing is written back to it; the
        /// value only goes out in the payload.
        /// </summary>
        internal override int DISetDisplayDeviceConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYSETDEVICECONFIG displaySetDeviceConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYSETDEVICECONFIG cmd = new Gdi32APIDI.CWDDECMD_DISPLAYSETDEVICECONFIG();
            cmd.cmd.ulIndex = (uint)displayIndex;
            cmd.InAndOut = displaySetDeviceConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_DISPLAY_DEVICE_CONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// The caller's option struct is both the payload and the output seed, so its fields reach
        /// the driver. It is then overwritten regardless of status.
        /// </summary>
        internal override int DIGetDisplayOption(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYOPTION displayOption)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_DISPLAYOPTION cmd = new Gdi32APIDI.CWDDECMD_DI_DISPLAYOPTION();
            cmd.InAndOut = displayOption;
            cmd.cmd.ulIndex = (uint)displayIndex;

            displayOption = (Gdi32APIDI.DI_DISPLAYOPTION)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_DISPLAYOPTION, cmd, displayOption, ref status);

            return status;
        }

        /// <summary>
        /// The option goes in the payload and displayIndex in ulIndex. The status is the only
        /// result.
        /// </summary>
        internal override int DISetDisplayOption(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DI_DISPLAYOPTION displayOption)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_DISPLAYOPTION cmd = new Gdi32APIDI.CWDDECMD_DI_DISPLAYOPTION();
            cmd.InAndOut = displayOption;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_SET_DISPLAYOPTION, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Sends the header only. controllerTimingData acts as the seed and is overwritten whatever
        /// the status.
        /// </summary>
        internal override int DIGetControllerTimingData(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERTIMINGDATA controllerTimingData)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERTIMINGDATA cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERTIMINGDATA();
            cmd.cmd.ulIndex = (uint)controllerIndex;

            controllerTimingData = (Gdi32APIDI.CONTROLLERTIMINGDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLER_TIMINGDATA, cmd.cmd, controllerTimingData, ref status);

            return status;
        }

        /// <summary>
        /// Reads one custom mode by modeIndex for displayIndex. The support probe below is an extra
        /// driver round trip per call, and its own status is not returned; only the chosen call's
        /// status is.
        /// </summary>
        internal override int DIGetDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, int modeIndex, ref Gdi32APIDI.DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 cmd1 = new Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE_1();
            cmd1.InAndOut = (uint)modeIndex;
            cmd1.cmd.ulIndex = (uint)displayIndex;

            // Both branches send the same mode-index command and seed and differ only in escape
            // ID. If the probe fails, the GET_DISPLAY_CUSTOMIZEDMODE escape is used instead of the
            // enumeration escape.
            if (DIGetEscapeSupport(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_ENUM_CUSTOMDISPLAYMODES))
            {
                displayCustomizedMode = (Gdi32APIDI.DISPLAYCUSTOMIZEDMODE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_ENUM_CUSTOMDISPLAYMODES, cmd1, displayCustomizedMode, ref status);
            }
            else
            {
                displayCustomizedMode = (Gdi32APIDI.DISPLAYCUSTOMIZEDMODE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_DISPLAY_CUSTOMIZEDMODE, cmd1, displayCustomizedMode, ref status);
            }

            return status;
        }

        /// <summary>
        /// Adds the mode held in the payload to displayIndex. The status is the only result.
        /// </summary>
        internal override int DIAddDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE();
            cmd.InAndOut = displayCustomizedMode;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_ADD_CUSTOMDISPLAYMODE, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Uses the same command shape as DIAddDisplayCustomizedMode but a validate escape, so the
        /// driver's verdict on the mode arrives only as the status.
        /// </summary>
        internal override int DIValidateDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCUSTOMIZEDMODE displayCustomizedMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE();
            cmd.InAndOut = displayCustomizedMode;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_VALIDATE_DISPLAYMODE, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// The mode to delete is named by its index in the payload, the same index form
        /// DIGetDisplayCustomizedMode reads.
        /// </summary>
        internal override int DIDeleteDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, int modeIndex)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 cmd = new Gdi32APIDI.CWDDECMD_DISPLAYCUSTOMIZEDMODE_1();
            cmd.InAndOut = (uint)modeIndex;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_DEL_DISPLAYCUSTOMIZEDMODE, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only request. xDTVModeTmp is overwritten whatever the status.
        /// </summary>
        internal override int DIGetXDTVMode(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYSUPPORTEDXDTVMODES_TMP xDTVModeTmp)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP cmd = new Gdi32APIDI.CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP();
            cmd.cmd.ulIndex = (uint)displayIndex;

            xDTVModeTmp = (Gdi32APIDI.DI_DISPLAYSUPPORTEDXDTVMODES_TMP)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_DISPLAYSUPPORTEDXDTVMODES, cmd.cmd, xDTVModeTmp, ref status);

            return status;
        }

        /// <summary>
        /// displayIndex in ulIndex, and the info is copied out only on success.
        /// </summary>
        internal override int DIGetDisplayDeviceInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDEVICEINFO displayDeviceInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYDEVICEINFO cmd = new Gdi32APIDI.CWDDECMD_DISPLAYDEVICEINFO();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DISPLAYDEVICEINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAYDEVICEINFO, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayDeviceInfo = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// Header-only descriptor read, copied out only when status is 0.
        /// </summary>
        internal override int DIGetDisplayOutputDescriptor(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR displayOutputDescriptor)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR cmd = new Gdi32APIDI.CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR();
            cmd.cmd.ulIndex = (uint)displayIndex;

            cmd.InAndOut = (Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_DISPLAYOUTPUTDESCRIPTOR, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                displayOutputDescriptor = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// The mode lands in cmd.InAndOut first and reaches controllerMode only on status 0.
        /// </summary>
        internal override int DIGetControllerMode(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERMODE controllerMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERGETMODE cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERGETMODE();
            cmd.cmd.ulIndex = (uint)controllerIndex;

            cmd.InAndOut = (Gdi32APIDI.CONTROLLERMODE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_CONTROLLER_MODE, cmd.cmd, cmd.InAndOut, ref status);
            if (status == 0)
            {
                controllerMode = cmd.InAndOut;
            }

            return status;
        }

        /// <summary>
        /// ulIndex is pinned to 0. The count of controllers goes in numberOfMode and the first mode
        /// in InputOne. The output struct returned by the call is discarded, so the caller sees
        /// only the status.
        /// </summary>
        internal override int DISetControllerMode(int adapterIndex, string displayName, int numberOfControllersToBeSet, Gdi32APIDI.CONTROLLERMODE controllerMode)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_CONTROLLERSETMODEINPUT cmd = new Gdi32APIDI.CWDDECMD_CONTROLLERSETMODEINPUT();
            cmd.numberOfMode = numberOfControllersToBeSet;
            cmd.cmd.ulIndex = 0;
            cmd.InputOne = controllerMode;
            Gdi32APIDI.CWDDECMD_CONTROLLERSETMODEOUTPUT outPut = new Gdi32APIDI.CWDDECMD_CONTROLLERSETMODEOUTPUT();

            outPut = (Gdi32APIDI.CWDDECMD_CONTROLLERSETMODEOUTPUT)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_CONTROLLER_MODE, cmd, outPut, ref status);

            return status;
        }

        /// <summary>
        /// displayParameterItem selects the adjustment through ulAdjust. displayAdjustmentInfoEx is
        /// overwritten whatever the status.
        /// </summary>
        internal override int DIGetDisplayAdjustmentInfoEx(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, ref Gdi32APIDI.DI_ADJUSTMENTINFOEX displayAdjustmentInfoEx)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT cmd = new Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
            cmd.InAndOut.ulAdjust = (uint)displayParameterItem;
            cmd.cmd.ulIndex = (uint)displayIndex;

            displayAdjustmentInfoEx = (Gdi32APIDI.DI_ADJUSTMENTINFOEX)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_DISPLAY_ADJUSTMENTINFOEX, cmd, displayAdjustmentInfoEx, ref status);

            return status;
        }

        /// <summary>
        /// Reads one adjustment value into a local OUTPUTLONG. Its lValue is cast to int and stored
        /// only on status 0, so on failure displayParameterValue keeps its prior value.
        /// </summary>
        internal override int DIGetDisplayAdjustmentData(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, ref int displayParameterValue)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT cmd = new Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
            cmd.InAndOut.ulAdjust = (uint)displayParameterItem;
            cmd.cmd.ulIndex = (uint)displayIndex;
            Gdi32APIDI.OUTPUTLONG DisplayAdjustmentData = new Gdi32APIDI.OUTPUTLONG();

            DisplayAdjustmentData = (Gdi32APIDI.OUTPUTLONG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_DISPLAY_ADJUSTMENTDATA, cmd, DisplayAdjustmentData, ref status);
            if (status == 0)
            {
                displayParameterValue = (int)DisplayAdjustmentData.lValue;
            }

            return status;
        }

        /// <summary>
        /// The item and its new value travel together in one payload, so a single call selects and
        /// writes the adjustment.
        /// </summary>
        internal override int DISetDisplayAdjustmentData(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, int displayParameterValue)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT cmd = new Gdi32APIDI.CWDDECMD_DISPLAYADJUSTMENTINFOINPUT();
            cmd.InAndOut.ulAdjust = (uint)displayParameterItem;
            cmd.InAndOut.lValue = displayParameterValue;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_DISPLAY_ADJUSTMENTDATA, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read, and underScanInfo is overwritten regardless of status.
        /// </summary>
        internal override int DIGetUnderScanInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.UNDERSCANINFO underScanInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_UNDERSCANINFO cmd = new Gdi32APIDI.CWDDECMD_UNDERSCANINFO();
            cmd.cmd.ulIndex = (uint)displayIndex;

            underScanInfo = (Gdi32APIDI.UNDERSCANINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_UNDERSCANINFO, cmd.cmd, underScanInfo, ref status);

            return status;
        }

        /// <summary>
        /// Header-only read of the mode info, overwritten whatever the status.
        /// </summary>
        internal override int DIGetUnderScanModeInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.UNDERSCANDESC underScanModeInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_UNDERSCANDESC cmd = new Gdi32APIDI.CWDDECMD_UNDERSCANDESC();
            cmd.cmd.ulIndex = (uint)displayIndex;

            underScanModeInfo = (Gdi32APIDI.UNDERSCANDESC)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_UNDERSCAN_MODEINFO, cmd.cmd, underScanModeInfo, ref status);

            return status;
        }

        /// <summary>
        /// The underscan description goes in the payload and displayIndex in ulIndex. The status is
        /// the only result.
        /// </summary>
        internal override int DISetUnderScanModeInfo(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.UNDERSCANDESC underScanModeInfo)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_UNDERSCANDESC cmd = new Gdi32APIDI.CWDDECMD_UNDERSCANDESC();
            cmd.InAndOut = underScanModeInfo;
            cmd.cmd.ulIndex = (uint)displayIndex;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_UNDERSCAN_MODEINFO, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Sends a plain CWDDECMD with no payload. powerXpressConfig is the seed and is overwritten
        /// regardless of status.
        /// </summary>
        internal override int DIGetPowerXpressConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERXPRESS_GETCONFIG powerXpressConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();

            powerXpressConfig = (Gdi32APIDI.DI_POWERXPRESS_GETCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_POWERXPRESS_CONFIG, cmd, powerXpressConfig, ref status);

            return status;
        }

        /// <summary>
        /// Sends the SETCONFIG struct, a different type from the GETCONFIG that the getter returns,
        /// as payload. The status is the only result.
        /// </summary>
        internal override int DISetPowerXpressConfig(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERXPRESS_SETCONFIG powerXpressConfig)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_POWERXPRESS_SETCONFIG cmd = new Gdi32APIDI.CWDDECMD_DI_POWERXPRESS_SETCONFIG();
            cmd.InAndOut = powerXpressConfig;
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_SET_POWERXPRESS_CONFIG, cmd, outPtr, ref status);

            return status;
        }

        /// <summary>
        /// Asks the driver whether escapeID is supported by placing it in the payload of a
        /// dedicated escape.
        /// </summary>
        internal override bool DIGetEscapeSupport(int adapterIndex, string displayName, uint escapeID)
        {
            int status = 0;
            Gdi32APIDI.CWDDECMD_DI_SUPPORTED cmd = new Gdi32APIDI.CWDDECMD_DI_SUPPORTED();
            cmd.InAndOut.ulEscape = escapeID;            
            IntPtr outPtr = new IntPtr();

            outPtr = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ESCAPE_SUPPORTED, cmd, outPtr, ref status);

            // Any nonzero status gives false, so an unsupported escape and a failed query look the
            // same to callers such as DIGetDisplayCustomizedMode.
            if (0x00000000 == status)
            {
                return true;
            }
            return false;
        }
         /// <summary>
         /// BDF overloads: each repeats its adapter-index-and-name counterpart and forwards BDF and
         /// useBDF as the last two arguments of DoOneDriverCall, which decides how they are used.
         /// This one sends the same escape as DIGetAdapterClockInfo and copies out only on success.
         /// </summary>
         internal override int DIGetAdapterClockInfo(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo) 
         {
             int status = 0;
             Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO cmd = new Gdi32APIDI.CWDDECMD_DI_ADAPTERCLOCK_INFO();

             cmd.InAndOut = (Gdi32APIDI.DI_ADAPTERCLOCK_INFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_CLOCKINFO, cmd.cmd, cmd.InAndOut, ref status, BDF, useBDF);
             if (status == 0)
             {
                 adapterClockInfo = cmd.InAndOut;
             }

             return status;
         }
         /// <summary>
         /// BDF form of DIGetSavedPath. regPath is replaced by cStrName only when status is 0.
         /// </summary>
         internal override int DIGetSavedPath(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref String regPath) 
         {
             int status = 0;
             Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();
             Gdi32APIDI.SAVEDATA outData = new Gdi32APIDI.SAVEDATA();

             outData = (Gdi32APIDI.SAVEDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_SAVED_PATH, cmd, outData, ref status, BDF, useBDF);
             if (status == 0)
             {
                 regPath = outData.cStrName;
             }
             return status;
        }

         /// <summary>
         /// BDF form of DIGetAdapterCaps. As there, adapterCaps is the seed and is overwritten
         /// whatever the status.
         /// </summary>
         internal override int DIGetAdapterCaps(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.ADAPTERCAPS adapterCaps)
         {
             int status = 0;
             Gdi32APIDI.CWDDECMD cmd = new Gdi32APIDI.CWDDECMD();

             adapterCaps = (Gdi32APIDI.ADAPTERCAPS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DX9_DI_ESCAPE_GET_ADAPTER_CAPS, cmd, adapterCaps, ref status,  BDF,  useBDF);
             return status;
         }
         /// <summary>
         /// BDF form of DIGetAdapterConfig. The caller's config is the payload and the seed, and it
         /// is overwritten regardless of status.
         /// </summary>
         internal override int DIGetAdapterConfig(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.ADAPTERCONFIG adapterConfig) 
         {
             int status = 0;
             Gdi32APIDI.CWDDECMD_ADAPTERCONFIG cmd = new Gdi32APIDI.CWDDECMD_ADAPTERCONFIG();
             cmd.InAndOut = adapterConfig;

             adapterConfig = (Gdi32APIDI.ADAPTERCONFIG)EscapeCall.DoOneDriverCall(adapterIndex, displayName, Gdi32APIDI.DI_ESCAPE_GET_ADAPTER_CONFIG, cmd, adapterConfig, ref status, BDF, useBDF);

             return status;
         }
	}
}

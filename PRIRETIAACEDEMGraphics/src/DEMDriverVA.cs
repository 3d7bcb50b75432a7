/*
 * Sends video-adjustment, deinterlacing, video-control and video-capability requests to the
 * display driver as escape commands, all through one DEMToADLCall object. DemDriverVA declares
 * each operation in two forms. One form is addressed by adapter index and display name; the other
 * adds a BDFDataStruct and a useBDF switch. DemDriverLHVA sends the first form through
 * DoOneDriverCallVA and the second through DoOneDriverCall, building the command bytes the same
 * way for both. MMACE gets and sets start from shared helpers that fill a header plus a
 * GETMMACEINFO or SETMMACEDATA block, and every method passes the driver status through
 * GetVACallResult.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary> Class Owned by the DisplayEngineManager. It directly talks to the DAL driver and should NOT be 
    /// used by anyone but the DEM.</summary>
    public abstract class DemDriverVA : DemDriverBase
    {
        /// <summary>
        /// Fills adjustInfoAll from the driver; the returned int is the driver status, with the
        /// command-failed status turned into DEMStatus.Failed.
        /// </summary>
        internal abstract int VAGetAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL adjustInfoAll);
        /// <summary>
        /// noOfItems sets how many item-sized blocks of AdjustDataInputAll are counted into the
        /// input size, and letApplicationDecide is sent inverted as the enable flag.
        /// </summary>
        internal abstract int VASetAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL AdjustDataInputAll, int noOfItems, bool letApplicationDecide);
        internal abstract int VAGetDeIntlacingInfo(int adapterIndex, string displayName, ref Gdi32APIVA.DEINTINFOALL deIntInfoAll);
        internal abstract int VASetDeIntLacingData(int adapterIndex, string displayName, Gdi32APIVA.DEINTINPUTALL DeIntDataInputAll, int noOfItems, bool letApplicationDecide);
        internal abstract int VASetVideoData(int adapterIndex, string displayName, Gdi32APIVA.VIDEO_CONTROL_DATA videoData);
        internal abstract int VAGetVideoCapability(int adapterIndex, string displayName, ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData);
        internal abstract int VAGetVideoAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll);
        internal abstract int VASetVideoAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL_VIDEO AdjustDataInputAll, int noOfItems, bool letApplicationDecide);

        /// <summary>
        /// Same request as the overload without BDF, but the implementation also hands BDF and
        /// useBDF to DoOneDriverCall.
        /// </summary>
        internal abstract int VAGetVideoAdjustInfo(int adapterIndex, string displayName, 
            ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll,
            BDFDataStruct BDF, bool useBDF);
        internal abstract int VASetVideoAdjustData(int adapterIndex, string displayName, 
            Gdi32APIVA.ADJUSTINPUTALL_VIDEO AdjustDataInputAll, int noOfItems, 
            bool letApplicationDecide, BDFDataStruct BDF, bool useBDF);
        internal abstract int VAGetDeIntlacingInfo(int adapterIndex, string displayName, ref Gdi32APIVA.DEINTINFOALL deIntInfoAll,
            BDFDataStruct BDF, bool useBDF);
        internal abstract int VASetDeIntLacingData(int adapterIndex, string displayName, 
            Gdi32APIVA.DEINTINPUTALL DeIntDataInputAll, int noOfItems, bool letApplicationDecide,
            BDFDataStruct BDF, bool useBDF);
        internal abstract int VAGetVideoCapability(int adapterIndex, string displayName, 
            ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData, BDFDataStruct BDF, bool useBDF);


    }
    /// <summary> Class that implements a GraphicsDriver, and talks directly with the driver using DAL to send
    /// message between the ACEAPI and kernel level driver </summary>
    public sealed class DemDriverLHVA : DemDriverVA
    {
        #region members
        /// <summary>
        /// Escape-call object created in the constructor; every request of this class reaches the
        /// driver through it.
        /// </summary>
        DEMToADLCall EscapeCall;
        #endregion

        internal DemDriverLHVA()
        {
            EscapeCall = new DEMToADLCall();
        }

        #region overriden functions

        /// <summary>
        /// Sends CWDDE_GET_MMACE_INFO with component code 0 and index 0, and asks for an output
        /// buffer the size of ADJUSTINFOALL.
        /// </summary>
        internal override int VAGetAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL adjustInfoAll)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            int outputDataSize = 0;
            Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

            // The helper writes both the command header and inputSize, and inputSize is then
            // passed to the call as the input byte count.
            InitMMACEGetInfo(ref inputCommand, 0, 0, ref inputSize);
            // Output size is measured on the passed-in struct, so the marshaled layout of
            // ADJUSTINFOALL decides how many bytes are asked back.
            outputDataSize = Marshal.SizeOf(adjustInfoAll);

            // The call returns an object that is cast back to ADJUSTINFOALL and assigned to the
            // ref parameter, which is how the caller sees the result.
            adjustInfoAll = (Gdi32APIVA.ADJUSTINFOALL)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO,
                                                                                    inputSize, outputDataSize, inputCommand, adjustInfoAll, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Builds the command in three steps. The shared helper fills a temporary SETMMACEDATA
        /// command, whose header parts are copied into the typed command that carries
        /// ADJUSTINPUTALL. That typed command is then sent with an output size of zero.
        /// </summary>
        internal override int VASetAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL adjustDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            // Item size is taken from AdjustInput1, so each of the noOfItems items is counted at
            // that size; with a 12-byte item and noOfItems of 3, 36 bytes are added to the two
            // header sizes to form inputSize.
            InitMMACESetInfo(ref tempInputCommand, 0, Marshal.SizeOf(adjustDataInputAll.AdjustInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            // DataInput holds the item data whose length the inputSize computed above accounts
            // for.
            inputCommand.DataInput = adjustDataInputAll;

            IntPtr output = new IntPtr();
            // Zero output bytes are requested, and the outcome reported to the caller comes from
            // returnValueVA alone.
            output = (IntPtr)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Same request as VAGetAdjustInfo with component code 0, but the reply is read into
        /// ADJUSTINFOALL_VIDEO, whose marshaled size sets the output byte count.
        /// </summary>
        internal override int VAGetVideoAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll)
        {
            // Starts at -1 rather than 0; if the call leaves the status unchanged, -1 is what
            // GetVACallResult receives and what the caller gets back, unless it equals the
            // command-failed status.
            int returnValueVA = -1;
            int inputSize = 0;
            int outputDataSize = 0;
            Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

            InitMMACEGetInfo(ref inputCommand, 0, 0, ref inputSize);
            outputDataSize = Marshal.SizeOf(adjustInfoAll);

            adjustInfoAll = (Gdi32APIVA.ADJUSTINFOALL_VIDEO)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO,
                                                                                    inputSize, outputDataSize, inputCommand, adjustInfoAll, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Mirrors VASetAdjustData for the video input set: component code 0, with item size taken
        /// from AdjustInput1 of ADJUSTINPUTALL_VIDEO.
        /// </summary>
        internal override int VASetVideoAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL_VIDEO adjustDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int returnValueVA = -1;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            InitMMACESetInfo(ref tempInputCommand, 0, Marshal.SizeOf(adjustDataInputAll.AdjustInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            inputCommand.DataInput = adjustDataInputAll;

            IntPtr output = new IntPtr();
            output = (IntPtr)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Queries deinterlacing through the same CWDDE_GET_MMACE_INFO escape as the adjustment
        /// gets; only component code 2 and the DEINTINFOALL output type differ.
        /// </summary>
        internal override int VAGetDeIntlacingInfo(int adapterIndex, string displayName, ref Gdi32APIVA.DEINTINFOALL deIntInfoAll)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            int outputSize = 0;
            Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

            InitMMACEGetInfo(ref inputCommand, 2, 0, ref inputSize);
            outputSize = Marshal.SizeOf(deIntInfoAll);
            // The returned object is cast back to DEINTINFOALL and replaces deIntInfoAll.
            deIntInfoAll = (Gdi32APIVA.DEINTINFOALL)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO,
                                                                                    inputSize, outputSize, inputCommand, deIntInfoAll, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Sets deinterlacing with component code 2, sizing each of the noOfItems items by
        /// DeIntInput1.
        /// </summary>
        internal override int VASetDeIntLacingData(int adapterIndex, string displayName, Gdi32APIVA.DEINTINPUTALL deIntDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            InitMMACESetInfo(ref tempInputCommand, 2, Marshal.SizeOf(deIntDataInputAll.DeIntInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            inputCommand.DataInput = deIntDataInputAll;

            IntPtr output = new IntPtr();
            output = (IntPtr)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Sends a single video control block with component code 7 and an item count fixed at 1,
        /// so inputSize is the two header sizes plus the size of videoData.
        /// </summary>
        internal override int VASetVideoData(int adapterIndex, string displayName, Gdi32APIVA.VIDEO_CONTROL_DATA videoData)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            // letApplicationDecide is passed as false, which the set helper turns into an enable
            // flag of true.
            InitMMACESetInfo(ref tempInputCommand, 7, Marshal.SizeOf(videoData), 1, false, 0, ref inputSize);
            
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            inputCommand.DataInput = videoData;
            
            IntPtr output = new IntPtr();
            output = (IntPtr)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// Unlike the MMACE calls, this sends only the bare CWDDECMD header, carrying its own size
        /// and the CWDDE_GET_VIDEO_CAPABILITIES escape code, with no component block.
        /// </summary>
        internal override int VAGetVideoCapability(int adapterIndex, string displayName, ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            int outputDataSize = 0;
            Gdi32APIVA.CWDDECMD inputCommand = new Gdi32APIVA.CWDDECMD();

            // ulSize equals the header size here because no block is appended, and the same value
            // becomes the input byte count; ulIndex is not set in this method.
            inputCommand.ulSize = (uint)Marshal.SizeOf(inputCommand);
            inputCommand.ulEscape32 = (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_VIDEO_CAPABILITIES;
            inputSize = (int)inputCommand.ulSize;
            outputDataSize = Marshal.SizeOf(videoCapsData);

            // The reply is cast back to VIDEOCAPSDATA and replaces videoCapsData.
            videoCapsData = (Gdi32APIVA.VIDEOCAPSDATA)EscapeCall.DoOneDriverCallVA(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_VIDEO_CAPABILITIES,
                                                                                    inputSize, outputDataSize, inputCommand, videoCapsData, ref returnValueVA);
            return GetVACallResult(returnValueVA);
        }
        #endregion



        /// <summary>
        /// BDF form of the video adjustment get: same component code 0, sizes and starting status
        /// of -1, with BDF and useBDF appended to a DoOneDriverCall.
        /// </summary>
        internal override int VAGetVideoAdjustInfo(int adapterIndex, string displayName, 
            ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll, BDFDataStruct BDF, bool useBDF)
        {
            int returnValueVA = -1;
            int inputSize = 0;
            int outputDataSize = 0;
            Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

            InitMMACEGetInfo(ref inputCommand, 0, 0, ref inputSize);
            outputDataSize = Marshal.SizeOf(adjustInfoAll);

            adjustInfoAll = (Gdi32APIVA.ADJUSTINFOALL_VIDEO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO,
                                                                                    inputSize, outputDataSize, inputCommand, adjustInfoAll, ref returnValueVA,
                                                                                    BDF, useBDF);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// BDF form of VASetVideoAdjustData; the command is built identically and only the call
        /// path changes.
        /// </summary>
        internal override int VASetVideoAdjustData(int adapterIndex, string displayName,
            Gdi32APIVA.ADJUSTINPUTALL_VIDEO adjustDataInputAll, int noOfItems, bool letApplicationDecide,
            BDFDataStruct BDF, bool useBDF)
        {
            int returnValueVA = -1;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            InitMMACESetInfo(ref tempInputCommand, 0, Marshal.SizeOf(adjustDataInputAll.AdjustInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            inputCommand.DataInput = adjustDataInputAll;

            IntPtr output = new IntPtr();
            output = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA, 
                                                            BDF, useBDF);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// BDF form of the deinterlacing get, still using component code 2 and the DEINTINFOALL
        /// output size.
        /// </summary>
        internal override int VAGetDeIntlacingInfo(int adapterIndex, string displayName,
            ref Gdi32APIVA.DEINTINFOALL deIntInfoAll, BDFDataStruct BDF, bool useBDF)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            int outputSize = 0;
            Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

            InitMMACEGetInfo(ref inputCommand, 2, 0, ref inputSize);
            outputSize = Marshal.SizeOf(deIntInfoAll);
            deIntInfoAll = (Gdi32APIVA.DEINTINFOALL)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO,
                                                                                    inputSize, outputSize, inputCommand, deIntInfoAll, ref returnValueVA,
                                                                                    BDF, useBDF);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// BDF form of the deinterlacing set, with component code 2 and item size taken from
        /// DeIntInput1.
        /// </summary>
        internal override int VASetDeIntLacingData(int adapterIndex, string displayName, 
            Gdi32APIVA.DEINTINPUTALL deIntDataInputAll, int noOfItems, bool letApplicationDecide,
            BDFDataStruct BDF, bool useBDF)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL();

            Gdi32APIVA.CWDDECMD_SETMMACEDATA tempInputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
            InitMMACESetInfo(ref tempInputCommand, 2, Marshal.SizeOf(deIntDataInputAll.DeIntInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
            inputCommand.cmd = tempInputCommand.cmd;
            inputCommand.VASetCommand = tempInputCommand.VASetCommand;
            inputCommand.DataInput = deIntDataInputAll;

            IntPtr output = new IntPtr();
            output = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA,
                                                            inputSize, 0, inputCommand, output, ref returnValueVA, BDF, useBDF);
            return GetVACallResult(returnValueVA);
        }

        /// <summary>
        /// BDF form of the capability query, sending the same bare header as the overload without
        /// BDF.
        /// </summary>
        internal override int VAGetVideoCapability(int adapterIndex, string displayName, 
            ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData, BDFDataStruct BDF, bool useBDF)
        {
            int returnValueVA = 0;
            int inputSize = 0;
            int outputDataSize = 0;
            Gdi32APIVA.CWDDECMD inputCommand = new Gdi32APIVA.CWDDECMD();

            inputCommand.ulSize = (uint)Marshal.SizeOf(inputCommand);
            inputCommand.ulEscape32 = (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_VIDEO_CAPABILITIES;
            inputSize = (int)inputCommand.ulSize;
            outputDataSize = Marshal.SizeOf(videoCapsData);

            videoCapsData = (Gdi32APIVA.VIDEOCAPSDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_VIDEO_CAPABILITIES,
                                                                                    inputSize, outputDataSize, inputCommand, videoCapsData, ref returnValueVA, 
                                                                                    BDF, useBDF);
            return GetVACallResult(returnValueVA);
        }

        #region Utility functions
        /// <summary>
        /// Replaces the header and GETMMACEINFO block with new instances, so values already in
        /// inputCommand are discarded. The escape code and index go into the header and the
        /// component code into the block. The header's ulSize is then set to the combined size of
        /// both parts.
        /// </summary>
        private void InitMMACEGetInfo(ref Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand,
                                      int vAGetCommandNumber, int index, ref int inputSize)
        {
            inputCommand.cmd = new Gdi32APIVA.CWDDECMD();
            inputCommand.VAGetCommand = new Gdi32APIVA.GETMMACEINFO();
            InitcmdStruct(ref inputCommand.cmd, (uint)Gdi32APIVA.EscapeConstants.CWDDE_GET_MMACE_INFO, index);
            InitEscapeVAGetCommandStruct(ref inputCommand.VAGetCommand, (uint)vAGetCommandNumber);
            // With a 16-byte header and a 32-byte block, ulSize and inputSize both become 48.
            inputCommand.cmd.ulSize = (uint)(Marshal.SizeOf(inputCommand.cmd) + Marshal.SizeOf(inputCommand.VAGetCommand));
            inputSize = (int)inputCommand.cmd.ulSize;
        }

        /// <summary>
        /// Builds the set command like the get helper, but the size also counts the item data. The
        /// payload itself is not placed here: callers copy cmd and VASetCommand into their typed
        /// command and attach DataInput.
        /// </summary>
        private void InitMMACESetInfo(ref Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand,
                                      int vASetCommandNumber, int oneItemDataSize, int noOfItems, bool letApplicationDecide, int index, ref int inputSize)
        {
            inputCommand.cmd = new Gdi32APIVA.CWDDECMD();
            inputCommand.VASetCommand = new Gdi32APIVA.SETMMACEDATA();
            InitcmdStruct(ref inputCommand.cmd, (uint)Gdi32APIVA.EscapeConstants.CWDDE_SET_MMACE_DATA, index);
            InitEscapeVASetCommandStruct(ref inputCommand.VASetCommand, (uint)vASetCommandNumber, noOfItems, letApplicationDecide);
            // With noOfItems of 0, only the two header sizes remain; otherwise oneItemDataSize
            // times noOfItems is added.
            inputCommand.cmd.ulSize = (uint)(Marshal.SizeOf(inputCommand.cmd) + Marshal.SizeOf(inputCommand.VASetCommand) + (uint)oneItemDataSize * noOfItems);//out buffer is not there in case of setdata
            inputSize = (int)inputCommand.cmd.ulSize;
        }

        /// <summary>
        /// Fills only the escape code and index; the size is written by the callers once the full
        /// command is known.
        /// </summary>
        private void InitcmdStruct(ref Gdi32APIVA.CWDDECMD cmd, uint escapeCode, int index)
        {
            cmd.ulEscape32 = escapeCode;
            cmd.ulIndex = (uint)index;
        }

        /// <summary>
        /// A get block asks for no items: ulCount is 0, and ulPadding gets a five-element array.
        /// </summary>
        private void InitEscapeVAGetCommandStruct(ref Gdi32APIVA.GETMMACEINFO vAGetCommand, uint mMACECode)
        {
            vAGetCommand.ulSize = (uint)(Marshal.SizeOf(vAGetCommand));
            vAGetCommand.ulCount = 0;
            vAGetCommand.mmaceFlag = (Gdi32APIVA.MMACECOMPONENT)mMACECode;
            vAGetCommand.ulPadding = new uint[5];
        }

        /// <summary>
        /// ulCount carries noOfItems, and boEnable is the inverse of letApplicationDecide, so
        /// passing true sends false; the padding array here has four elements.
        /// </summary>
        private void InitEscapeVASetCommandStruct(ref Gdi32APIVA.SETMMACEDATA vASetCommand, uint mMACECode, int noOfItems, bool letApplicationDecide)
        {
            vASetCommand.ulSize = (uint)(Marshal.SizeOf(vASetCommand));
            vASetCommand.ulCount = (uint)noOfItems;
            vASetCommand.mmaceFlag = (Gdi32APIVA.MMACECOMPONENT)mMACECode;
            vASetCommand.boEnable = !letApplicationDecide;
            vASetCommand.ulPadding = new uint[4];
        }

        /// <summary>
        /// Only STATUS_COMMAND_FAILED is translated, to DEMStatus.Failed; every other driver status
        /// is returned unchanged as an int.
        /// </summary>
        private int GetVACallResult(int returnValue)
        {
            return (returnValue == (int)Gdi32APIVA.GraphicsStatusVA.STATUS_COMMAND_FAILED) ? (int)DEMStatus.Failed : (int)returnValue;
        }
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;

using PRIRETIA.ACE.ADL;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Dem Driver interface implementation for Win Xp
    /// </summary>
    public sealed class DemDriverXPVA : DemDriverVA
    {
        /// <summary>
        /// Instantiates a new instance of the DemDriverXPVA class.
        /// </summary>
        internal DemDriverXPVA()
        {
        }

        /// <summary>
        /// Get VA Get MMACE information
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="adjustInfoAll">MMACE ADJUSTINFO structure</param>
        /// <returns>Api return value</returns>
        internal override int VAGetAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL adjustInfoAll)
        {
            // bandWidth holds the raw ExtEscapeX result. It stays -1 when no device context could
            // be made, and GetVACallResult passes -1 through unchanged.
            int bandWidth = -1;
            int inputSize = 0;
            int outputSize = 0;

            // A device context is created for each call and deleted after it. The escape is only
            // sent when creation succeeded.
            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

                // InitMMACEGetInfo fills the header and the get-command, and sets inputSize to the
                // sum of their marshalled sizes. Index 0 is written into the header's ulIndex.
                this.InitMMACEGetInfo(ref inputCommand, (int)Gdi32APIVA.VAGETCOMMAND.MMACE_SCALER_GET_ADJUSTINFO, 0, ref inputSize);

                // The output size is the marshalled size of the caller's structure, so the driver
                // is told it may write at most that many bytes into it.
                outputSize = Marshal.SizeOf(adjustInfoAll);
                // Every call in this class sends the same escape number. The command code carried
                // inside the packet selects the operation.
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref adjustInfoAll);

                // The device context is deleted before the result is mapped, so it is released
                // whether the driver succeeded or failed.
                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            // Success collapses to 0. Any other value, including -1, is returned unchanged.
            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// VA Set the Scaler parameter values
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="adjustDataInputAll">Scaler parameter values</param>
        /// <param name="noOfItems">number Of Items</param>
        /// <param name="letApplicationDecide">adjust type</param>
        /// <returns>return value</returns>
        internal override int VASetAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL adjustDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int bandWidth = -1;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                // This packet is laid out as header, then set-command, then the data block.
                Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL();

                // This helper struct exists only because InitMMACESetInfo fills a plain
                // CWDDECMD_SETMMACEDATA. Only its two parts are copied into the real packet below.
                Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand_cmd_vaset = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
                // inputSize = header + set-command + size of AdjustInput1 * noOfItems. For
                // example, with a 16-byte header, a 32-byte set-command, 8-byte items and 3 items,
                // that gives 72. Only that many bytes are sent, so items past noOfItems in the
                // data block never reach the driver.
                this.InitMMACESetInfo(ref inputCommand_cmd_vaset, (int)Gdi32APIVA.VASETCOMMAND.MMACE_SCALER_SET_ADJUSTINPUT, Marshal.SizeOf(adjustDataInputAll.AdjustInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
                inputCommand.cmd = inputCommand_cmd_vaset.cmd;
                inputCommand.VASetCommand = inputCommand_cmd_vaset.VASetCommand;

                inputCommand.DataInput = adjustDataInputAll;                

                // Set calls expect no result data. outputSize stays 0 and this dummy pointer is
                // only a placeholder argument.
                IntPtr OuputCommand = new IntPtr();
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref OuputCommand);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// VA Get MMACE information Video
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="adjustInfoAll">MMACE ADJUSTINFO structure</param>
        /// <returns>Api return value</returns>
        internal override int VAGetVideoAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll)
        {
            int bandWidth = -1;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

                // This sends the same scaler get code as VAGetAdjustInfo. Only the output
                // structure, and so outputSize, differs.
                this.InitMMACEGetInfo(ref inputCommand, (int)Gdi32APIVA.VAGETCOMMAND.MMACE_SCALER_GET_ADJUSTINFO, 0, ref inputSize);

                outputSize = Marshal.SizeOf(adjustInfoAll);
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref adjustInfoAll);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// VA Set the Scaler parameter values
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="adjustDataInputAll">Scaler parameter values</param>
        /// <param name="noOfItems">number Of Items</param>
        /// <param name="letApplicationDecide">adjust type</param>
        /// <returns>return value</returns>
        internal override int VASetVideoAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL_VIDEO adjustDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int bandWidth = -1;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_ADJUSTINPUTALL_VIDEO();

                Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand_cmd_vaset = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
                // The per-item size comes from AdjustInput1 of the video input type, so inputSize
                // follows that struct's layout.
                this.InitMMACESetInfo(ref inputCommand_cmd_vaset, (int)Gdi32APIVA.VASETCOMMAND.MMACE_SCALER_SET_ADJUSTINPUT, Marshal.SizeOf(adjustDataInputAll.AdjustInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
                inputCommand.cmd = inputCommand_cmd_vaset.cmd;
                inputCommand.VASetCommand = inputCommand_cmd_vaset.VASetCommand;

                inputCommand.DataInput = adjustDataInputAll;

                IntPtr OuputCommand = new IntPtr();
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref OuputCommand);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// VA Get MMACE information
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="deIntInfoAll">MMACE ADJUSTINFO structure</param>
        /// <returns>Api return value</returns>
        internal override int VAGetDeIntlacingInfo(int adapterIndex, string displayName, ref Gdi32APIVA.DEINTINFOALL deIntInfoAll)
        {
            int bandWidth;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand = new Gdi32APIVA.CWDDECMD_GETMMACEINFO();

                // The deinterlacing get uses its own command code but the same header and escape
                // number as the scaler get.
                this.InitMMACEGetInfo(ref inputCommand, (int)Gdi32APIVA.VAGETCOMMAND.MMACE_DEINT_GETINFO, 0, ref inputSize);

                outputSize = Marshal.SizeOf(deIntInfoAll);
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref deIntInfoAll);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// VA Set the DeIntlacing parameter values
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="deIntDataInputAll">Scaler parameter values</param>
        /// <param name="noOfItems">number Of Items</param>
        /// <param name="letApplicationDecide">adjust type</param>
        /// <returns>return value</returns>
        internal override int VASetDeIntLacingData(int adapterIndex, string displayName, Gdi32APIVA.DEINTINPUTALL deIntDataInputAll, int noOfItems, bool letApplicationDecide)
        {
            int bandWidth;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_DEINTINPUTALL();

                Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand_cmd_vaset = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
                // The item size is taken from DeIntInput1. noOfItems times that size is added to
                // the header sizes to form inputSize.
                this.InitMMACESetInfo(ref inputCommand_cmd_vaset, (int)Gdi32APIVA.VASETCOMMAND.MMACE_DEINT_SET_DEINTINPUT, Marshal.SizeOf(deIntDataInputAll.DeIntInput1), noOfItems, letApplicationDecide, 0, ref inputSize);
                inputCommand.cmd = inputCommand_cmd_vaset.cmd;
                inputCommand.VASetCommand = inputCommand_cmd_vaset.VASetCommand;

                inputCommand.DataInput = deIntDataInputAll;

                IntPtr OuputCommand = new IntPtr();
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref OuputCommand);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// Sets Video CONTROL DATA ( Video Adjust properties )
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="videoData">Video Control Data</param>
        /// <returns>Api return value</returns>
        internal override int VASetVideoData(int adapterIndex, string displayName, Gdi32APIVA.VIDEO_CONTROL_DATA videoData)
        {
            int bandWidth;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                Gdi32APIVA.CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA inputCommand = new Gdi32APIVA.CWDDECMD_SETMMACEDATA_VIDEO_CONTROL_DATA();

                Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand_cmd_vaset = new Gdi32APIVA.CWDDECMD_SETMMACEDATA();
                // Video control data is always sent as exactly one item. letApplicationDecide is
                // false, so boEnable is set to true.
                this.InitMMACESetInfo(ref inputCommand_cmd_vaset, (int)Gdi32APIVA.VASETCOMMAND.MMACE_VIDEO_SET_CONTROL, Marshal.SizeOf(videoData), 1, false, 0, ref inputSize);
                inputCommand.cmd = inputCommand_cmd_vaset.cmd;
                inputCommand.VASetCommand = inputCommand_cmd_vaset.VASetCommand;

                inputCommand.DataInput = videoData;

                IntPtr OuputCommand = new IntPtr();
                bandWidth = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref OuputCommand);

                this.DeleteHDC(dc);
            }
            else
            {
                bandWidth = -1;
            }

            return this.GetVACallResult(bandWidth);
        }

        /// <summary>
        /// Gets VIDEO CAPABILITY
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="videoCapsData">Video caps data</param>
        /// <returns>Api return value</returns>
        internal override int VAGetVideoCapability(int adapterIndex, string displayName, ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData)
        {
            int returnValue = 0;
            int inputSize = 0;
            int outputSize = 0;

            IntPtr dc = this.CreateHDC(displayName);
            if (IntPtr.Zero != dc)
            {
                // The capability query sends a bare header with no get-command after it, so ulSize
                // and inputSize cover only the header.
                Gdi32APIVA.CWDDECMD inputCommand = new Gdi32APIVA.CWDDECMD();
                inputCommand.ulSize = (uint)Marshal.SizeOf(inputCommand);
                inputCommand.ulEscape32 = 10485770u;
                inputSize = (int)inputCommand.ulSize;

                // VIDEOCAPSDATA gets no ulSize written here. The driver gets its size only through
                // outputSize.
                outputSize = Marshal.SizeOf(videoCapsData);
                returnValue = Gdi32APIVA.ExtEscapeX(dc, 29446, inputSize, ref inputCommand, outputSize, ref videoCapsData);

                this.DeleteHDC(dc);
            }
            else
            {
                returnValue = -1;
            }

            return this.GetVACallResult(returnValue);
        }

        /// <summary>
        /// Get VA Get MMACE information Video
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="adjustInfoAll">MMACE ADJUSTINFO structure</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>Api return value</returns>
        internal override int VAGetVideoAdjustInfo(int adapterIndex, string displayName, ref Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInfoAll, PRIRETIA.ACE.DEM.Graphics.BDFDataStruct BDF, bool useBDF)
        {
            // BDF and useBDF are not used on this path. The display is reached through its name
            // alone.
            return this.VAGetVideoAdjustInfo(adapterIndex, displayName, ref adjustInfoAll);
        }

        /// <summary>
        /// VA Set the Scaler parameter values
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="AdjustDataInputAll">Scaler parameter values</param>
        /// <param name="noOfItems">number Of Items</param>
        /// <param name="letApplicationDecide">adjust type</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>return value</returns>
        internal override int VASetVideoAdjustData(int adapterIndex, string displayName, Gdi32APIVA.ADJUSTINPUTALL_VIDEO AdjustDataInputAll, int noOfItems, bool letApplicationDecide, PRIRETIA.ACE.DEM.Graphics.BDFDataStruct BDF, bool useBDF)
        {
            // BDF and useBDF are ignored here. The call is the same as the overload without them.
            return this.VASetVideoAdjustData(adapterIndex, displayName, AdjustDataInputAll, noOfItems, letApplicationDecide);
        }

        /// <summary>
        /// VA Get MMACE information
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="deIntInfoAll">MMACE ADJUSTINFO structure</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>Api return value</returns>
        internal override int VAGetDeIntlacingInfo(int adapterIndex, string displayName, ref Gdi32APIVA.DEINTINFOALL deIntInfoAll, PRIRETIA.ACE.DEM.Graphics.BDFDataStruct BDF, bool useBDF)
        {
            return this.VAGetDeIntlacingInfo(adapterIndex, displayName, ref deIntInfoAll);
        }

        /// <summary>
        /// VA Set the DeIntlacing parameter values
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="DeIntDataInputAll">Scaler parameter values</param>
        /// <param name="noOfItems">number Of Items</param>
        /// <param name="letApplicationDecide">adjust type</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>return value</returns>
        internal override int VASetDeIntLacingData(int adapterIndex, string displayName, Gdi32APIVA.DEINTINPUTALL DeIntDataInputAll, int noOfItems, bool letApplicationDecide, PRIRETIA.ACE.DEM.Graphics.BDFDataStruct BDF, bool useBDF)
        {
            return this.VASetDeIntLacingData(adapterIndex, displayName, DeIntDataInputAll, noOfItems, letApplicationDecide);
        }

        /// <summary>
        /// Gets VIDEO CAPABILITY
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="displayName">PrimaryController</param>
        /// <param name="videoCapsData">Video caps data</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>Api return value</returns>
        internal override int VAGetVideoCapability(int adapterIndex, string displayName, ref Gdi32APIVA.VIDEOCAPSDATA videoCapsData, PRIRETIA.ACE.DEM.Graphics.BDFDataStruct BDF, bool useBDF)
        {
            return this.VAGetVideoCapability(adapterIndex, displayName, ref videoCapsData);
        }

        /// <summary>
        /// Init_s the MMACE get information.
        /// </summary>
        /// <param name="inputCommand">The input command.</param>
        /// <param name="vAGetCommandNumber">The v a get command number.</param>
        /// <param name="index">The index.</param>
        /// <param name="inputSize">Size of the input.</param>
        private void InitMMACEGetInfo(ref Gdi32APIVA.CWDDECMD_GETMMACEINFO inputCommand, int vAGetCommandNumber, int index, ref int inputSize)
        {
            inputCommand.cmd = new Gdi32APIVA.CWDDECMD();
            inputCommand.VAGetCommand = new Gdi32APIVA.GETMMACEINFO();

            this.InitcmdStruct(ref inputCommand.cmd, 10485764u, index);
            this.InitEscapeVAGetCommandStruct(ref inputCommand.VAGetCommand, (uint)vAGetCommandNumber);
            // ulSize counts the header plus the get-command. The output buffer is not included.
            inputCommand.cmd.ulSize = (uint)(Marshal.SizeOf(inputCommand.cmd) + Marshal.SizeOf(inputCommand.VAGetCommand));
            inputSize = (int)inputCommand.cmd.ulSize;
        }

        /// <summary>
        /// Init_s the MMACE set information.
        /// </summary>
        /// <param name="inputCommand">The input command.</param>
        /// <param name="vASetCommandNumber">The v a set command number.</param>
        /// <param name="oneItemDataSize">Size of the one item data.</param>
        /// <param name="noOfItems">The no of items.</param>
        /// <param name="letApplicationDecide">if set to <c>true</c> [let application decide].</param>
        /// <param name="index">The index.</param>
        /// <param name="inputSize">Size of the input.</param>
        private void InitMMACESetInfo(ref Gdi32APIVA.CWDDECMD_SETMMACEDATA inputCommand, int vASetCommandNumber, int oneItemDataSize, int noOfItems, bool letApplicationDecide, int index, ref int inputSize)
        {
            inputCommand.cmd = new Gdi32APIVA.CWDDECMD();
            inputCommand.VASetCommand = new Gdi32APIVA.SETMMACEDATA();

            this.InitcmdStruct(ref inputCommand.cmd, 10485765u, index);
            this.InitEscapeVASetCommandStruct(ref inputCommand.VASetCommand, (uint)vASetCommandNumber, noOfItems, letApplicationDecide);
            // ulSize must include the whole data block, or the driver would read fewer items than
            // ulCount announces. For example, with 3 items of 8 bytes, 24 bytes are added to the
            // two header sizes.
            inputCommand.cmd.ulSize = (uint)((Marshal.SizeOf(inputCommand.cmd) + Marshal.SizeOf(inputCommand.VASetCommand)) + (oneItemDataSize * noOfItems));
            inputSize = (int)inputCommand.cmd.ulSize;
        }

        /// <summary>
        /// Init_s the CMD struct.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        /// <param name="escapeCode">The escape code.</param>
        /// <param name="index">The index.</param>
        private void InitcmdStruct(ref Gdi32APIVA.CWDDECMD cmd, uint escapeCode, int index)
        {
            cmd.ulEscape32 = escapeCode;
            cmd.ulIndex = (uint)index;
        }

        /// <summary>
        /// Init_s the escape vas get command struct.
        /// </summary>
        /// <param name="vAGetCommand">The vas get command.</param>
        /// <param name="mMACECode">The mmace code.</param>
        private void InitEscapeVAGetCommandStruct(ref Gdi32APIVA.GETMMACEINFO vAGetCommand, uint mMACECode)
        {
            // Get commands always carry ulCount 0. Their ulSize is the get-command's own size,
            // separate from the outer header's total.
            vAGetCommand.ulSize = (uint)Marshal.SizeOf(vAGetCommand);
            vAGetCommand.ulCount = 0;
            vAGetCommand.mmaceFlag = (Gdi32APIVA.MMACECOMPONENT)mMACECode;
            // A fresh array of five zeros is assigned, so the padding sent to the driver is always
            // zero.
            vAGetCommand.ulPadding = new uint[5];
        }

        /// <summary>
        /// Init_s the escape vas set command struct.
        /// </summary>
        /// <param name="vASetCommand">The vas set command.</param>
        /// <param name="mMACECode">The mmace code.</param>
        /// <param name="noOfItems">The no of items.</param>
        /// <param name="letApplicationDecide">if set to <c>true</c> [let application decide].</param>
        private void InitEscapeVASetCommandStruct(ref Gdi32APIVA.SETMMACEDATA vASetCommand, uint mMACECode, int noOfItems, bool letApplicationDecide)
        {
            vASetCommand.ulSize = (uint)Marshal.SizeOf(vASetCommand);
            vASetCommand.ulCount = (uint)noOfItems;
            vASetCommand.mmaceFlag = (Gdi32APIVA.MMACECOMPONENT)mMACECode;
            // boEnable is the inverse of letApplicationDecide. Passing true sends boEnable false.
            vASetCommand.boEnable = (!letApplicationDecide);
            // The set-command's padding holds four zeros, one fewer than the get-command's five.
            vASetCommand.ulPadding = new uint[4];
        }

        /// <summary>
        /// Gets the VA call result.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        /// <returns>Api return value</returns>
        private int GetVACallResult(int returnValue)
        {
            // Only the exact success value maps to 0. The caller sees every other driver code as
            // it came back.
            if (returnValue != (int)Gdi32APIVA.RETURNVALUE.VA_Api_Success)
            {
                return returnValue;
            }

            return 0;
        }
    }
}

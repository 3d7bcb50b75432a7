/*
 * Reads, changes and probes the UMA frame-buffer size selection through the driver's
 * user-selections calls on DemCI, each aimed at the device name looked up from the adapter index.
 * The get and probe methods both query with the selection id set to valid. The set method sends
 * back an index and a count, with the id flagged as both valid and user-defined. The driver's
 * status code is passed through unchanged, with 0 meaning success, and any exception is rethrown
 * as a plain Exception that keeps only its message.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is UMA Frame Buffer Settings Class. It implements <see cref="IDEMUMAFrameBufferSettings_0601"/>.
    /// </summary>
    public class UMAFrameBufferSettings_0601 : DemBase, IDEMUMAFrameBufferSettings_0601
    {
        private const int SYS_INFO_MAX_SIZE = 32;
        public UMAFrameBufferSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            :base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// The returned list always has SYS_INFO_MAX_SIZE (32) slots, and only the first
        /// numberOfSelections are filled. A count above 32 throws and is rethrown as a plain
        /// Exception.
        /// </summary>
        public int GetUMAFrameBufferInfo(int demAdapterIndex, ref int currentSelectionIndex, ref int numberOfSelections, out int[] UMASelectionlist)
        {
            int retCode = 0;
            // The array is created before the driver call. On a nonzero return the caller gets 32
            // zeros, and currentSelectionIndex and numberOfSelections keep the values they came in
            // with.
            UMASelectionlist = new int[SYS_INFO_MAX_SIZE];

            try
            {

                Gdi32APICI.CIUSERSELECTIONS userSelections = new Gdi32APICI.CIUSERSELECTIONS();
                userSelections.ulSize = (uint)Marshal.SizeOf(userSelections);
                // The query asks for the valid UMA controller selection, the same id that
                // IsUMAFrameBufferSupport uses.
                userSelections.ulSelectionId = (uint)CI_UMACONTROLLER.CI_UMACONTROLLER_VALID;
                retCode = DemCI.CIGetUserSelections(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), ref userSelections);
 
                if (retCode == 0)
                {
                    currentSelectionIndex = (int)userSelections.ulSelectionIndex;
                    numberOfSelections = (int)userSelections.ulNumberOfSelections;

                    // Slots from numberOfSelections onward stay 0. For example, a count of 3 fills
                    // indices 0 to 2, and a count of 0 leaves the whole list zeroed.
                    for (int i = 0; i < numberOfSelections; i++)
                    {
                        UMASelectionlist[i] = (int)userSelections.ulSelections[i];
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return retCode;
        }

        /// <summary>
        /// Only the chosen index and the count are set. The struct's selection values are left at
        /// their defaults from new, and the driver's code is returned as is.
        /// </summary>
        public int SetUMAFrameBufferInfo(int demAdapterIndex, int selectionIndex, int numberOfSelections)
        {
            int retCode = 0;
            try
            {
                Gdi32APICI.CIUSERSELECTIONS setUserSelections = new Gdi32APICI.CIUSERSELECTIONS();
                setUserSelections.ulSize = (uint)Marshal.SizeOf(setUserSelections);
                setUserSelections.ulSelectionIndex = (uint)selectionIndex;
                setUserSelections.ulNumberOfSelections = (uint)numberOfSelections;
                // The selection is marked both valid and user-defined so the driver applies it as
                // a user choice.
                setUserSelections.ulSelectionId = (uint)(CI_UMACONTROLLER.CI_UMACONTROLLER_VALID |CI_UMACONTROLLER.CI_UMACONTROLLER_USERDEFINED);
                retCode = DemCI.CISetUserSelections(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), setUserSelections);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return retCode;
        }
        /// <summary>
        /// Support means only that the user-selections query returns 0. The selections it returns
        /// are ignored.
        /// </summary>
        public bool IsUMAFrameBufferSupport(int demAdapterIndex)
        {
            bool supported = false;
            try
            {
                Gdi32APICI.CIUSERSELECTIONS userSelections = new Gdi32APICI.CIUSERSELECTIONS();
                userSelections.ulSize = (uint)Marshal.SizeOf(userSelections);
                userSelections.ulSelectionId = (uint)CI_UMACONTROLLER.CI_UMACONTROLLER_VALID;

                // Any nonzero driver code, negative ones included, counts as not supported. An
                // exception from the call is rethrown, not reported as false.
                if (0L != DemCI.CIGetUserSelections(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref userSelections))
                {
                    supported = false;
                }
                else
                {
                    supported = true;
                }


            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return supported;
        }
    }
}

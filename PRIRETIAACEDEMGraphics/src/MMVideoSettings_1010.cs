/*
 * Offers the same get and set video adjustment operations as the 0804 variant, with an extra
 * BDFDataStruct argument, by forwarding each call to an MMVideoSettingsHelpFunctions instance
 * built in the constructor from the same driver interfaces. Each method returns NullPointerStatus
 * instead of forwarding when that helper is null.
 */
using Microsoft.Win32;


using DEM.Logger;

using PRIRETIA.ACE.DEM.Foundation;
using MiscStruct = PRIRETIA.ACE.DEM.Foundation.Misc;

using PRIRETIA.ACE.Common;
using CcAPIStruct = PRIRETIA.ACE.CcAPIStru.CcAPIStruct;

using CUSTOMEAPIVA = PRIRETIA.ACE.Gdi32APIStruVA;

using DEM.LogicalAdapter;

using ACE.Graphics.ADLApplication;

namespace PRIRETIA.ACE.DEM.Graphics
{
	/// <summary>
	/// Summary description for MMVideoSettings_1010.
	/// </summary>
	public class MMVideoSettings_1010 : DemBase, IDEMMMVideoSettings_1010
	{
        private const int MaxVideoAdjustItems = 64;
        /// <summary>
        /// Status returned by every member when helpFunc is null.
        /// </summary>
        private const int NullPointerStatus = -16;

        /// <summary>
        /// Assigned once in the constructor; every interface member delegates through it.
        /// </summary>
        MMVideoSettingsHelpFunctions helpFunc = null;

		public MMVideoSettings_1010(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
			: 
            base(demDITemp, demCITemp, demVATemp, adapterInformation)
		{
            helpFunc = new MMVideoSettingsHelpFunctions(demDITemp, demCITemp, demVATemp, adapterInformation);
		}

        #region IDEMMMVideoSettings_1010 Members

        public int GetMMVideoAdjustInfo(int demAdapterIndex, BDFDataStruct BDF, out MMVideoDataStruct[] mMVideoData, ref bool letApplicationDecide)
        {
            if (helpFunc == null)
            {
                // Even on this failure path the caller gets 64 default entries rather than an
                // empty array, and letApplicationDecide is left unchanged.
                mMVideoData = new MMVideoDataStruct[MaxVideoAdjustItems];                
                return NullPointerStatus;
            }

            return helpFunc.GetMMVideoAdjustInfo(demAdapterIndex, BDF, out mMVideoData, ref letApplicationDecide);
        }

        public int EnableLetApplicationDecideForVideoAdjust(int demAdapterIndex, BDFDataStruct BDF)
        {
            if (helpFunc == null)
            {
                return NullPointerStatus;
            }

            MMVideoSetDataStruct[] mMVideoSetData = new MMVideoSetDataStruct[1];
            // Sends one zero-initialised entry with letApplicationDecide and commit both true.
            return helpFunc.SetMMVideoAdjustDataBase(demAdapterIndex, BDF, mMVideoSetData, true, true);
        }

        public int SetMMVideoAdjustData(int demAdapterIndex, BDFDataStruct BDF, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag)
        {
            if (helpFunc == null)
            {
                return NullPointerStatus;
            }

            return helpFunc.SetMMVideoAdjustDataBase(demAdapterIndex, BDF, mMVideoSetData, false, commitedFlag);
        }

        public int SetMMVideoAdjustData(int demAdapterIndex, BDFDataStruct BDF, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag, bool letApplicationDecide)
        {
            if (helpFunc == null)
            {
                return NullPointerStatus;
            }

            // The public order is commitedFlag then letApplicationDecide, and the helper takes
            // them the other way round.
            return helpFunc.SetMMVideoAdjustDataBase(demAdapterIndex, BDF, mMVideoSetData, letApplicationDecide, commitedFlag);
        }
        #endregion
    }
}

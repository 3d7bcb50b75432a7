/*
 * Reads and writes per-adapter video adjustment settings through the DemVA driver interface,
 * translating between the caller's MMVideoDataStruct/MMVideoSetDataStruct arrays and the
 * Gdi32APIVA adjustment structures. Reads go through VAGetVideoAdjustInfo and convert each of the
 * 64 returned entries. The three public setters all funnel into SetMMVideoAdjustDataBase and
 * differ only in the letApplicationDecide and commit flags they pass. After the driver call, when
 * DemShare.IsLHOS is false, selected items are also stored as strings under UMD\DXVA through
 * DemCI. Every device call looks up the device name from AdapterInformation using the same adapter
 * index, and exceptions are rethrown as a plain Exception carrying only the message.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;


using DEM.Logger;

using PRIRETIA.ACE.DEM.Foundation;
using MiscStruct = PRIRETIA.ACE.DEM.Foundation.Misc;

using PRIRETIA.ACE.Common;
using CcAPIStruct = PRIRETIA.ACE.CcAPIStru.CcAPIStruct;

using CUSTOMEAPIVA = PRIRETIA.ACE.Gdi32APIStruVA;

// DEM
using DEM.LogicalAdapter;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Summary description for MMVideoSettings_0804.
    /// </summary>
    public class MMVideoSettings_0804 : DemBase, IDEMMMVideoSettings_0804
    {
        /// <summary>
        /// Number of adjustment slots in the driver structures; the read loop walks this many
        /// entries and the write structure has this many AdjustInput fields.
        /// </summary>
        private const int MaxVideoAdjustItems = 64;
        /// <summary>
        /// Returned when more than 23 set entries are passed; also the starting value of the
        /// registry helper's result.
        /// </summary>
        private const int ErrorStatus = -1;
        /// <summary>
        /// Passed as the key-root argument of CISetRegistryStringValue for every registry write in
        /// this class.
        /// </summary>
        private const int DriverKeyHklm = 1;
        /// <summary>
        /// The value -1 cast to the property enum, used to mark an AdjustInput slot as carrying no
        /// property.
        /// </summary>
        private const Gdi32APIVA.ADJUSTPROPERTY_VIDEO InvalidAdjustProperty = (Gdi32APIVA.ADJUSTPROPERTY_VIDEO)(-1);

        /// <summary>
        /// Passes the driver interfaces and adapter info straight to DemBase; this class keeps no
        /// state of its own.
        /// </summary>
        public MMVideoSettings_0804(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            :
            base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
        }

        /// <summary>
        /// Returns the raw driver status. letApplicationDecide is ref and is written only on
        /// success, so after a failure the caller's own value is left as it was.
        /// </summary>
        public int GetMMVideoAdjustInfo(int demAdapterIndex, out MMVideoDataStruct[] mMVideoData, ref bool letApplicationDecide)
        {
            int retval = 0;
            // Passed by ref so the driver call fills this struct in place.
            Gdi32APIVA.ADJUSTINFOALL_VIDEO lpadjsStruct = new Gdi32APIVA.ADJUSTINFOALL_VIDEO();

            try
            {
                // The index and the device name looked up from it must describe the same adapter,
                // so both come from demAdapterIndex.
                retval = this.DemVA.VAGetVideoAdjustInfo(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), ref lpadjsStruct);

                // The full set of 64 entries is converted only when the call returns 0. Otherwise
                // the caller gets an empty array and the raw return value.
                if (retval == 0)
                {
                    mMVideoData = new MMVideoDataStruct[MaxVideoAdjustItems];
                    // The driver flag is inverted: boAdjustEnable false yields
                    // letApplicationDecide true, and true yields false.
                    letApplicationDecide = !lpadjsStruct.boAdjustEnable;
                    
                    // Array positions follow the driver's slot order, not property values;
                    // unsupported slots come back with VideoItemIndex -1, so callers must filter
                    // on it.
                    for (int i = 0; i < MaxVideoAdjustItems; i++)
                    {
                        ConvertVAVideoDataToACE(ref mMVideoData[i], lpadjsStruct.Adjustment[i]);
                    }
                }
                else
                {
                    mMVideoData = new MMVideoDataStruct[0];
                }
            }
            catch (Exception ee)
            {
                // Only the message survives, so callers see a plain Exception whatever type was
                // thrown.
                throw new Exception(ee.Message);
            }

            return retval;
        }

        /// <summary>
        /// Sends a single zero-initialised entry with letApplicationDecide and commit both true.
        /// Traced: fieldNumber is 1, slot 0 gets property 0, value 0 and enabled false, and because
        /// item index 0 is at most 5 no registry key is written.
        /// </summary>
        public int EnableLetApplicationDecideForVideoAdjust(int demAdapterIndex)
        {
            MMVideoSetDataStruct[] mMVideoSetData = new MMVideoSetDataStruct[1];

            return SetMMVideoAdjustDataBase(demAdapterIndex, mMVideoSetData, true, true);
        }

        /// <summary>
        /// This overload always sends letApplicationDecide as false.
        /// </summary>
        public int SetMMVideoAdjustData(int demAdapterIndex, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag)
        {
            return SetMMVideoAdjustDataBase(demAdapterIndex, mMVideoSetData, false, commitedFlag);
        }

        /// <summary>
        /// The public order is commitedFlag then letApplicationDecide, while the base method takes
        /// them the other way round, so the two are swapped in the call.
        /// </summary>
        public int SetMMVideoAdjustData(int demAdapterIndex, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag, bool letApplicationDecide)
        {
            return SetMMVideoAdjustDataBase(demAdapterIndex, mMVideoSetData, letApplicationDecide, commitedFlag);
        }

        /// <summary>
        /// Works in four steps: mark all 64 slots unused, copy the caller's entries into the
        /// leading slots, send the whole structure with the entry count, then, on a non-LH system,
        /// mirror some items into the registry. The returned value is the driver status; registry
        /// write results are not checked.
        /// </summary>
        private int SetMMVideoAdjustDataBase(int demAdapterIndex, MMVideoSetDataStruct[] mMVideoSetData, bool letApplicationDecide, bool commitedFlag)
        {
            int retval = 0;

            Gdi32APIVA.ADJUSTINPUTALL_VIDEO lpadjsStruct = new Gdi32APIVA.ADJUSTINPUTALL_VIDEO();
            // For a one-dimensional array this equals Length. A null array throws here, before the
            // try, so that exception reaches the caller unwrapped.
            int fieldNumber = mMVideoSetData.GetLength(0);

            //clear all flag to invalid
            lpadjsStruct.AdjustInput0.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput1.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput2.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput3.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput4.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput5.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput6.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput7.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput8.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput9.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput10.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput11.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput12.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput13.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput14.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput15.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput16.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput17.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput18.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput19.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput20.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput21.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput22.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput23.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput24.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput25.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput26.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput27.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput28.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput29.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput30.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput31.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput32.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput33.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput34.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput35.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput36.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput37.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput38.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput39.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput40.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput41.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput42.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput43.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput44.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput45.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput46.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput47.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput48.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput49.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput50.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput51.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput52.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput53.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput54.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput55.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput56.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput57.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput58.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput59.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput60.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput61.adjustProperty = InvalidAdjustProperty;
            lpadjsStruct.AdjustInput62.adjustProperty = InvalidAdjustProperty;
            // Slots 23 to 63 are never filled below, so they always keep this marker.
            lpadjsStruct.AdjustInput63.adjustProperty = InvalidAdjustProperty;

            try
            {
                #region ConvertACEVideoDataToVA
                // Entries are copied only for arrays of up to 23 items, one per video property. A
                // longer array is refused with ErrorStatus before anything is sent or written to
                // the registry. Entry i always goes to AdjustInput i; for example, 3 entries fill
                // slots 0 to 2.
                if (fieldNumber <= 23)
                {
                    // Each slot is filled independently, so the descending order has no effect on
                    // the result. With fieldNumber 0 nothing is copied and the driver receives
                    // only marked slots and a count of 0.
                    if (fieldNumber > 22)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput22, mMVideoSetData[22], commitedFlag);
                    if (fieldNumber > 21)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput21, mMVideoSetData[21], commitedFlag);
                    if (fieldNumber > 20)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput20, mMVideoSetData[20], commitedFlag);
                    if (fieldNumber > 19)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput19, mMVideoSetData[19], commitedFlag);
                    if (fieldNumber > 18)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput18, mMVideoSetData[18], commitedFlag);
                    if (fieldNumber > 17)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput17, mMVideoSetData[17], commitedFlag);
                    if (fieldNumber > 16)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput16, mMVideoSetData[16], commitedFlag);
                    if (fieldNumber > 15)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput15, mMVideoSetData[15], commitedFlag);
                    if (fieldNumber > 14)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput14, mMVideoSetData[14], commitedFlag);
                    if (fieldNumber > 13)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput13, mMVideoSetData[13], commitedFlag);
                    if (fieldNumber > 12)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput12, mMVideoSetData[12], commitedFlag);
                    if (fieldNumber > 11)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput11, mMVideoSetData[11], commitedFlag);
                    if (fieldNumber > 10)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput10, mMVideoSetData[10], commitedFlag);
                    if (fieldNumber > 9)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput9, mMVideoSetData[9], commitedFlag);
                    if (fieldNumber > 8)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput8, mMVideoSetData[8], commitedFlag);
                    if (fieldNumber > 7)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput7, mMVideoSetData[7], commitedFlag);
                    if (fieldNumber > 6)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput6, mMVideoSetData[6], commitedFlag);
                    if (fieldNumber > 5)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput5, mMVideoSetData[5], commitedFlag);
                    if (fieldNumber > 4)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput4, mMVideoSetData[4], commitedFlag);
                    if (fieldNumber > 3)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput3, mMVideoSetData[3], commitedFlag);
                    if (fieldNumber > 2)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput2, mMVideoSetData[2], commitedFlag);
                    if (fieldNumber > 1)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput1, mMVideoSetData[1], commitedFlag);
                    if (fieldNumber > 0)
                        ConvertACEVideoDataToVA(ref lpadjsStruct.AdjustInput0, mMVideoSetData[0], commitedFlag);
                }
                else
                {
                    // Returning here skips both the driver call and the registry writes.
                    return ErrorStatus;
                }
                #endregion

                // The driver gets the full 64-slot structure plus fieldNumber as the count; this
                // status becomes the method's result whatever the registry writes below do.
                retval = this.DemVA.VASetVideoAdjustData(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), lpadjsStruct, fieldNumber, letApplicationDecide);

                // Registry mirroring runs only when IsLHOS is false, and it runs even if the
                // driver call above returned a non-zero status.
                if (!DemShare.IsLHOS)
                {
                    String keyName = string.Empty;
                    String keyName2 = string.Empty; ;
                    int keyValue = 0, keyValue2 = 0;
                    int adjustPro = 0;

                    //registry. Only setting state.
                    for (int i = 0; i < fieldNumber; i++)
                    {
                        // The item index chooses the registry keys: 0 to 5 are skipped here, and
                        // 7, 14 and anything above 21 fall to the default case, so those are sent
                        // to the driver but not stored.
                        adjustPro = mMVideoSetData[i].VideoItemIndex;
                        if (adjustPro <= 5)
                        {
                            continue;
                        }

                        // If CurrentValue carries a fraction, the int cast drops it toward zero,
                        // so 2.7 is stored as 2.
                        keyValue = (int)mMVideoSetData[i].CurrentValue;
                        // The enabled state is stored as 1 or 0 in the companion flag key.
                        keyValue2 = (mMVideoSetData[i].Enabled) ? 1 : 0;
                        switch (adjustPro)
                        {
                            // Item 6 stores only its enabled flag, not a value.
                            case 6:
                                keyName2 = "3to2Pulldown";
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 8:
                                keyName = "Denoise";
                                keyName2 = "Denoise_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 9:
                                keyName = "Detail";
                                keyName2 = "Detail_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 10:
                                keyName = "ColorVibrance";
                                keyName2 = "ColorVibrance_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 11:
                                keyName = "Fleshtone";
                                keyName2 = "Fleshtone_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            // Item 12 stores only its enabled flag, not a value.
                            case 12:
                                keyName2 = "DynamicContrast_ENABLE";
                                keyValue2 = (mMVideoSetData[i].Enabled) ? 1 : 0;
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            // Item 13's key names do not follow the Name and Name_ENABLE pattern
                            // used by the other items.
                            case 13:
                                keyName = "LRTCCoef";
                                keyName2 = "LRTCEnable";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            // Items 15 and 18 store only the value, with no enabled flag.
                            case 15:
                                keyName = "BlueStretch";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                break;

                            case 16:
                                keyName = "StaticGamma";
                                keyName2 = "StaticGamma_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 17:
                                keyName = "DynamicRange";
                                keyName2 = "DynamicRange_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 18:
                                keyName = "OverridePA";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                break;

                            case 19:
                                keyName = "DemoMode";
                                keyName2 = "DemoMode_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 20:
                                keyName = "Deblocking";
                                keyName2 = "Deblocking_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            case 21:
                                keyName = "MosquitoNoiseRemoval";
                                keyName2 = "MosquitoNoiseRemoval_ENABLE";
                                SetOneIntToRegistry(demAdapterIndex, keyName, keyValue);
                                SetOneIntToRegistry(demAdapterIndex, keyName2, keyValue2);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                throw new Exception(ee.Message);
            }

            return retval;
        }

        /// <summary>
        /// Copies each field straight across. For an unsupported entry the index is overwritten
        /// with -1 after the copy, e.g. boSupport false with property 9 yields VideoItemIndex -1,
        /// while the value, range and step fields are still copied.
        /// </summary>
        private void ConvertVAVideoDataToACE(ref MMVideoDataStruct mMVideoDataOne, Gdi32APIVA.ADJUSTMENT_VIDEO adjustInfoOne)
        {
            mMVideoDataOne.TemporaryValue = adjustInfoOne.fTempValue;
            mMVideoDataOne.CurrentValue = adjustInfoOne.fValue;
            mMVideoDataOne.DefaultValue = adjustInfoOne.fDefault;
            mMVideoDataOne.MaxValue = adjustInfoOne.fMax;
            mMVideoDataOne.MinValue = adjustInfoOne.fMin;
            mMVideoDataOne.VideoAdjustable = adjustInfoOne.boSupport;
            mMVideoDataOne.VideoItemIndex = (int)adjustInfoOne.adjustProperty;
            mMVideoDataOne.Step = adjustInfoOne.fStep;
            mMVideoDataOne.Enable = adjustInfoOne.ulEnable;

            //if it is not supported, item index is invalid
            if (adjustInfoOne.boSupport == false)
            {
                mMVideoDataOne.VideoItemIndex = -1;
            }
        }

        /// <summary>
        /// The same commit flag is applied to every entry of one call. ulSize is set last, from
        /// Marshal.SizeOf of the filled struct, so it reflects the struct's unmanaged layout size.
        /// </summary>
        private void ConvertACEVideoDataToVA(ref Gdi32APIVA.ADJUSTINPUT_VIDEO adjustInputOne, MMVideoSetDataStruct mMVideoSetDataOne, bool commitedFlag)
        {
            adjustInputOne.adjustProperty = (Gdi32APIVA.ADJUSTPROPERTY_VIDEO)mMVideoSetDataOne.VideoItemIndex;
            adjustInputOne.boCommit = commitedFlag;
            adjustInputOne.fValue = mMVideoSetDataOne.CurrentValue;
            adjustInputOne.boEnable = mMVideoSetDataOne.Enabled;
            // A fresh three-element reserved array is assigned for each converted entry.
            adjustInputOne.ulReserved = new uint[3];
            adjustInputOne.ulSize = (uint)Marshal.SizeOf(adjustInputOne);
        }

        /// <summary>
        /// Writes one integer as a string value named keyName under UMD\DXVA for the adapter and
        /// returns the DemCI status; callers in this class ignore that status.
        /// </summary>
        private int SetOneIntToRegistry(int demAdapterIndex, string keyName, int keyValue)
        {
            int retval = ErrorStatus;

            string keyValueString;
            // The value is stored in text form, e.g. 50 becomes "50", not as a numeric registry
            // type.
            keyValueString = keyValue.ToString();

            try
            {
                //Call CC Api to update
                retval = this.DemCI.CISetRegistryStringValue(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), DriverKeyHklm, @"UMD\DXVA", keyName, keyValueString);
            }
            catch (Exception ee)
            {
                // As elsewhere in this class, only the message of the original exception is kept.
                throw new Exception(ee.Message);
            }

            return retval;
        }
    }
}

/*
 * Declares the contracts through which callers read and change per-adapter display, video, power
 * and driver settings, with each interface grouping one feature area and extending IDEMI.
 * Interfaces that share a stem but carry different numeric suffixes add calls or wider overloads
 * next to the earlier ones, which stay declared. The _1010 interfaces repeat earlier signatures
 * with a BDFDataStruct inserted after the adapter index. Nearly every call takes the adapter index
 * first and returns an int, while data comes back through ref and out parameters or through the
 * elements of caller-supplied arrays. Call order shows only where one call's outputs match
 * another's inputs, as with the very-large-desktop candidates and the OD5 performance levels.
 */
using System;
using System.Collections.Generic;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// The two CRT getters fill their structures differently. The info struct is ref, so the caller
    /// must assign it first and the implementation may read it. The limits struct is out, so the
    /// implementation must assign it before a normal return and cannot read the caller's value.
    /// </summary>
    public interface IDEMDeviceCRTSettings_0601 : IDEMI
    {
        int GetCRTDisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref CRTInfoStruct crtInfo);
        int SetCRTDisplayDataAndInfo(int demAdapterIndex, int displayIndex, CRTInfoStruct crtInfo);
        int GetCRTDDCInfo(int demAdapterIndex, int displayIndex, ref CRTDDCStruct retStruct);
        int GetCRTDisplayLimitsInfo(int demAdapterIndex, int displayIndex, out CRTDisplayLimitsInfoStruct displayLimitsInfo);
        int SetCRTDisplayLimitsInfo(int demAdapterIndex, int displayIndex, CRTDisplayLimitsInfoStruct displayLimitsInfo);
        /// <summary>
        /// This call works per controller. displayIndexList names the displays to consider, and
        /// resolutionInfo is an out array that the implementation creates, so its length is set
        /// there, not by the caller or by the length of the list.
        /// </summary>
        int GetCRTControllerSupportedResolution(int demAdapterIndex, int controllerIndex, int[] displayIndexList, out CRTControllerResolutionInfoStruct[] resolutionInfo);
    }

    public interface IDEMDeviceCommon2Settings_0601 : IDEMI
    {
        int GetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref DeviceCommon2InfoStruct deviceCommon2Info);
        int SetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, DeviceCommon2InfoStruct deviceCommon2Info);
        /// <summary>
        /// The force-mode getter returns an out array, and the setter takes an array of the same
        /// element type, so an array read here can be edited and passed straight back.
        /// </summary>
        int GetDeviceHDTVForceModeInfo(int demAdapterIndex, int displayIndex, out DeviceCommon2HDTVModeInfoStruct[] forceMode);
        int SetDeviceHDTVForceModeInfo(int demAdapterIndex, int displayIndex, DeviceCommon2HDTVModeInfoStruct[] forceMode);
    }

    /// <summary>
    /// Declares the same two method names as the _0601 interface but with DeviceCommon2InfoStruct2.
    /// A class implementing both has two overloads, and the type of the variable passed decides
    /// which one is bound.
    /// </summary>
    public interface IDEMDeviceCommon2Settings_0912 : IDEMI
    {
        int GetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref DeviceCommon2InfoStruct2 deviceCommon2Info);
        int SetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, DeviceCommon2InfoStruct2 deviceCommon2Info);
    }

    public interface IDEMDeviceCommon3Settings_0601 : IDEMI
    {
        /// <summary>
        /// Adjust and option features are chosen by the int featureID. The adjust setter carries
        /// the new value as an int, while the _0601 option setter carries only the bool
        /// featureEnabled.
        /// </summary>
        int GetDisplayAdjustFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayAdjustDataStruct displayAdjustData);
        int SetDisplayAdjustFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired);
        int GetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayOptionDataStruct displayAdjustData);
        int SetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, bool featureEnabled, bool internalModeChangeRequired);
    }

    /// <summary>
    /// Replaces the _0601 option setter's bool with an int value and reads into
    /// DisplayOptionIntDataStruct. The signatures differ, so a class can implement both. For
    /// example, passing true as the fifth argument binds to the _0601 setter and passing 1 binds to
    /// this one, since neither type converts to the other.
    /// </summary>
    public interface IDEMDeviceCommon3Settings_0703 : IDEMI
    {
        int GetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayOptionIntDataStruct displayOptionData);
        int SetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired);
    }

    public interface IDEMDeviceCommon3Settings_0706 : IDEMI
    {
        /// <summary>
        /// Follows the same adapter, controller, display, featureID order as the other Common3
        /// calls. All four are int, so swapping two of them still compiles, and the order has to be
        /// kept by hand.
        /// </summary>
        int GetDisplayAdjustmentBitVectorSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayModeDataStruct displayModeData);
        int SetDisplayAdjustmentBitVectorSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureMode, bool internalModeChangeRequired);
    }

    public interface IDEMDeviceCommonSettings_0601 : IDEMI
    {
        int GetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ref DeviceTroubleShootInfoStruct troubleShootStruct);
        int SetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, DeviceTroubleShootInfoStruct troubleShootInfo);
        /// <summary>
        /// Overloads the call above and differs only by ForceModeInfoStruct. The compiler picks the
        /// overload from the declared type of the variable passed, so one method name reads two
        /// different structures.
        /// </summary>
        int GetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ref ForceModeInfoStruct troubleShootStruct);
        int SetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ForceModeInfoStruct troubleShootInfo);
        int GetCustomizedModeSupport(int demAdapterIndex, int displayIndex, ref bool customizedModeSupport);
        /// <summary>
        /// Customized modes come back as an out array. Add and Valid take one element of that same
        /// struct type, while Delete takes an int modeIndexNumber instead of a struct.
        /// </summary>
        int GetDisplayCustomizedMode(int demAdapterIndex, int displayIndex, out DisplayCustomizedModeStruct[] customizedMode);
        int AddDisplayCustomizedMode(int demAdapterIndex, int displayIndex, DisplayCustomizedModeStruct customizedModeInput);
        int ValidDisplayCustomizedMode(int demAdapterIndex, int displayIndex, DisplayCustomizedModeStruct customizedModeInput);
        int DeleteDisplayCustomizedMode(int demAdapterIndex, int displayIndex, int modeIndexNumber);
        int GetXDTVModeListInfo(int demAdapterIndex, int displayIndex, out DisplayXDTVModeDataStruct[] modeList);
    }

    public interface IDEMDeviceCommonSettings_0805 : IDEMI
    {
        /// <summary>
        /// Adds an out count next to the mode array. Both are out, so the caller need not
        /// initialise either, and the implementation must assign both before a normal return.
        /// </summary>
        int GetDisplayCustomizedMode(int demAdapterIndex, int displayIndex, out DisplayCustomizedModeStruct[] customizedMode, out int numOfAllowedCustomModes);
    }

    public interface IDEMDeviceComponentVideoSettings_0601 : IDEMI
    {
        int GetComponentVideoColourDataAndInfo(int demAdapterIndex, int displayIndex, out ComponentVideoDisplayColourDataStruct[] colourData);
        int SetComponentVideoColourData(int demAdapterIndex, int displayIndex, ComponentVideoDisplayColourDataStruct[] colourData);
        /// <summary>
        /// Overloads the array setter to change one colour item, chosen by colourItemNumber,
        /// instead of passing the whole array. Overload resolution picks this form when the
        /// arguments end in two ints.
        /// </summary>
        int SetComponentVideoColourData(int demAdapterIndex, int displayIndex, int colourItemNumber, int colourValue);
        int GetComponentVideoCentreTimingSupport(int demAdapterIndex, int displayIndex, ref bool centreTimingSupport);
        int GetComponentVideoCentreTiming(int demAdapterIndex, int displayIndex, ref bool centreTimingEnabled);
        int SetComponentVideoCentreTiming(int demAdapterIndex, int displayIndex, bool centreTimingEnabled);
        /// <summary>
        /// Takes no display index, so its timing data is per adapter. The struct is out and
        /// assigned by the implementation.
        /// </summary>
        int GetComponentVideoControllerTimingData(int demAdapterIndex, out ComponentVideoControllerTimingDataStruct controllerTimingDataOut);
        int GetComponentVideoFormatChangeSupport(int demAdapterIndex, int displayIndex, ref bool formatchangeSupport);
        /// <summary>
        /// connectType is int, while the three setting values are uint. A ref argument must match
        /// its parameter type exactly, so passing an int variable for a setting fails to compile.
        /// </summary>
        int GetComponentVideoDongleSettings(int demAdapterIndex, int displayIndex, ref int connectType, ref uint dongleSetting, ref uint customSettingSupport, ref uint customSetting);
        int SetComponentVideoUseDongleSetting(int demAdapterIndex, int displayIndex);
        /// <summary>
        /// The override setting is uint, the same type as the dongle getter's setting values, so a
        /// value read there can be passed here without a cast.
        /// </summary>
        int SetComponentVideoUseOverrideSetting(int demAdapterIndex, int displayIndex, uint overrideSetting);
        int IsCV2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan);
        int GetCV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref CV2InfoSizeAndPosStruct cv2InfoSizeAndPos);
        int SetCV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, CV2InfoSizeAndPosStruct cv2InfoSizeAndPos);
    }

    public interface IDEMDeviceDFP2Settings_0601 : IDEMI
    {
        /// <summary>
        /// Image expansion is the only DFP2 pair in this interface that takes a controllerIndex.
        /// The DVI alternate-mode, reduce-blanking and size calls go by adapter and display only.
        /// </summary>
        int GetDFP2ImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref bool imageExpansionSupport, ref bool imageExpansionEnable);
        int SetDFP2ImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, bool imageExpansionEnable);
        int GetDFP2DVIAlternateModeInfo(int demAdapterIndex, int displayIndex, ref bool dviAlternateModeSupported, ref bool dviAlternateModeEnabled);
        int SetDFP2DVIAlternateModeData(int demAdapterIndex, int displayIndex, bool dviAlternateModeEnabled);
        int GetDFP2DVIReduceBlankingInfo(int demAdapterIndex, int displayIndex, ref bool dviReduceBlankingSupported, ref bool dviReduceBlankingEnabled);
        /// <summary>
        /// Overloads the call above with an extra ref needModeSwitch. The shorter form has no such
        /// output, so a caller that needs the flag must use this one.
        /// </summary>
        int GetDFP2DVIReduceBlankingInfo(int demAdapterIndex, int displayIndex, ref bool dviReduceBlankingSupported, ref bool dviReduceBlankingEnabled, ref bool needModeSwitch);
        int SetDFP2DVIReduceBlankingData(int demAdapterIndex, int displayIndex, bool dviReduceBlankingEnabled);
        int GetDFP2DDCInfo(int demAdapterIndex, int displayIndex, ref DFP2DDCStruct retStruct);
        int GetDFP2MVPUAnalogConnected(int demAdapterIndex, int displayIndex, ref bool isMVPUAnalogConneted);
        int GetDFP2BaseAudioDeviceSupport(int demAdapterIndex, int displayIndex, ref bool baseAudioDeviceSupport);
        int GetDFP2HDMIConnectType(int demAdapterIndex, int displayIndex, ref bool isHDMIConnectType);
        int IsDFP2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan);
        int GetDFP2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref DFP2InfoSizeAndPosStruct dfp2InfoSizeAndPos);
        int SetDFP2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, DFP2InfoSizeAndPosStruct dfp2InfoSizeAndPos);
        int GetDFP2DisplayPortSupport(int demAdapterIndex, int displayIndex, ref bool displayPortSupport);
    }

    public interface IDEMDeviceDFP2Settings_0712 : IDEMI
    {
        /// <summary>
        /// The getter goes by adapter and display, but the matching setter also needs a
        /// controllerIndex, so the caller must know the controller to write back a value it read.
        /// Each getter returns support, current value and default through refs, in that order.
        /// </summary>
        int GetDFP2PerservedAspectRatio(int demAdapterIndex, int displayIndex, ref bool perservedAspectRatioSupport, ref int perservedAspectRatio, ref int perservedAspectRatioDefault);
        int SetDFP2PerservedAspectRatio(int demAdapterIndex, int controllerIndex, int displayIndex, int perservedAspectRatio);
        /// <summary>
        /// Here the enable state and its default come back as int, not bool, unlike the
        /// image-expansion calls.
        /// </summary>
        int GetDFP2GPUScaling(int demAdapterIndex, int displayIndex, ref bool GPUScalingSupport, ref int GPUScalingEnable, ref int GPUScalingEnableDefault);
        int SetDFP2GPUScaling(int demAdapterIndex, int controllerIndex, int displayIndex, int GPUScaling);
    }

    public interface IDEMDeviceDFP2Settings_0812 : IDEMI
    {
        /// <summary>
        /// Uses the same support, value and default order as the _0712 calls, and again the setter
        /// takes a controllerIndex that the getter does not.
        /// </summary>
        int GetDFP2ITCFlag(int demAdapterIndex, int displayIndex, ref bool itcFlagSupport, ref int itcFlag, ref int itcFlagDefault);
        int SetDFP2ITCFlag(int demAdapterIndex, int controllerIndex, int displayIndex, int itcFlag);
    }

    public interface IDEMDeviceDFPSettings_0601 : IDEMI
    {
        int GetDFPImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref bool imageExpansionSupport, ref bool imageExpansionEnable);
        int SetDFPImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, bool imageExpansionEnable);
        int GetDFPDVIReduceBlankingInfo(int demAdapterIndex, int displayIndex, ref bool dviReduceBlankingSupported, ref bool dviReduceBlankingEnabled);
        int GetDFPDVIAlternateModeInfo(int demAdapterIndex, int displayIndex, ref bool dviAlternateModeSupported, ref bool dviAlternateModeEnabled);
        int SetDFPDVIReduceBlankingData(int demAdapterIndex, int displayIndex, bool dviReduceBlankingEnabled);
        /// <summary>
        /// This setter takes only the adapter index and the flag, with no displayIndex, unlike its
        /// getter and the DFP2 setter, so it cannot name a display.
        /// </summary>
        int SetDFPDVIAlternateModeData(int demAdapterIndex, bool dviAlternateModeEnabled);
        int GetDFPDDCInfo(int demAdapterIndex, int displayIndex, ref DFPDDCStruct retStruct);
        int GetDFPMVPUAnalogConnected(int demAdapterIndex, int displayIndex, ref bool isMVPUAnalogConneted);
        int GetDFPBaseAudioDeviceSupport(int demAdapterIndex, int displayIndex, ref bool baseAudioDeviceSupport);
        int GetDFPHDMIConnectType(int demAdapterIndex, int displayIndex, ref bool isHDMIConnectType);
    }

    public interface IDEMDeviceLCDRtcSettings_0601 : IDEMI
    {
        /// <summary>
        /// VA features use the same featureID scheme as the Common3 calls. The getter fills a
        /// DisplayVADataStruct by ref, and the setter takes the new value as an int.
        /// </summary>
        int GetDisplayVAFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayVADataStruct displayAdjustData);
        int SetDisplayVAFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired);
    }

    public interface IDEMDeviceLCDSettings_0601 : IDEMI
    {
        /// <summary>
        /// Boolean and bool are the same type, so ordinary bool variables can be passed to these
        /// ref parameters.
        /// </summary>
        int GetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref Boolean imageExpansionSupport, ref Boolean imageExpansionEnable);
        /// <summary>
        /// Overloads the getter above and also returns the default enable state. The shorter form
        /// cannot report it.
        /// </summary>
        int GetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref Boolean imageExpansionSupport, ref Boolean imageExpansionEnable, ref Boolean imageExpansionEnableDefault);
        int SetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, Boolean imageExpansionEnable);
        int GetLCDPerservedAspectRatio(int demAdapterIndex, int displayIndex, ref Boolean perservedAspectRatioSupport, ref int perservedAspectRatio);
        int GetLCDPerservedAspectRatio(int demAdapterIndex, int displayIndex, ref Boolean perservedAspectRatioSupport, ref int perservedAspectRatio, ref int perservedAspectRatioDefault);
        /// <summary>
        /// The setter needs a controllerIndex that the aspect-ratio getters do not take.
        /// </summary>
        int SetLCDPerservedAspectRatio(int demAdapterIndex, int controllerIndex, int displayIndex, int perservedAspectRatio);
        int GetLCDDDCInfo(int demAdapterIndex, int displayIndex, ref LCDDDCStruct retStruct);
    }

    public interface IDEMDeviceTV2Settings_0601 : IDEMI
    {
        int GetTV2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref TV2InfoStruct tv2Info);
        int SetTV2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, TV2InfoStruct tv2Info);
        int IsTV2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan);
        int GetTV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref TV2InfoSizeAndPosStruct tv2InfoSizeAndPos);
        int SetTV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, TV2InfoSizeAndPosStruct tv2InfoSizeAndPos);
        int GetTV2DDCInfo(int demAdapterIndex, int displayIndex, ref TV2DDCStruct retStruct);
        /// <summary>
        /// The TV2 limits getter takes its struct by ref, while the CRT and TV limits getters use
        /// out. A caller here must assign the struct before the call, and the implementation may
        /// read it.
        /// </summary>
        int GetTV2DisplayLimitsInfo(int demAdapterIndex, int displayIndex, ref TV2DisplayLimitsInfoStruct displayLimitsInfo);
        int SetTV2DisplayLimitsInfo(int demAdapterIndex, int displayIndex, TV2DisplayLimitsInfoStruct displayLimitsInfo);
    }

    public interface IDEMDeviceTVSettings_0601 : IDEMI
    {
        int GetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref TVInfoStruct tvInfo);
        int SetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex, TVInfoStruct tvInfo);
        int GetTVDDCInfo(int demAdapterIndex, int displayIndex, ref TVDDCStruct retStruct);
        /// <summary>
        /// The limits struct is out, so the caller need not initialise it, and the implementation
        /// must assign it before a normal return.
        /// </summary>
        int GetTVDisplayLimitsInfo(int demAdapterIndex, int displayIndex, out TVDisplayLimitsInfoStruct displayLimitsInfo);
        int SetTVDisplayLimitsInfo(int demAdapterIndex, int displayIndex, TVDisplayLimitsInfoStruct displayLimitsInfo);
    }

    public interface IDEMDisplaysColourSettings_0601 : IDEMI
    {
        /// <summary>
        /// Without a controllerIndex the gamma calls go by adapter alone. The overloads below add
        /// the controller, and the number of arguments picks the form.
        /// </summary>
        int GetGamma(int demAdapterIndex, ref ControllerGamma16Data gammaValue);
        int SetGamma(int demAdapterIndex, ControllerGamma16Data gammaValue);
        int GetGamma(int demAdapterIndex, int controllerIndex, ref ControllerGamma16Data gammaValue);
        int SetGamma(int demAdapterIndex, int controllerIndex, ControllerGamma16Data gammaValue);
        int GetBlackAndWhiteLevelSupport(int demAdapterIndex, ref bool balckAndWhiteLevelSupport);
        int GetBlackAndWhiteLevel(int demAdapterIndex, ref int balckAndWhiteLevel);
        int SetBlackAndWhiteLevel(int demAdapterIndex, int balckAndWhiteLevel);
    }

    public interface IDEMDisplaysManagerOptionsSettings_0601 : IDEMI
    {
        /// <summary>
        /// Support comes back as the bool return value. The status getter below returns an int and
        /// delivers the state through its ref bool.
        /// </summary>
        bool GetMouseTrackSupport(int demAdapterIndex);
        int GetMouseTrackStatus(int demAdapterIndex, ref bool mouseTrackEnabled);
        int SetMouseTrackStatus(int demAdapterIndex, bool mouseTrackEnabled);
        /// <summary>
        /// The refresh-rate array is out and created by the implementation. displayIndexList only
        /// says which displays to consider.
        /// </summary>
        int GetControllerSupportedRefreshRate(int demAdapterIndex, int controllerIndex, int[] displayIndexList, out int[] controllerRefreshRate);
        int GetForceDeviceConnection(int demAdapterIndex, int displayIndex, ref bool forceDeviceConnectionSupport, ref bool forceDeviceConnection);
        int SetForceDeviceConnection(int demAdapterIndex, int displayIndex, bool forceDeviceConnection);
    }

    public interface IDEMDriverSettings_0601 : IDEMI
    {
        /// <summary>
        /// aspectInfo is passed as a plain array, not ref or out, so the caller allocates it, and
        /// results can only come back through its elements.
        /// </summary>
        int Get(int demAdapterIndex, AspectSetting[] aspectInfo);
        int Get(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo);
        int Set(int demAdapterIndex, AspectSetting[] aspectInfo);
        int Set(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo);
        /// <summary>
        /// Overload choice works like this. Get(0, "k", ref i) with an int i binds here. Get(0, 1,
        /// "k", ref i) binds to the driverPathOption form, and Get(0, "s", "k", ref i) to the
        /// subKey form. The same calls with a string variable bind to the string-valued forms
        /// further down.
        /// </summary>
        int Get(int demAdapterIndex, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, int driverPathOption, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, string subKey, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, int driverPathOption, string subKey, string keyName, ref int keyValue);
        /// <summary>
        /// The Set forms mirror the Get forms without ref. The type of the last argument picks the
        /// int or string overload, so Set(0, "k", 5) and Set(0, "k", "5") reach different methods.
        /// </summary>
        int Set(int demAdapterIndex, string keyName, int keyValue);
        int Set(int demAdapterIndex, int driverPathOption, string keyName, int keyValue);
        int Set(int demAdapterIndex, string subKey, string keyName, int keyValue);
        int Set(int demAdapterIndex, int driverPathOption, string subKey, string keyName, int keyValue);
        int Get(int demAdapterIndex, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, int driverPathOption, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, string subKey, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, int driverPathOption, string subKey, string keyName, ref string keyValue);
        int Set(int demAdapterIndex, string keyName, string keyValue);
        int Set(int demAdapterIndex, int driverPathOption, string keyName, string keyValue);
        int Set(int demAdapterIndex, string subKey, string keyName, string keyValue);
        int Set(int demAdapterIndex, int driverPathOption, string subKey, string keyName, string keyValue);
        /// <summary>
        /// FlushDALKey returns void, so the caller gets no result to check.
        /// </summary>
        void FlushDALKey(int demAdapterIndex);
        int RestoreACEDefaults(int demAdapterIndex);
        /// <summary>
        /// The three event calls share one shape: adapter index, an int eventID and a System.IntPtr
        /// handle, with an int result.
        /// </summary>
        int RegisterEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle);
        int UnRegisterEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle);
        int TriggerEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle);
    }

    /// <summary>
    /// Repeats all 20 Get and Set overloads of IDEMDriverSettings_0601 with a BDFDataStruct
    /// inserted after demAdapterIndex. Overload choice by value type and by keyName or subKey works
    /// the same way, shifted by one argument. FlushDALKey and the event calls have no BDF form
    /// here.
    /// </summary>
    public interface IDEMDriverSettings_1010 : IDEMI
    {
        int Get(int demAdapterIndex, BDFDataStruct BDF, AspectSetting[] aspectInfo);
        int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo);
        int Set(int demAdapterIndex, BDFDataStruct BDF, AspectSetting[] aspectInfo);
        int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo);
        int Get(int demAdapterIndex, BDFDataStruct BDF, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, ref int keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, ref int keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, string keyName, int keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, int keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, int keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, int keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, ref string keyValue);
        int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, ref string keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, string keyName, string keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, string keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, string keyValue);
        int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, string keyValue);
    }

    /// <summary>
    /// Adds the BDF form of RestoreACEDefaults, which IDEMDriverSettings_1010 does not declare.
    /// </summary>
    public interface IDEMDriverSettings_1011 : IDEMI
    {
        int RestoreACEDefaults(int demAdapterIndex, BDFDataStruct BDF);
    }

    public interface IDEMGraphicsVideoCaps_0709 : IDEMI
    {
        /// <summary>
        /// SD and HD capabilities come back through two ref parameters of the same type. The caller
        /// must pass both initialised and keep them in order, because the compiler cannot tell them
        /// apart.
        /// </summary>
        int GetVideoCapability(int demAdapterIndex, int controllerIndex, int displayIndex, ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps);
    }

    public interface IDEMGraphicsVideoCaps_0906 : IDEMI
    {
        /// <summary>
        /// Extends the _0709 call with a third ref struct for generic capabilities. The _1010 form
        /// adds BDF after the adapter index.
        /// </summary>
        int GetVideoCapability(int demAdapterIndex, int controllerIndex, int displayIndex, ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps, ref MMVideoGenericCapsStruct genericCaps);
    }

    public interface IDEMGraphicsVideoCaps_1010 : IDEMI
    {
        int GetVideoCapability(int demAdapterIndex, BDFDataStruct BDF, int controllerIndex, int displayIndex, ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps, ref MMVideoGenericCapsStruct genericCaps);
    }

    public interface IDEMMMDeIntLacingSettings_0601 : IDEMI
    {
        /// <summary>
        /// The data struct is out and assigned by the implementation. letApplicationDecide is ref,
        /// so the caller must set it before the call.
        /// </summary>
        int GetMMDeIntLacingInfo(int demAdapterIndex, out MMDeIntLacingDataStruct MMDeIntLacingData, ref bool letApplicationDecide);
        int SetMMDeIntLacingData(int demAdapterIndex, int deIntLacingMethod, bool commited);
        int EnableLetApplicationDecideForDeIntLacing(int demAdapterIndex);
    }

    public interface IDEMMMDeIntLacingSettings_1010 : IDEMI
    {
        int GetMMDeIntLacingInfo(int demAdapterIndex, BDFDataStruct BDF, out MMDeIntLacingDataStruct MMDeIntLacingData, ref bool letApplicationDecide);
        int SetMMDeIntLacingData(int demAdapterIndex, BDFDataStruct BDF, int deIntLacingMethod, bool commited);
        int EnableLetApplicationDecideForDeIntLacing(int demAdapterIndex, BDFDataStruct BDF);
    }

    public interface IDEMMMOverlaySettings_0601 : IDEMI
    {
        /// <summary>
        /// Overlay data comes back as MMOverlayDataStruct, but the setters take
        /// MMOverlaySetDataStruct, a different type, so entries that were read cannot be passed
        /// back unchanged.
        /// </summary>
        int GetMMOverlayAdjustInfo(int demAdapterIndex, out MMOverlayDataStruct[] mMOverlayData, ref bool letApplicationDecide);
        int EnableLetApplicationDecideForOverlayAdjust(int demAdapterIndex);
        int SetMMOverlayAdjustData(int demAdapterIndex, MMOverlaySetDataStruct[] mMOverlaySetData, bool commitedFlag);
        /// <summary>
        /// Overloads the setter above to also pass letApplicationDecide. The three-argument form
        /// cannot set it.
        /// </summary>
        int SetMMOverlayAdjustData(int demAdapterIndex, MMOverlaySetDataStruct[] mMOverlaySetData, bool commitedFlag, bool letApplicationDecide);
    }

    public interface IDEMMMVideoSettings_0804 : IDEMI
    {
        /// <summary>
        /// Follows the overlay pattern: read MMVideoDataStruct, write MMVideoSetDataStruct, and use
        /// the four-argument setter when letApplicationDecide must be passed.
        /// </summary>
        int GetMMVideoAdjustInfo(int demAdapterIndex, out MMVideoDataStruct[] mMVideoData, ref bool letApplicationDecide);
        int EnableLetApplicationDecideForVideoAdjust(int demAdapterIndex);
        int SetMMVideoAdjustData(int demAdapterIndex, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag);
        int SetMMVideoAdjustData(int demAdapterIndex, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag, bool letApplicationDecide);
    }

    public interface IDEMMMVideoSettings_1010 : IDEMI
    {
        /// <summary>
        /// The same calls as _0804 with BDF after the adapter index.
        /// </summary>
        int GetMMVideoAdjustInfo(int demAdapterIndex, BDFDataStruct BDF, out MMVideoDataStruct[] mMVideoData, ref bool letApplicationDecide);
        int EnableLetApplicationDecideForVideoAdjust(int demAdapterIndex, BDFDataStruct BDF);
        int SetMMVideoAdjustData(int demAdapterIndex, BDFDataStruct BDF, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag);
        int SetMMVideoAdjustData(int demAdapterIndex, BDFDataStruct BDF, MMVideoSetDataStruct[] mMVideoSetData, bool commitedFlag, bool letApplicationDecide);
    }

    public interface IDEMMultiVPUSettings_0601 : IDEMI
    {
        int GetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo);
        /// <summary>
        /// Overloads the getter above with demSlaveIndex as the last argument. A call without it
        /// binds to the shorter form.
        /// </summary>
        int GetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo, int demSlaveIndex);
        /// <summary>
        /// The setter takes its struct by ref, so the implementation may write back into the
        /// caller's variable.
        /// </summary>
        int SetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo);
    }

    public interface IDEMOverdrive3Settings_0601 : IDEMI
    {
        int GetOverDrive3Support(int demAdapterIndex, ref int overdrive3Support);
        /// <summary>
        /// Clocks come back core first, then memory, then the mode struct.
        /// </summary>
        int GetOverdrive3AdapterODClock(int demAdapterIndex, ref Overdrive3ClockInfo adapterCoreClock, ref Overdrive3ClockInfo adapterMeoryClock, ref Overdrive3StateStruct overdriveMode);
        /// <summary>
        /// The requested clocks go memory first, then core, the reverse of the getter. Both are
        /// int, so swapping them still compiles.
        /// </summary>
        int SetOverdrive3AdapterODClock(int demAdapterIndex, bool for3DOnly, bool isTestingOverdrive, int requestedMemoryClock, int requestedCoreClock);
        /// <summary>
        /// Takes no adapter index; both values come back through refs.
        /// </summary>
        int GetRemoteTemperatureAndOffsetForOD(ref int temperature, ref int temperatureOffset);
    }

    public interface IDEMOverdriveSettings_0601 : IDEMI
    {
        int GetOverDriveSupport(int demAdapterIndex, ref bool overdriveSupport);
        int GetOverdrive(int demAdapterIndex, ref bool overdriverEnabled);
        int SetOverdrive(int demAdapterIndex, bool overdriverEnabled);
        /// <summary>
        /// The power states here are uint, while IDEMPowerPlaySettings_0601.GetPowerState uses int
        /// refs, so variables cannot be shared between the two without conversion.
        /// </summary>
        int GetOverdrivePowerState(int demAdapterIndex, ref uint requestedPowerState, ref uint currentPowerState);
        int GetOverdrivePowerCaps(int demAdapterIndex, ref OverdriveAdapterPowerCapsStruct overdriverAdapterPowerCaps);
        int GetOverdriveAdapterClock(int demAdapterIndex, ref OverdriveClockInfo adapterCoreClock, ref OverdriveClockInfo adapterMeoryClock);
        /// <summary>
        /// Like the Overdrive3 form, this takes no adapter index.
        /// </summary>
        int GetRemoteTemperatureAndOffset(ref int temperature, ref int temperatureOffset);
    }

    public interface IDEMPMOverdrive5Settings_0703 : IDEMI
    {
        /// <summary>
        /// The OD5 calls name the adapter twice, by demAdapterIndex and by the string adapterUDID.
        /// </summary>
        int GetOD5FeatureSettings(int demAdapterIndex, string adapterUDID, int featureID, ref bool featureSupported);
        /// <summary>
        /// ODRange is ref and must be initialised by the caller. The current and default level
        /// lists are out and assigned by the implementation. SetOD5PerformanceLevels takes a list
        /// of the same element type, so a list read here can be edited and passed back.
        /// </summary>
        int GetOD5ParameterInfo(int demAdapterIndex, string adapterUDID, ref ODParameters ODRange, out List<ODPerformanceLevel> ODCurrentPerformanceLevel, out List<ODPerformanceLevel> ODDefaultPerformanceLevel, ref bool activeReportSupported);
        int SetOD5PerformanceLevels(int demAdapterIndex, string adapterUDID, List<ODPerformanceLevel> performanceLevel);
        int GetOD5Activity(int demAdapterIndex, string adapterUDID, ref ODPerformanceLevel dynamicPeformanceData, ref int currentActivityPercent, ref int currentPerformanceLevel);
        int GetOD5TemperatureAndOffset(int demAdapterIndex, string adapterUDID, ref int temperature, ref int temperatureOffset);
        int GetFanSpeedInfo(int demAdapterIndex, string adapterUDID, out List<FanSpeedInfo> FanSpeedInfoData);
        /// <summary>
        /// speedType and speedValue are both int, so swapping them still compiles.
        /// </summary>
        int SetFanSpeed(int demAdapterIndex, string adapterUDID, int speedType, int speedValue);
        int ResetDefaultFanSpeed(int demAdapterIndex, string adapterUDID);
    }

    public interface IDEMPMOverdrive5Settings_0709 : IDEMI
    {
        int GetOD5CountOfEvent(int demAdapterIndex, string adapterUDID, int eventcounterType, ref int eventCount);
        int PMSetFeatureSettings(int demAdapterIndex, string adapterUDID, int featureID, bool featureEnabled);
    }

    public interface IDEMPMOverdriveSettings_0601 : IDEMI
    {
        /// <summary>
        /// The support, current and default states come back as three ref bools in that order. The
        /// compiler cannot catch a swapped position.
        /// </summary>
        int GetPMFeatureSettings(int demAdapterIndex, int featureID, ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault);
        int SetPMFeatureSettings(int demAdapterIndex, int featureID, bool featureEnabled);
        /// <summary>
        /// The getter returns core then memory, while the setter below takes memory then core as
        /// two ints.
        /// </summary>
        int GetPMOverdriveAdapterODClock(int demAdapterIndex, int userStateType, ref PMOverdriveClockInfo adapterCoreClock, ref PMOverdriveClockInfo adapterMeoryClock);
        int SetPMOverdriveAdapterODClock(int demAdapterIndex, int userStateType, int requestedMemoryClock, int requestedCoreClock);
        int GetPMRemoteTemperatureAndOffsetForODPM(int demAdapterIndex, ref int temperature, ref int temperatureOffset);
    }

    public interface IDEMPMPowerPlaySettings_0601 : IDEMI
    {
        int GetPowerplayFeatureSettings(int demAdapterIndex, int featureID, ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault);
        int SetPowerplayFeatureSettings(int demAdapterIndex, int featureID, bool featureEnabled);
        /// <summary>
        /// The available power states come back as an out array created by the implementation.
        /// </summary>
        int GetPowerSourceConfiguration(int demAdapterIndex, out int[] availablePowerStates);
        /// <summary>
        /// Mapping goes by powerSourceID. The getter returns the current and default state through
        /// refs, and the setter takes one new state.
        /// </summary>
        int GetPowerSourceMapping(int demAdapterIndex, int powerSourceID, ref int powerState, ref int defaultPowerState);
        int SetPowerSourceMapping(int demAdapterIndex, int powerSourceID, int powerState);
        int GetBatteryLevel(int demAdapterIndex, ref int batteryLevel, ref int defaultBatteryLevel);
        int SeBatteryLevel(int demAdapterIndex, int batteryLevel);
        int GetPowerSavingState(int demAdapterIndex, ref int powerSavingState);
        /// <summary>
        /// These two take no adapter index; the result arrives through the ref argument.
        /// </summary>
        int GetPMCurrentDCPowerUsage(ref int percent);
        int GetPMCurrentPowerSource(ref bool isACOnline);
    }

    public interface IDEMPMPowerPlaySettings_0712 : IDEMI
    {
        /// <summary>
        /// Differs from the _0601 getter by featureVersion and a ref Level, so both overloads can
        /// sit on one class. The setter likewise swaps the bool for an int level plus
        /// applyImmediately.
        /// </summary>
        int GetPowerplayFeatureSettings(int demAdapterIndex, int featureID, ref int featureVersion, ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault, ref Level level);
        int SetPowerplayFeatureSettings(int demAdapterIndex, int featureID, int level, bool applyImmediately);
    }

    public interface IDEMPRIRETIAAdapterInfo_0601 : IDEMI
    {
        int GetPRIRETIAAdapterInfo(int demAdapterIndex, ref PRIRETIAAdapterInfoDataStruct onePRIRETIAAdapterInfoData);
        /// <summary>
        /// Returns bool and fills aspectList through ref, so the caller must pass an assigned
        /// string variable.
        /// </summary>
        bool InitAspectList(int demAdapterIndex, ref string aspectList);
        int GetPRIRETIADriverStatusInfo(int demAdapterIndex, ref int driverStatusInfo);
        bool GetPRIRETIADriverActive(int demAdapterIndex);
        int GetPRIRETIAControllerCount(int demAdapterIndex);
        bool IsExclusiveMode(int demAdapterIndex);
        /// <summary>
        /// The answer comes through isTheSame, not through the int that is returned.
        /// </summary>
        int IsSamePhysicalAdapter(int demAdapterIndex, int searchAdapterIndex, ref bool isTheSame);
        int GetLCDDisplayNativeRes(int demAdapterIndex, ref int displaYResX, ref int displaYResY);
        void NofityDEMAdapterEnabled(int demAdapterIndex);
        /// <summary>
        /// Takes a DEMRegisterEventCallBack value and returns void; the next call takes no
        /// arguments at all.
        /// </summary>
        void GDAEMRegisterAdapterEnabledEvent(DEMRegisterEventCallBack gdAEMCallBack);
        void RefreshOSAdapterInfoInDEMGX();
        bool IsHeadless(int demAdapterIndex);
    }

    public interface IDEMPRIRETIAAdapterInfo_0703 : IDEMI
    {
        /// <summary>
        /// Both lists are out, so the implementation creates them and the caller need not allocate.
        /// </summary>
        int GetLinkedAdapter(int demAdapterIndex, out List<string> adapterUDID);
        int GetBDFSupportedAdapter(int demAdapterIndex, out List<string> adapterUDID);
    }

    public interface IDEMPRIRETIAAdapterInfo_0709 : IDEMI
    {
        /// <summary>
        /// The ghost flag is out, while GetGhostAdapters takes no adapter index and returns a new
        /// out list of indexes.
        /// </summary>
        int IsGhostAdapter(int demAdapterIndex, out bool ghostAdapter);
        int GetGhostAdapters(out List<int> adapterIndexes);
    }

    public interface IDEMPRIRETIAAdapterInfo_0804 : IDEMI
    {
        int GetPRIRETIAAdapterInfoExt(int demAdapterIndex, ref PRIRETIAAdapterInfoExtDataStruct priretiaAdapterInfoExt);
    }

    public interface IDEMPRIRETIADisplaysManagerSettings_0601 : IDEMI
    {
        /// <summary>
        /// The parameter names end in an underscore, so callers using named arguments through this
        /// interface must write them that way, for example demAdapterIndex_.
        /// </summary>
        int GetPRIRETIADisplaysManagerInfo(int demAdapterIndex_, bool forceDetection_, ref PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_);
        /// <summary>
        /// The mapping list is out and created by the implementation. The count is a separate ref
        /// int that the caller must initialise.
        /// </summary>
        int GetPRIRETIAAllPossibleControllerToDisplaysMappingListInfo(int demAdapterIndex_, int controllerIndex_, ControllerDisplaysMapping[] otherControllerDisplaysMapping_, out ControllerDisplaysMapping[] controllerDisplaysMappingList_, ref int numberOfPossibleDisplayMappingCombination_);
        /// <summary>
        /// The plain, LH and XP mode-list calls share one parameter shape and differ only by name.
        /// In the LH form the fifth parameter is named largeDesktopSupported_, not
        /// largeDesktopSupportedType_, which matters for named arguments.
        /// </summary>
        int GetPRIRETIAAllPossibleModeListInfo(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_, DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_, out DisplayModeInfoDataStruct[] modeList_);
        int GetPRIRETIAAllPossibleModeListInfoLH(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_, DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupported_, int devicePanningControl_, out DisplayModeInfoDataStruct[] modeList_);
        int GetPRIRETIAAllPossibleModeListInfoXP(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_, DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_, out DisplayModeInfoDataStruct[] modeList_);
        int SetOSModeInfoWithNoPruning(int demAdapterIndex_, DisplayModeInfoDataStruct osModeInfo_);
        int GetPRIRETIAModeInfo(int demAdapterIndex_, ref DisplayModeInfoDataStruct priretiaModeInfo_);
        int SetPRIRETIAModeInfo(int demAdapterIndex_, int controllerIndex_, DisplayModeInfoDataStruct priretiaModeInfo_);
        int SetPRIRETIAControllerToDisplayMapping(int demAdapterIndex_, PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_, int flag_);
        bool IsLargeDesktopSupported(int demAdapterIndex_);
        bool IsExtendedModeSupported(int demAdapterIndex_);
        int ModeSwitch(int demAdapterIndex_);
        /// <summary>
        /// Overloads ModeSwitch with a hideModeSwitch_ flag. A single-argument call binds to the
        /// form above.
        /// </summary>
        int ModeSwitch(int demAdapterIndex_, bool hideModeSwitch_);
        bool IsGDIRotationSupported(int demAdapterIndex_);
        bool IsCloneModeSupported(int demAdapterIndex_);
        int GetMVPUAnalogConnected(int demAdapterIndex_, int displayIndex_, ref bool isMVPUAnalogConneted_);
        int GetBaseAudioDeviceSupport(int demAdapterIndex_, int displayIndex_, ref bool baseAudioDeviceSupport_);
        int GetDMHDMIConnectType(int demAdapterIndex_, int displayIndex_, ref bool isHDMIConnectType_);
        /// <summary>
        /// Unlike the declarations around it, this one has no trailing underscores, so named
        /// arguments here are demAdapterIndex and displayIndex.
        /// </summary>
        int GetDisplayPortSupport(int demAdapterIndex, int displayIndex, ref bool displayPortSupport);
        int GetPRIRETIAControllerModeInfo(int demAdapterIndex_, int controllerIndex_, ref DisplayModeInfoDataStruct priretiaModeInfo_);
        /// <summary>
        /// viewSizeList_ and timingList_ are plain arrays, so the caller allocates them, and
        /// results can only come back through their elements.
        /// </summary>
        int GetPRIRETIAAllPossibleViewSizeListInfo(int demAdapterIndex_, int controllerIndex_, ControllerDisplaysMapping[] currentMapping_, DisplayModeInfoDataStruct currentMode_, XY[] viewSizeList_);
        int GetATIALLPossibleTimingListInfo(int demAdapterIndex_, int controllerIndex_, ControllerDisplaysMapping[] currentMapping_, DisplayModeInfoDataStruct currentMode_, XY currentViewSize_, string[] timingList_);
        /// <summary>
        /// configType_ is uint, unlike the int parameters elsewhere in this interface.
        /// </summary>
        bool CheckAdapterConfig(int demAdapterIndex_, uint configType_);
    }

    public interface IDEMPRIRETIADisplaysManagerSettings_0709 : IDEMI
    {
        /// <summary>
        /// Both adapter indexes are int, so swapping A and B compiles silently.
        /// </summary>
        int SwapDrivers(int demAdapterIndexA, int demAdapterIndexB);
    }

    public interface IDEMPowerPlaySettings_0601 : IDEMI
    {
        int GetPowerPlaySupport(int demAdapterIndex, ref bool powerPlaySupport);
        int GetNoOfPowerState(int demAdapterIndex, ref int noOfPowerState);
        int GetPowerStateCaps(int demAdapterIndex, ref int noOfPowerState, ref bool powerPlayPageRemoved, ref bool powerPlayPageDisabled);
        int GetPowerState(int demAdapterIndex, ref int requestedPowerState, ref int currentPowerState);
        /// <summary>
        /// Overloads the getter below by adding a ref default value, and the argument count picks
        /// the form.
        /// </summary>
        int GetPowerPlayEnable(int demAdapterIndex, int displayIndex, ref bool powerPlayEnabled, ref bool colourDepthReduce, ref bool refreshRateReduceSupport, ref bool refreshRateReduce, ref bool powerPlayEnabledDefault);
        int GetPowerPlayEnable(int demAdapterIndex, int displayIndex, ref bool powerPlayEnabled, ref bool colourDepthReduce, ref bool refreshRateReduceSupport, ref bool refreshRateReduce);
        int SetPowerPlayEnableAndColourDepthReduce(int demAdapterIndex, int displayIndex, bool powerPlayEnabled, bool colourDepthReduce);
        int SetPowerPlayRefreshRateReduce(int demAdapterIndex, int displayIndex, bool refreshRateReduce);
        int GetVariBrightInfo(int demAdapterIndex, ref bool variBrightSupport, ref bool variBrightCurrentValue, ref bool variBrightDefaultValue);
        int SetVariBright(int demAdapterIndex, bool variBright);
        int GetPowerSourceEnabled(int demAdapterIndex, ref int powerPlayMode);
        int GetEventPowerModeEverything(int demAdapterIndex, out EventPowerModeEverythingStruct eventPowerModeEverythingOut);
        /// <summary>
        /// Overloads the getter above with a ref overlockFlag before the out struct.
        /// </summary>
        int GetEventPowerModeEverything(int demAdapterIndex, ref int overlockFlag, out EventPowerModeEverythingStruct eventPowerModeEverythingOut);
        /// <summary>
        /// Set and SetDefault take the same struct type, so the same value can go to either call.
        /// </summary>
        int SetEventPowerModeEverything(int demAdapterIndex, EventPowerModeEverythingStruct eventPowerModeEverythingInput);
        int SetEventPowerModeEverythingDefault(int demAdapterIndex, EventPowerModeEverythingStruct eventPowerModeEverythingInput);
        /// <summary>
        /// Takes no adapter index.
        /// </summary>
        int GetCurrentDCPowerUsage(ref int percent);
    }

    public interface IDEMPowerXpressSettings_0702 : IDEMI
    {
        /// <summary>
        /// Support and the current GPU value come back through refs, and the setter takes only the
        /// new value.
        /// </summary>
        int GetPowerXpressGPUConfig(int demAdapterIndex, ref bool featureSupported, ref int currentGPUValue);
        int SetPowerXpressGPUConfig(int demAdapterIndex, int newGPUValue);
        /// <summary>
        /// powerSource chooses which configuration is read or written. Assignment and transition
        /// come back through refs and go out by value in the setter.
        /// </summary>
        int GetPowerXpressPowerConfig(int demAdapterIndex, int powerSource, ref bool featureSupported, ref PXPowerAssignment powerAssignment, ref PXPowerTransition powerTransition);
        int SetPowerXpressPowerConfig(int demAdapterIndex, int powerSource, PXPowerAssignment powerAssignment, PXPowerTransition powerTransition);
    }

    public interface IDEMPowerXpressSettings_0710 : IDEMI
    {
        /// <summary>
        /// Takes only the adapter index and a bool confirmSwitch.
        /// </summary>
        int ConfirmPowerXpressGPUSwitch(int demAdapterIndex, bool confirmSwitch);
    }

    public interface IDEMPowerXpressSettings_0901 : IDEMI
    {
        int RestoreFactoryDefaultState(int demAdapterIndex);
    }

    public interface IDEMQuadVPUSettings_0709 : IDEMI
    {
        int GetQuadVPUInfo(int demAdapterIndex, string masterUDID, ref QuadVPUInfoStruct quadVPUInfo);
        /// <summary>
        /// List&lt;Int32&gt; and List&lt;int&gt; are the same type, so a slave list built for one
        /// call can be passed to the other.
        /// </summary>
        int GetQuadVPUStateInfo(int demAdapterIndex, string masterUDID, List<Int32> slaveIndexList, ref SlaveComboStruct oneSlaveCombInfo);
        int SetQuadVPU(int demAdapterIndex, string masterUDID, bool enableMVPU, List<int> demSlaveIndexList);
    }

    public interface IDEMRadeon3DSettings_0601 : IDEMI
    {
        int GetCALSupported(int demAdapterIndex, ref bool supported);
        int SetCALEnabled(int demAdapterIndex, bool enable);
    }

    public interface IDEMRadeon3DSettings_0812 : IDEMI
    {
        /// <summary>
        /// Here enabled comes before supported, the reverse of the support-then-value order in the
        /// other getters. Both are ref bool, so a swap compiles.
        /// </summary>
        int GetForceHigh3DClockFeatureSupport(int demAdapterIndex, ref bool enabled, ref bool supported);
        int SetForceHigh3DClockFeatureEnabled(int demAdapterIndex, bool enable);
    }

    public interface IDEMSmartgartSettings_0601 : IDEMI
    {
        int GetSmartgartInfo(int demAdapterIndex, ref SmartgartDataStruct smartgartData);
    }

    public interface IDEMUMAFrameBufferSettings_0601 : IDEMI
    {
        /// <summary>
        /// The current index and count are ref, and the selection list is out and created by the
        /// implementation. The setter takes the chosen index with the count.
        /// </summary>
        int GetUMAFrameBufferInfo(int demAdapterIndex, ref int currentSelectionIndex, ref int numberOfSelections, out int[] UMASelectionlist);
        int SetUMAFrameBufferInfo(int demAdapterIndex, int selectionIndex, int numberOfSelections);
        bool IsUMAFrameBufferSupport(int demAdapterIndex);
    }

    public interface IDEMVPURecoverInfo_0601 : IDEMI
    {
        /// <summary>
        /// demAdapterIndex comes last and is ref, so the adapter index is returned to the caller
        /// instead of given as input.
        /// </summary>
        int GetDriverDumpData(ref bool needReboot , ref string filePath , ref int demAdapterIndex);
    }

    public interface IDEMVeryLargeDesktopSettings_0601 : IDEMI
    {
        bool IsCurrentModeVeryLargeDesktopMode(int demAdapterIndex);
        /// <summary>
        /// Returns the three candidate arrays as outs.
        /// </summary>
        int GetVeryLargeDesktopDriverCandidates(int demAdapterIndex, out int[] candidatesDriverID, out string[] candidatesDriverGUID, out int[] possibleParticipants);
        /// <summary>
        /// Its three array parameters match the three out arrays of
        /// GetVeryLargeDesktopDriverCandidates, so that call's results can be passed straight in.
        /// </summary>
        int GetVeryLargeDesktopInfo(int demAdapterIndex, int[] candidatesDriverID, string[] candidatesDriverGUID, int[] possibleParticipants, ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo);
        /// <summary>
        /// Combines the candidate and info calls into one call.
        /// </summary>
        int GetVeryLargeDesktopInfoAndDriverCandidates(int demAdapterIndex, out int[] candidatesDriverID, out string[] candidatesDriverGUID, out int[] possibleParticipants, ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo);
        /// <summary>
        /// The setter takes the candidate ID and GUID arrays but not the participants, and passes
        /// the info struct by ref, so the implementation may write back into it.
        /// </summary>
        int SetVeryLargeDesktopInfo(int demAdapterIndex, int[] candidatesDriverID, string[] candidatesDriverGUID, ref VeryLargeDesktopInfoStruct veryLargeDesktopInfo);
    }

    public interface IDEMVideoTheaterModeSettings_0601 : IDEMI
    {
        /// <summary>
        /// Both values are plain ints, with the overlay display mode first and the theater settings
        /// second.
        /// </summary>
        int GetVideoTheaterModeInfo(int demAdapterIndex, ref int overlayDisplayMode, ref int theaterModeSettings);
        int SetVideoTheaterModeInfo(int demAdapterIndex, int overlayDisplayMode, int theaterModeSettings);
    }

    public interface IDEMWorkstationSettings_0601 : IDEMI
    {
        /// <summary>
        /// These calls return an int and deliver their answer through the ref argument, not through
        /// the return value.
        /// </summary>
        int IsWorkstation(int demAdapterIndex, ref bool workstationSupport);
        int IsFireMV(int demAdapterIndex, ref bool fireMV);
        int GetStereoSupport(int demAdapterIndex, ref int stereoSupportType);
    }

    public interface IDEMWorkstationSettings_0712 : IDEMI
    {
        /// <summary>
        /// wsFeature picks the feature, and the answer comes back through the ref bool.
        /// </summary>
        int GetWorkstationFeatureSupport(int demAdapterIndex, int wsFeature, ref bool wsFeatureSupported);
    }

    public interface IDEMWorkstationSettings_0906 : IDEMI
    {
        /// <summary>
        /// Availability and support are read by two separate calls, each returning its flag through
        /// a ref bool.
        /// </summary>
        int GetLoadBalanceFeatureAvailable(int demAdapterIndex, ref bool loadBalanceFeatureAvailable);
        int GetLoadBalanceFeatureSupport(int demAdapterIndex, ref bool loadBalanceFeatureSupport);
    }
}

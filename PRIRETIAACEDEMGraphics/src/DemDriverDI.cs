/*
 * Declares the contract a concrete driver class must fill in to read and change adapter,
 * controller and display settings; the class holds no state or logic beyond a protected
 * constructor that chains to DemDriverBase. Nearly every member picks its target by an adapter
 * index plus a display name, and many add a controller, display or mode index to narrow it.
 * Readers hand results back through a ref parameter, usually a Gdi32APIDI structure, and return an
 * int, while most writers take their structure by value. A few queries also have overloads that
 * take a BDFDataStruct and a useBDF flag.
 */
namespace PRIRETIA.ACE.DEM.Graphics {
    /// <summary>
    /// Being abstract, with only a protected constructor, it can be created only through a
    /// subclass, and that subclass must implement every member below, each overload included,
    /// before it can be a concrete type.
    /// </summary>
    public abstract class DemDriverDI : DemDriverBase {
        /// <summary>
        /// The path comes back by replacing the caller's string through ref, so the caller must
        /// pass an assigned variable, as C# requires for any ref argument.
        /// </summary>
        internal abstract int DIGetSavedPath(int adapterIndex, string displayName, ref string regPath);
        /// <summary>
        /// The version is written into the caller's int through ref; the int return value is
        /// separate from it.
        /// </summary>
        internal abstract int DIGetDriverVersion(int adapterIndex, string displayName, ref int driverVersion);
        internal abstract int DIGetAdapterCaps(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERCAPS adapterCaps);
        internal abstract int DIGetDisplayCrtcOwner(int adapterIndex, string displayName, ref Gdi32APIDI.CRTCOWNED displayCrtcOwner);
        internal abstract int DIGetAdapterConfig(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERCONFIG adapterConfig);
        internal abstract int DISetAdapterConfig(int adapterIndex, string displayName, Gdi32APIDI.ADAPTERCONFIG adapterConfig);
        /// <summary>
        /// doDetection is an int rather than a bool, so this declaration does not limit it to two
        /// values; what each value does is left to the implementation.
        /// </summary>
        internal abstract int DIGetAdapterInfo(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERINFO adapterInfo, int doDetection);
        internal abstract int DIGetAdapterAdjustCaps(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERADJUSTCAPS adapterAdjustCaps);
        /// <summary>
        /// The three adjust-data members that follow share one DI_ADAPTERADJUSTINPUT argument,
        /// passed by value, so an implementation cannot change the caller's copy through it.
        /// </summary>
        internal abstract int DIGetAdapterAdjustInfo(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref Gdi32APIDI.DI_ADAPTERADJUSTINFO adapterAdjustInfo);
        internal abstract int DIGetAdapterAdjustData(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput, ref Gdi32APIDI.OUTPUTLONG adapterAdjustData);
        /// <summary>
        /// This setter has no separate value parameter, so whatever it writes has to travel inside
        /// the DI_ADAPTERADJUSTINPUT structure.
        /// </summary>
        internal abstract int DISetAdapterAdjustData(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERADJUSTINPUT adapterAdjustInput);
        internal abstract int DIGetAdapterDriverConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverConfig);
        internal abstract int DISetAdapterDriverConfig(int adapterIndex, string displayName, Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverConfig);
        internal abstract int DIGetAdapterDriverInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DRIVERINFO adapterDriverInfo);
        /// <summary>
        /// crtcMapped is an unsigned value, unlike the signed indexes used elsewhere.
        /// </summary>
        internal abstract int DIGetAdapterCRTCMapping(int adapterIndex, string displayName, uint crtcMapped, ref Gdi32APIDI.DI_POSSIBLECRTCMAPPING adapterCRTCMapping);
        /// <summary>
        /// This mapping query narrows the target with a controller index as well as taking an
        /// unsigned displayMapped value.
        /// </summary>
        internal abstract int DIGetAdapterDisplayMapping(int adapterIndex, string displayName, int controllerIndex, uint displayMapped, ref Gdi32APIDI.DI_POSSIBLEDISPLAYMAPPINGS adapterDisplayMapping);
        /// <summary>
        /// The count comes back in an OUTPUTULONG; the list query on the next line takes the same
        /// DI_POSSIBLEMODEREQUEST_INFO type and fills a DI_POSSIBLEMODES_TMP.
        /// </summary>
        internal abstract int DIGetAdapterNumOfPossibleMode(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest, ref Gdi32APIDI.OUTPUTULONG adapterNumOfMode);
        internal abstract int DIGetAdapterPossibleMode(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO possibleModeRequest, ref Gdi32APIDI.DI_POSSIBLEMODES_TMP adapterNumModeTmp);
        /// <summary>
        /// These two mirror the count and list pair above but take DI_POSSIBLEMODEREQUEST_INFO2, so
        /// a subclass must support both request shapes, and both pairs fill the same
        /// DI_POSSIBLEMODES_TMP type.
        /// </summary>
        internal abstract int DIGetAdapterNumOfPossibleMode2(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest, ref Gdi32APIDI.OUTPUTULONG adapterNumOfMode);
        internal abstract int DIGetAdapterPossibleMode2(int adapterIndex, string displayName, Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2 possibleModeRequest, ref Gdi32APIDI.DI_POSSIBLEMODES_TMP adapterNumModeTmp);
        internal abstract int DIGetAdapterOverlayInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DIOVERLAYINFO adapterOverlayInfo);
        /// <summary>
        /// Unlike most members that pass data in, this one takes SAVEDATA by ref, so the
        /// implementation can both read the caller's structure and change it.
        /// </summary>
        internal abstract int DIAdapterFlushSaveData(int adapterIndex, string displayName, ref Gdi32APIDI.SAVEDATA saveData);
        internal abstract int DIGetAdapterPowerFeature(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERFEATURE adapterPowerFeature);
        internal abstract int DISetAdapterPowerFeature(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERFEATURE adapterPowerFeature);
        internal abstract int DIGetAdapterPowerState(int adapterIndex, string displayName, ref Gdi32APIDI.POWERSETTING adapterPowerSetting);
        internal abstract int DIGetAdapterPowerCaps(int adapterIndex, string displayName, ref Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps);
        internal abstract int DIGetAdapterClockInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo);
        /// <summary>
        /// Plain and OD clock queries fill the same DI_ADAPTERCLOCK_INFO type, so one caller-side
        /// variable type serves both.
        /// </summary>
        internal abstract int DIGetAdapterODClockInfo(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo);
        /// <summary>
        /// The OD clock setter takes its config by ref, one of the few setters that does, so the
        /// caller's structure may come back changed.
        /// </summary>
        internal abstract int DISetAdapterODClockConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_ADAPTERCLOCK_CONFIG adapterODClockConfig);
        internal abstract int DIGetAdapterPowerStateOptions(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERSTATEOPTIONS adapterPowerStateOptions);
        internal abstract int DISetAdapterPowerStateOptions(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERSTATEOPTIONS adapterPowerStateOptions);
        internal abstract int DIGetAdapterEventsPowerCaps(int adapterIndex, string displayName, ref Gdi32APIDI.DI_EVENTSPOWERMODECAPS adapterEventsPowerCaps);
        /// <summary>
        /// numberOfPowerMode gives a count passed next to the DI_EVENTSPOWERMODEINDEX structure,
        /// which is passed by value; the results come back in the ref structure.
        /// </summary>
        internal abstract int DIGetAdapterPowerModeEverything(int adapterIndex, string displayName, int numberOfPowerMode, Gdi32APIDI.DI_EVENTSPOWERMODEINDEX itemIndexArray, ref Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything);
        /// <summary>
        /// The setter takes the same count but no index structure, only the filled
        /// DI_EVENTSPOWERMODEINFOEVERYTHING.
        /// </summary>
        internal abstract int DISetAdapterPowerModeEverything(int adapterIndex, string displayName, int numberOfPowerMode, Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything);
        /// <summary>
        /// The refresh-rate caps, option read and option write all narrow the target with a
        /// displayIndex.
        /// </summary>
        internal abstract int DIGetAdapterRefreshRateCaps(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYREFRESHRATECAPS adapterRefreshRateCaps);
        internal abstract int DIGetAdapterRefreshRateOption(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYREFRESHRATE displayRefreshRateOption);
        internal abstract int DISetAdapterRefreshRateOption(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYREFRESHRATE displayRefreshRateOption);
        /// <summary>
        /// Gamma is read and written per controller index with one CONTROLLERGAMMA16 type.
        /// </summary>
        internal abstract int DIGetGamma16(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERGAMMA16 gamma16);
        internal abstract int DISetGamma16(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERGAMMA16 gamma16);
        /// <summary>
        /// The 3D setter takes the same CONTROLLERGAMMA16 type as DISetGamma16 and has no matching
        /// getter among these members.
        /// </summary>
        internal abstract int DISet3DGamma16(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERGAMMA16 gamma16);
        internal abstract int DIGetControllerConfig(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERCONFIG controllerConfig);
        internal abstract int DISetControllerConfig(int adapterIndex, string displayName, int controllerIndex, Gdi32APIDI.CONTROLLERCONFIG controllerConfig);
        /// <summary>
        /// This overload has no controllerIndex and takes a CONTROLLERCONFIGDOUBLE instead, so the
        /// compiler picks between the two DISetControllerConfig forms by argument types alone.
        /// </summary>
        internal abstract int DISetControllerConfig(int adapterIndex, string displayName, Gdi32APIDI.CONTROLLERCONFIGDOUBLE ControllerConfigDouble);
        /// <summary>
        /// overlayParaType selects which overlay item the info, read and write members act on;
        /// reads return an OUTPUTLONG while the write takes a plain int.
        /// </summary>
        internal abstract int DIGetOverlayInfo(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, ref Gdi32APIDI.CONTROLLEROVERLAYINFO overlayInfo);
        internal abstract int DIGetOverlayData(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, ref Gdi32APIDI.OUTPUTLONG overlayData);
        internal abstract int DISetOverlayData(int adapterIndex, string displayName, int controllerIndex, int overlayParaType, int overlayDataValue);
        internal abstract int DIGetDisplayCaps(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYCAPS displayCaps);
        internal abstract int DIGetDDCInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo);
        internal abstract int DIGetDDCInfoEx(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFOEX displayDDCInfoEx);
        internal abstract int DIGetDisplayInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYINFO displayInfo);
        internal abstract int DIGetDisplayConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYCONFIG DisplayConfig);
        internal abstract int DISetDisplayConfig(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCONFIG displayConfig);
        internal abstract int DIGetDisplayLimits(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYLIMITS displayLimits);
        internal abstract int DISetDisplayLimits(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYLIMITS displayLimits);
        internal abstract int DIGetControllerInfo(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERINFO ControllerInfo);
        /// <summary>
        /// enumIndex and displayFilter pick the view; the refresh query below takes the same pair
        /// plus a resolution as resolutionCx by resolutionCy.
        /// </summary>
        internal abstract int DIGetControllerView(int adapterIndex, string displayName, int controllerIndex, int enumIndex, int displayFilter, ref Gdi32APIDI.CONTROLLERVIEW controllerViewRes);
        internal abstract int DIGetControllerEnumRefresh(int adapterIndex, string displayName, int controllerIndex, int enumIndex, int displayFilter, int resolutionCx, int resolutionCy, ref Gdi32APIDI.OUTPUTULONG RefreshRateData);
        internal abstract int DIGetDisplayDeviceConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYGETDEVICECONFIG displayGetDeviceConfig);
        /// <summary>
        /// The device-config read and write use two different structure types, and the setter takes
        /// its structure by ref, so the caller's copy may come back changed.
        /// </summary>
        internal abstract int DISetDisplayDeviceConfig(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYSETDEVICECONFIG displaySetDeviceConfig);
        internal abstract int DIGetDisplayOption(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYOPTION DisplayOption);
        internal abstract int DISetDisplayOption(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DI_DISPLAYOPTION displayOption);
        internal abstract int DIGetControllerTimingData(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERTIMINGDATA ControllerTimingData);
        /// <summary>
        /// Customized modes are read and deleted by modeIndex, while adding and validating take a
        /// whole DISPLAYCUSTOMIZEDMODE by value.
        /// </summary>
        internal abstract int DIGetDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, int modeIndex, ref Gdi32APIDI.DISPLAYCUSTOMIZEDMODE DisplayCustomizedMode);
        internal abstract int DIAddDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCUSTOMIZEDMODE DisplayCustomizedMode);
        internal abstract int DIValidateDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.DISPLAYCUSTOMIZEDMODE DisplayCustomizedMode);
        internal abstract int DIDeleteDisplayCustomizedMode(int adapterIndex, string displayName, int displayIndex, int modeIndex);
        internal abstract int DIGetXDTVMode(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYSUPPORTEDXDTVMODES_TMP xDTVModeTmp);
        internal abstract int DIGetDisplayDeviceInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DISPLAYDEVICEINFO displayDeviceInfo);
        internal abstract int DIGetControllerMode(int adapterIndex, string displayName, int controllerIndex, ref Gdi32APIDI.CONTROLLERMODE controllerMode);
        /// <summary>
        /// Unlike the getter above, the setter takes numberOfControllersToBeSet in place of a
        /// controller index, with a single CONTROLLERMODE passed by value.
        /// </summary>
        internal abstract int DISetControllerMode(int adapterIndex, string displayName, int numberOfControllersToBeSet, Gdi32APIDI.CONTROLLERMODE controllerMode);
        /// <summary>
        /// displayParameterItem selects which adjustment the info, read and write members act on;
        /// the value itself is a plain int, read through ref and written by value.
        /// </summary>
        internal abstract int DIGetDisplayAdjustmentInfoEx(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, ref Gdi32APIDI.DI_ADJUSTMENTINFOEX DisplayAdjustmentInfoEx);
        internal abstract int DIGetDisplayAdjustmentData(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, ref int displayParameterValue);
        internal abstract int DISetDisplayAdjustmentData(int adapterIndex, string displayName, int displayIndex, int displayParameterItem, int displayParameterValue);
        internal abstract int DIGetUnderScanInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.UNDERSCANINFO underScanInfo);
        /// <summary>
        /// Underscan mode data is read through ref and written by value with the same UNDERSCANDESC
        /// type.
        /// </summary>
        internal abstract int DIGetUnderScanModeInfo(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.UNDERSCANDESC underScanModeInfo);
        internal abstract int DISetUnderScanModeInfo(int adapterIndex, string displayName, int displayIndex, Gdi32APIDI.UNDERSCANDESC underScanModeInfo);
        /// <summary>
        /// The two temperature members take only a driverIndex, with no adapter index or display
        /// name, and return their unsigned value through ref.
        /// </summary>
        internal abstract int DIGetTemperatureOffset(int driverIndex, ref uint temperatureOffset);
        internal abstract int DIGetRemoteTemperature(int driverIndex, ref uint temperature);
        internal abstract int DIGetDisplayOutputDescriptor(int adapterIndex, string displayName, int displayIndex, ref Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR displayOutputDescriptor);
        /// <summary>
        /// Read and write use two different structure types, so a value read here cannot be passed
        /// straight back to the setter.
        /// </summary>
        internal abstract int DIGetPowerXpressConfig(int adapterIndex, string displayName, ref Gdi32APIDI.DI_POWERXPRESS_GETCONFIG powerXpressConfig);
        internal abstract int DISetPowerXpressConfig(int adapterIndex, string displayName, Gdi32APIDI.DI_POWERXPRESS_SETCONFIG powerXpressConfig);
        /// <summary>
        /// The only member returning a bool instead of an int, taking an unsigned escapeID to ask
        /// about.
        /// </summary>
        internal abstract bool DIGetEscapeSupport(int adapterIndex, string displayName, uint escapeID);

        /// <summary>
        /// These four overloads repeat earlier queries with a BDFDataStruct and a useBDF flag
        /// added; how the flag chooses between the BDF and the index and name is left to the
        /// implementation.
        /// </summary>
        internal abstract int DIGetAdapterClockInfo(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo);
        internal abstract int DIGetSavedPath(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref string regPath);
        internal abstract int DIGetAdapterCaps(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.ADAPTERCAPS adapterCaps);
        internal abstract int DIGetAdapterConfig(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, ref Gdi32APIDI.ADAPTERCONFIG adapterConfig);

        /// <summary>
        /// Protected so that only subclasses can call it; it just chains to the DemDriverBase
        /// constructor.
        /// </summary>
        protected DemDriverDI() : base() {
        }
    }
}

using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
	internal abstract partial class Gdi32APIDI
	{
		#region Nested Types

		#region Structures
		/// <summary>
		/// Controller timing data structure.
		/// </summary>
		internal struct CONTROLLERTIMINGDATA
		{
			/// <summary>
			/// Size of this structure.
			/// </summary>
			internal uint ulSize;	
			/// <summary>
			/// Horizontal total in pixels
			/// </summary>
			internal uint ulHTotal;   
			/// <summary>
			/// Horizontal display width in pixels
			/// </summary>
			internal uint ulHDisp;  
			/// <summary>
			/// Vertical total in pixels
			/// </summary>
			internal uint ulVTotal;  
			/// <summary>
			/// Vertical display height in pixels
			/// </summary>
			internal uint ulVDisp; 
			/// <summary>
			/// Pixel clock frequency in Hz
			/// </summary>
			internal uint ulProgClockRate;   
			/// <summary>
	        /// Timing mode
	        /// </summary>
			internal uint ulFlags;	
            /// <summary>
            /// CRT HPos right border overscan percentage with mantissa (8,8 Fixed point value)
            /// </summary>
            internal ushort usHOverscanRight;
            /// <summary>
            /// CRT HPos left border overscan percentage with mantissa (8,8 Fixed point value)
            /// </summary>
            internal ushort usHOverscanLeft;
            /// <summary>
            /// CRT HPos bottom border overscan percentage with mantissa (8,8 Fixed point value)
            /// </summary>
            internal ushort usVOverscanBottom;
            /// <summary>
            /// CRT HPos top top border overscan percentage with mantissa (8,8 Fixed point value)
            /// </summary>
            internal ushort usVOverscanTop;
			/// <summary>
			/// Horizontal sync start time (in pixels) for peripherals and direct color use
			/// </summary>
			internal uint ulHSyncStart;   
			/// <summary>
			/// Horizontal sync width (in pixels) for peripherals and direct color use
			/// </summary>
			internal uint ulHSyncWidth;	
			/// <summary>
			/// Vertical sync start time (in lines) for peripherals and direct color use
			/// </summary>
			internal uint ulVSyncStart;	
			/// <summary>
			/// Vertical sync width (in lines) for peripherals and direct color use
			/// </summary>
			internal uint ulVSyncWidth;	
			/// <summary>
			/// Active line timing window
			/// </summary>
			internal uint ulVActiveStart;   
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
			internal uint[] ulReserved;		
		}					
		/// <summary>
		/// Controller view information structure defining the size of a controller view.
		/// </summary>
		internal struct CONTROLLERVIEW
		{
			/// <summary>
			/// Structure Size
			/// </summary>
			internal uint     ulSize;
			/// <summary>
			/// Controller index
			/// </summary>
			internal uint     ulControllerIndex;
			/// <summary>
			/// View resolution's cx
			/// </summary>
			internal int      lViewResolutionCx;
			/// <summary>
			/// View resolution's cy
			/// </summary>
			internal int      lViewResolutionCy;	
			/// <summary>
			/// Refresh rate (0=default)
			/// </summary>
			internal uint     ulRefreshRate;
			/// <summary>
			/// Valid flags
			/// </summary>
			internal uint     ulFlags;
		}
		/// <summary>
		/// Controller information structure for owned CRTCs.
		///	
		/// This command allows applications to get information about what CRTCs they own. 
		/// </summary>
		internal struct CRTCOWNED
		{
			/// <summary>
			/// Structure Size
			/// </summary>
			internal uint ulSize; 
			/// <summary>
			/// Bitmap of what controllers are owned
			/// </summary>
			internal uint ulOwnedCRTCs; 
			/// <summary>
			/// Bitmap of all available controllers
			/// </summary>
			internal uint ulAvailableCRTCs; 
		}
		/// <summary>
		/// CWDDECMD_ADAPTERCONFIG
		/// </summary>
		internal struct CWDDECMD_ADAPTERCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal ADAPTERCONFIG InAndOut;
		}
		/// <summary>
		/// CWDDECMD_ADAPTERINFO
		/// </summary>
		internal struct CWDDECMD_ADAPTERINFO
		{			
			/// <summary>
			/// Command header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal ADAPTERINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_ADAPTERPOWERCAPS
		/// </summary>
		internal struct CWDDECMD_ADAPTERPOWERCAPS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal ADAPTERPOWERCAPS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERCONFIG
		/// </summary>
		internal struct CWDDECMD_CONTROLLERCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal CONTROLLERCONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERCONFIGDOUBLE
		/// </summary>
		internal struct CWDDECMD_CONTROLLERCONFIGDOUBLE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>
			internal CONTROLLERCONFIGDOUBLE InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERENUMREFRESH
		/// </summary>
		internal struct CWDDECMD_CONTROLLERENUMREFRESH
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal CONTROLLERENUMREFRESH InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERGAMMA16
		/// </summary>
		internal struct CWDDECMD_CONTROLLERGAMMA16
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal CONTROLLERGAMMA16 InAndOut; 
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERGETMODE
		/// </summary>
		internal struct CWDDECMD_CONTROLLERGETMODE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal CONTROLLERMODE InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERINFO
		/// </summary>
		internal struct CWDDECMD_CONTROLLERINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal CONTROLLERINFO	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLEROVERLAYINFO
		/// </summary>
		internal struct CWDDECMD_CONTROLLEROVERLAYINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal CONTROLLEROVERLAYINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLEROVERLAYINPUT
		/// </summary>
		internal struct CWDDECMD_CONTROLLEROVERLAYINPUT
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal CONTROLLEROVERLAYINPUT InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERSETMODEINPUT
		/// </summary>
		internal struct CWDDECMD_CONTROLLERSETMODEINPUT
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Number of modes.
			/// </summary>
			internal int numberOfMode;
			/// <summary>
			/// Mode one to be set.
			/// </summary>
			internal CONTROLLERMODE InputOne;
			/// <summary>
			/// Mode two to be set.
			/// </summary>
			internal CONTROLLERMODE InputTwo;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERSETMODEOUTPUT
		/// </summary>
		internal struct CWDDECMD_CONTROLLERSETMODEOUTPUT
		{
			/// <summary>
			/// Output, Failure reason if exists for mode one.
			/// </summary>
			internal OUTPUTLONG OutputOne;
			/// <summary>
			/// Output, Failure reason if exists for mode two.
			/// </summary>
			internal OUTPUTLONG OutputTwo;
		}
		/// <summary>
		/// CWDDECMD_CONTROLLERTIMINGDATA
		/// </summary>
		internal struct CWDDECMD_CONTROLLERTIMINGDATA
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in), and output from driver
			/// </summary>
			internal CONTROLLERTIMINGDATA InAndOut;
		}
		/// <summary>
		/// CWDDECMD_CRTCOWNED
		/// </summary>
		internal struct CWDDECMD_CRTCOWNED
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input, Output & Flag structure
			/// </summary>
			internal CRTCOWNED InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DIOVERLAYINFO
		/// </summary>
		internal struct CWDDECMD_DIOVERLAYINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DIOVERLAYINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYADJUSTMENTINFOINPUT
		/// </summary>
		internal struct CWDDECMD_DISPLAYADJUSTMENTINFOINPUT
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure from driver
			/// </summary>
			internal DISPLAYADJUSTMENTINPUT InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYCAPS,  // Get display information.
		/// </summary>
		internal struct CWDDECMD_DISPLAYCAPS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYCAPS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYCONFIG
		/// </summary>
		internal struct CWDDECMD_DISPLAYCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYCONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYCUSTOMIZEDMODE
		/// </summary>
		internal struct CWDDECMD_DISPLAYCUSTOMIZEDMODE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD		cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYCUSTOMIZEDMODE	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYCUSTOMIZEDMODE_1
		/// </summary>
		internal struct CWDDECMD_DISPLAYCUSTOMIZEDMODE_1
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD		cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal uint InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYDDCINFO
		/// </summary>
		internal struct CWDDECMD_DISPLAYDDCINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD		cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYDDCINFO	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYDDCINFOEX
		/// </summary>
		internal struct CWDDECMD_DISPLAYDDCINFOEX
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD		cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYDDCINFOEX	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYDEVICEINFO
		/// </summary>
		internal struct CWDDECMD_DISPLAYDEVICEINFO
		{	
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal DISPLAYDEVICEINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYFILTERCONFIG
		/// </summary>
		internal struct CWDDECMD_DISPLAYFILTERCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal DISPLAYFILTERCONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYFILTERCONFIGDOUBLE
		/// </summary>
		internal struct CWDDECMD_DISPLAYFILTERCONFIGDOUBLE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal DISPLAYFILTERCONFIGDOUBLE InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG
		/// </summary>
		internal struct CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>
			internal DISPLAYFILTERENUMINDEXCONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYGETDEVICECONFIG
		/// </summary>
		internal struct CWDDECMD_DISPLAYGETDEVICECONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>
			internal DISPLAYGETDEVICECONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYINFO
		/// </summary>
		internal struct CWDDECMD_DISPLAYINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver 
			/// </summary>
			internal DISPLAYINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYLIMITS
		/// </summary>
		internal struct CWDDECMD_DISPLAYLIMITS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal DISPLAYLIMITS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYREFRESHRATE
		/// </summary>
		internal struct CWDDECMD_DISPLAYREFRESHRATE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYREFRESHRATE	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYREFRESHRATECAPS
		/// </summary>
		internal struct CWDDECMD_DISPLAYREFRESHRATECAPS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal DISPLAYREFRESHRATECAPS	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DISPLAYSETDEVICECONFIG
		/// </summary>
		internal struct CWDDECMD_DISPLAYSETDEVICECONFIG
		{			
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>
			internal DISPLAYSETDEVICECONFIG	InAndOut;
		}		
		/// <summary>
		/// CWDDECMD_DI_ADAPTERADJUSTCAPS
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERADJUSTCAPS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal DI_ADAPTERADJUSTCAPS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_ADAPTERADJUSTDATA
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERADJUSTDATA
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal DI_ADAPTERADJUSTINPUT InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_ADAPTERADJUSTINFO
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERADJUSTINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>
			internal DI_ADAPTERADJUSTINPUT InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_ADAPTERCLOCK_CONFIG
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERCLOCK_CONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>	
			internal DI_ADAPTERCLOCK_CONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_ADAPTERCLOCK_INFO
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERCLOCK_INFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output structure
			/// </summary>	
			internal DI_ADAPTERCLOCK_INFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_ADAPTERDRIVERCONFIG
		/// </summary>
		internal struct CWDDECMD_DI_ADAPTERDRIVERCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_ADAPTERDRIVERCONFIG	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_DISPLAYOPTION
		/// </summary>
		internal struct CWDDECMD_DI_DISPLAYOPTION
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_DISPLAYOPTION	InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR
		/// </summary>
		internal struct CWDDECMD_DI_DISPLAYOUTPUTDESCRIPTOR
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_DISPLAYOUTPUTDESCRIPTOR InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP
		/// </summary>
		internal struct CWDDECMD_DI_DISPLAYSUPPORTEDXDTVMODES_TMP
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_DISPLAYSUPPORTEDXDTVMODES_TMP InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_EVENTSPOWERMODECAPS
		/// </summary>
		internal struct CWDDECMD_DI_EVENTSPOWERMODECAPS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// pInputOut structure (size field must be filled in) 
			/// </summary>
			internal DI_EVENTSPOWERMODECAPS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_EVENTSPOWERMODEINFO_GET
		/// </summary>
		internal struct CWDDECMD_DI_EVENTSPOWERMODEINFO_GET
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// pInputOut structure (size field must be filled in) 
			/// </summary>
			internal DI_EVENTSPOWERMODEINDEX InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_EVENTSPOWERMODEINFO_SET
		/// </summary>
		internal struct CWDDECMD_DI_EVENTSPOWERMODEINFO_SET
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// pInputOut structure (size field must be filled in) 
			/// </summary>
			internal DI_EVENTSPOWERMODEINFOEVERYTHING InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POSSIBLECRTCMAPPING
		/// </summary>
		internal struct CWDDECMD_DI_POSSIBLECRTCMAPPING
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input and Output Structure
			/// </summary>
			internal uint InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS
		/// </summary>
		internal struct CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input and Output structure
			/// </summary>
			internal uint InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO
		/// </summary>
		internal struct CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input and Output structure
			/// </summary>
			internal DI_POSSIBLEMODEREQUEST_INFO     InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2
		/// </summary>
		internal struct CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input and Output structure
			/// </summary>
			internal DI_POSSIBLEMODEREQUEST_INFO2 InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POWERFEATURE
		/// </summary>
		internal struct CWDDECMD_DI_POWERFEATURE
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>
			internal DI_POWERFEATURE InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POWERSTATEOPTIONS
		/// </summary>
		internal struct CWDDECMD_DI_POWERSTATEOPTIONS
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_POWERSTATEOPTIONS InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_POWERXPRESS_SETCONFIG
		/// </summary>
		internal struct CWDDECMD_DI_POWERXPRESS_SETCONFIG
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input & Output Structure
			/// </summary>	
			internal DI_POWERXPRESS_SETCONFIG InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DI_SUPPORTED
		/// </summary>
		internal struct CWDDECMD_DI_SUPPORTED
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver.
			/// </summary>
			internal DI_SUPPORTED InAndOut;
		}
		/// <summary>
		/// CWDDECMD_DRIVERINFO
		/// </summary>
		internal struct CWDDECMD_DRIVERINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input from caller and possibly output from driver
			/// </summary>
			internal DRIVERINFO InAndOut;
		}
		/// <summary>
		/// CWDDECMD_POWERSETTING
		/// </summary>
		internal struct CWDDECMD_POWERSETTING
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal POWERSETTING InAndOut;
		}
		/// <summary>
		/// CWDDECMD_SAVEDATA
		/// </summary>
		internal struct CWDDECMD_SAVEDATA
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal SAVEDATA InAndOut;
		}
		/// <summary>
		/// CWDDECMD_UNDERSCANDESC
		/// </summary>
		internal struct CWDDECMD_UNDERSCANDESC
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal UNDERSCANDESC InAndOut;
		}
		/// <summary>
		/// CWDDECMD_UNDERSCANINFO
		/// </summary>
		internal struct CWDDECMD_UNDERSCANINFO
		{
			/// <summary>
			/// Common header for all CWDDE calls 
			/// </summary>
			internal CWDDECMD cmd;
			/// <summary>
			/// Input structure (size field must be filled in) and output from driver
			/// </summary>
			internal UNDERSCANINFO InAndOut;
		}
		/// <summary>
		/// Overlay information structure
		/// </summary>
		internal struct DIOVERLAYINFO		
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Source type
			/// </summary>
			internal uint ulSourceType;
			/// <summary>
			/// Index of the desired controller
			/// </summary>
			internal uint ulController;
			/// <summary>
			/// Bit field indicating whether the source rectangle/overlay is adjustable or not
			/// </summary>
			internal uint ulAdjustable;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
			internal uint[]	ulReserved;
		}
		/// <summary>
		/// Display property info structure
		/// </summary>
		internal struct DISPLAYADJUSTMENTINPUT
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Adjustment request
			/// </summary>
			internal uint ulAdjust; 
			/// <summary>
			/// Value
			/// </summary>
			internal int lValue;   
			/// <summary>
			/// Reserved for future use 
			/// </summary>
			internal uint ulReserved;   
		}
		/// <summary>
		/// Display device capabilities structure
		/// </summary>
		internal struct DISPLAYCAPS
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Type
			/// </summary>
			internal uint ulDisplayType;
			/// <summary>
			/// Default resolution  cx
			/// </summary>
			internal int lMaxResolutionCx;
			/// <summary>
			/// Default resolution  cy
			/// </summary>
			internal int lMaxResolutionCy;
			/// <summary>
			/// Display config
			/// </summary>
			internal uint ulConfig;
			/// <summary>
			/// additional display capability
			/// </summary>
			internal uint ulExtendedCaps;
			/// <summary>
			/// Extended Type
			/// </summary>
			internal uint ulExtendedType;
			/// <summary>
			/// Bit map of HPD interrupts supported by the display device
			/// </summary>
			internal uint ulHPDInterruptBitMap;			
		}
		/// <summary>
		/// Display device configuration structure
		/// </summary>
		internal struct DISPLAYCONFIG
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Brightness
			/// </summary>
			internal int lBrightness;
			/// <summary>
			/// Chroma filker
			/// </summary>
			internal int lChromaFlickerRemoval;
			/// <summary>
			/// Color control
			/// </summary>
			internal int lColourControl;
			/// <summary>
			/// Contrast
			/// </summary>
			internal int lContrast;
			/// <summary>
			/// Vertical screen position
			/// </summary>
			internal int lScreenPosVertical;
			/// <summary>
			/// horizontal screen position
			/// </summary>
			internal int lScreenPosHorizontal;
			/// <summary>
			/// Vertical screen size
			/// </summary>
			internal int lScreenSizeVertical;
			/// <summary>
			/// horizontal screen size
			/// </summary>
			internal int lScreenSizeHorizontal;
			/// <summary>
			/// Dot crawl
			/// </summary>
			internal int lDotCrawl;
			/// <summary>
			/// Fliter Control Svideo
			/// </summary>
			internal int lFilterControlSVideo;
			/// <summary>
			/// Filter control composite
			/// </summary>
			internal int lFilterControlComp;
			/// <summary>
			/// Gamma correction
			/// </summary>
			internal int lGammaCorrection;
			/// <summary>
			/// Luma flicker removal
			/// </summary>
			internal int lLumaFlickerRemoval;
			/// <summary>
			/// Video format
			/// </summary>
			internal int lVideoFormat;
			/// <summary>
			/// Signal standard
			/// </summary>
			internal int lSignalStandard;
			/// <summary>
			/// Overscan
			/// </summary>
			internal int lOverscan;
			/// <summary>
			/// Multimedia Pass thru
			/// </summary>
			internal int lMultimediaPassThru;
			/// <summary>
			/// Horizontal sync
			/// </summary>
			internal int lHorizontalSync;
			/// <summary>
			/// vertical sync
			/// </summary>
			internal int lVerticalSync;
			/// <summary>
			/// Composite sync
			/// </summary>
			internal int lCompositeSync;
			/// <summary>
			/// Frame modulation
			/// </summary>
			internal int lFrameModulation;
			/// <summary>
			/// Hue
			/// </summary>
			internal int lHue;
			/// <summary>
			/// Saturation
			/// </summary>
			internal int lSaturation;
			/// <summary>
			/// Color temperature
			/// </summary>
			internal int lTemperature;
			/// <summary>
			/// Reserved
			/// </summary>
			internal int lReserved9;	
		}	
		/// <summary>
		/// Customized mode information structure on display device.
		/// </summary>
		internal struct DISPLAYCUSTOMIZEDMODE
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Flags for this customized mode
			/// </summary>
			internal uint ulFlags;
			/// <summary>
			/// It can be a cloned mode or a customized user mode
			/// </summary>
			internal uint ulModeWidth;
			/// <summary>
			/// It can be a cloned mode or a customized user mode
			/// </summary>
			internal uint ulModeHeight; 
			/// <summary>
			/// Base mode width
			/// </summary>
			internal uint ulBaseModeWidth;
			/// <summary>
			/// Base mode height
			/// </summary>
			internal uint ulBaseModeHeight;	
			/// <summary>
			/// refresh rate
			/// </summary>
			internal uint ulRefreshRate;
			/// <summary>
			/// number of vacant slots in mode list
			/// </summary>
			internal uint ulModeListVacancy; 
			/// <summary>
			/// Reserved for future use
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=9)]
			internal uint[]  ulReserved;
		}		
		/// <summary>
		/// Display DDC Information structure.
		/// </summary>
		internal struct DISPLAYDDCINFO
		{
			/// <summary>
			/// Size of the structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Whether DDC could be supported (TRUE or FALSE) 
			/// </summary>
			internal uint ulSupportsDDC;
			/// <summary>
			/// Manufacturer ID
			/// </summary>
			internal uint ulManufacturerID;
			/// <summary>
			/// Product ID
			/// </summary>
			internal uint ulProductID;
			/// <summary>
			/// Display Name
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			internal string cDisplayName;
			/// <summary>
			/// Max horizontal resolution
			/// </summary>
			internal uint ulMaxHResolution;
			/// <summary>
			/// Max Vertical resolution
			/// </summary>
			internal uint ulMaxVResolution;
			/// <summary>
			/// Max refresh rate
			/// </summary>
			internal uint ulMaxRefresh;
			/// <summary>
			/// Preferred timing mode CX
			/// </summary>
			internal uint ulPTMCx;
			/// <summary>
			/// Preferred timing mode CY
			/// </summary>
			internal uint ulPTMCy;
			/// <summary>
			/// Preferred timing mode refresh rate
			/// </summary>
			internal uint ulPTMRefreshRate;
		}
		/// <summary>
		/// Display DDC Information structure version 2.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		internal struct DISPLAYDDCINFOEX
		{
			/// <summary>
			/// Size of the Structure
			/// </summary>
			internal uint  ulSize;
			/// <summary>
			/// Whether DDC is supported (TRUE or FALSE)
			/// </summary>
			internal uint  ulSupportsDDC;  
			/// <summary>
			/// Manufacturer ID
			/// </summary>
			internal uint  ulManufacturerID;   
			/// <summary>
			/// Product ID
			/// </summary>
			internal uint  ulProductID;     
			/// <summary>
			/// Display Name
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			internal string cDisplayName;	
			/// <summary>
			/// Max horizontal resolution
			/// </summary>
			internal uint  ulMaxHResolution;	
			/// <summary>
			/// Max vertical resolution
			/// </summary>
			internal uint  ulMaxVResolution;	
			/// <summary>
			/// Max refresh rate
			/// </summary>
			internal uint  ulMaxRefresh; 
			/// <summary>
			/// Preferred timing mode CX
			/// </summary>
			internal uint  ulPTMCx;  
			/// <summary>
			/// Preferred timing mode CY
			/// </summary>
			internal uint  ulPTMCy;  
			/// <summary>
			/// Preferred timing mode refresh rate.
			/// </summary>
			internal uint  ulPTMRefreshRate;
			/// <summary>
			/// Flags reflecting ddc information
			/// </summary>
			internal uint  ulDDCInfoFlag;
			/// <summary>
			/// Raw data for a certain EDID extension block count
			/// </summary>
			internal byte ucEDIDExtensionBlockCount;
			/// <summary>
			/// Audio configuration
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			internal byte[]  aAudioCfg;
			/// <summary>
			/// Reserved for future DDC info expansion
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// Display device information.
		/// </summary>
		internal struct DISPLAYDEVICEINFO
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Displays output type
			/// </summary>
			internal int ulOutputType;
			/// <summary>
			/// Displays type info
			/// </summary>
			internal int ulTypeInfo;
			/// <summary>
			/// Connector ID
			/// </summary>
			internal int ulConnectorId;
			/// <summary>
			/// Reserved for future use 
			/// </summary>
			internal int ulReserved3;
			/// <summary>
			/// Reserved for future use
			/// </summary>
			internal int ulReserved4;
		}
		/// <summary>
		/// Display device filter configuration structure
		/// </summary>
		internal struct DISPLAYFILTERCONFIG
		{
			/// <summary>
			/// Structure size 
			/// </summary>
			internal uint ulSize;   
			/// <summary>
			/// Controller index 
			/// </summary>
			internal uint ulControllerIndex; 
			/// <summary>
			/// Display filter 
			/// </summary>
			internal uint ulDisplayFilter;   
		}
		/// <summary>
		/// Double display filter configuration structure.
		/// </summary>
		internal struct DISPLAYFILTERCONFIGDOUBLE
		{
			/// <summary>
			/// First display filter configuration structure.
			/// </summary>
			internal DISPLAYFILTERCONFIG DisplayFilterConfig1;
			/// <summary>
			/// Second display filter configuration structure.
			/// </summary>
			internal DISPLAYFILTERCONFIG DisplayFilterConfig2;
		}
		/// <summary>
		/// Display device filter configuration by enum index structure
		/// </summary>
		internal struct DISPLAYFILTERENUMINDEXCONFIG
		{
			/// <summary>
			/// Enumeration index
			/// </summary>
			internal uint ulEnumIndex; 
			/// <summary>
			/// Display filter 
			/// </summary>
			internal uint ulDisplayFilter; 
		}
		/// <summary>
		/// Device configuration structure
		/// </summary>
		internal struct DISPLAYGETDEVICECONFIG
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Display output type
			/// </summary>
			internal uint ulOutputType;  
			/// <summary>
			/// Display connector type
			/// </summary>
			internal uint ulConnectorType;
			/// <summary>
			/// Device configuration of caps 
			/// </summary>
			internal uint ulDeviceConfigCap;
			/// <summary>
			/// ExtendedCaps field for this display device
			/// </summary>
			internal uint ulDeviceConfigCapEx;
			/// <summary>
			/// Display device data
			/// </summary>
			internal uint ulDeviceData;   
			/// <summary>
			/// Override device data 
			/// </summary>
			internal uint ulOverrideDeviceData;
			/// <summary>
			/// Display device flag
			/// </summary>
			internal uint ulDeviceFlags;   
			/// <summary>
			/// Miscellaneous info
			/// </summary>
			internal uint ulMiscInfo;   
			/// <summary>
			/// LCD RTC coeff 
			/// </summary>
			internal uint ulLcdRTCCoeff; 
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=14)]
			internal uint[] ulReserved;		
		}
		/// <summary>
		/// Display information structure
		/// </summary>
		internal struct DISPLAYINFO
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize; 
			/// <summary>
			/// Brightness
			/// </summary>
			internal ADJUSTMENTINFO Brightness;
			/// <summary>
			/// Chroma flicker removal
			/// </summary>
			internal ADJUSTMENTINFO ChromaFlickerRemoval;
			/// <summary>
			/// Colour control
			/// </summary>
			internal ADJUSTMENTINFO ColourControl;
			/// <summary>
			/// Contrast
			/// </summary>
			internal ADJUSTMENTINFO Contrast;
			/// <summary>
			/// Vertical screen position
			/// </summary>
			internal ADJUSTMENTINFO ScreenPosVertical;
			/// <summary>
			/// Horizontal screen position
			/// </summary>
			internal ADJUSTMENTINFO ScreenPosHorizontal;
			/// <summary>
			/// Vertical screen size
			/// </summary>
			internal ADJUSTMENTINFO ScreenSizeVertical;
			/// <summary>
			/// Horizontal screen size
			/// </summary>
			internal ADJUSTMENTINFO ScreenSizeHorizontal;
			/// <summary>
			/// Dot crawl
			/// </summary>
			internal ADJUSTMENTINFO DotCrawl;
			/// <summary>
			/// Filter control Svideo
			/// </summary>
			internal ADJUSTMENTINFO FilterControlSVideo;
			/// <summary>
			/// Filter control composite
			/// </summary>
			internal ADJUSTMENTINFO FilterControlComp;
			/// <summary>
			/// Gamma correction (for TV only)
			/// </summary>
			internal ADJUSTMENTINFO GammaCorrection;
			/// <summary>
			/// Luma flicker removal
			/// </summary>
			internal ADJUSTMENTINFO LumaFlickerRemoval;
			/// <summary>
			/// Video format
			/// </summary>
			internal ADJUSTMENTINFO VideoFormat; 
			/// <summary>
			/// Signal standard
			/// </summary>
			internal ADJUSTMENTINFO SignalStandard;
			/// <summary>
			/// Overscan 
			/// </summary>
			internal ADJUSTMENTINFO Overscan;
			/// <summary>
			/// Multimedia pass
			/// </summary>
			internal ADJUSTMENTINFO MultimediaPass;
			/// <summary>
			/// Horizontal sync
			/// </summary>
			internal ADJUSTMENTINFO HorizontalSync;
			/// <summary>
			/// Vertical sync
			/// </summary>
			internal ADJUSTMENTINFO VerticalSync;
			/// <summary>
			/// Composite sync
			/// </summary>
			internal ADJUSTMENTINFO CompositeSync;
			/// <summary>
			/// Frame modulation
			/// </summary>
			internal ADJUSTMENTINFO FrameModulation;
			/// <summary>
			/// Hue
			/// </summary>
			internal ADJUSTMENTINFO Hue;
			/// <summary>
			/// Saturation
			/// </summary>
			internal ADJUSTMENTINFO Saturation;
			/// <summary>
			/// Temperature
			/// </summary>
			internal ADJUSTMENTINFO Temperature;
			/// <summary>
			/// Reserved
			/// </summary>
			internal ADJUSTMENTINFO Reserved5;
		}
		/// <summary>
		/// Display limits structure
		/// </summary>
		internal struct DISPLAYLIMITS
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Whether to use PRIRETIA override for MaxResolution
			/// </summary>
			internal uint ulUsePRIRETIAOverride;
			/// <summary>
			/// Display Max horizontal resolution
			/// </summary>
			internal uint ulMaxHResolution;
			/// <summary>
			/// Display Max vertical resolution
			/// </summary>
			internal uint ulMaxVResolution;
			/// <summary>
			/// Display max refresh rate
			/// </summary>
			internal uint ulMaxRefresh;
			/// <summary>
			/// Change flags
			/// </summary>
			internal uint ulChangeFlags;
			/// <summary>
			/// Limit flags for showing if we need to use
			/// </summary>
			internal uint ulLimitFlags;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint lReserved3;	
		}
		/// <summary>
		/// Defines a specific display refresh rate.
		/// </summary>
		internal struct DISPLAYREFRESHRATE
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Refresh rate
			/// </summary>
			internal uint ulRefreshRate;
			/// <summary>
			/// Caps Flag Preferred or recommended Refresh Rate
			/// </summary>
			internal uint ulCapsFlag;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint ulReserved1;
		}
		/// <summary>
		/// Display refresh rate capabilities structure
		/// </summary>
		internal struct DISPLAYREFRESHRATECAPS
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Default refresh rate based on mode info in EDID.
			/// </summary>
			internal uint ulDefaultRefreshRate;
			/// <summary>
			/// Default low refresh rates (not including ulDefaultFresh rate)
			/// </summary>
			internal uint ulNumLowRefreshRates;
			/// <summary>
			/// Specific default low refresh rate 1
			/// </summary>
			internal uint ulLowRefreshRate1;
			/// <summary>
			/// Specific default low refresh rate 2
			/// </summary>
			internal uint ulLowRefreshRate2;
			/// <summary>
			/// Specific default low refresh rate 3
			/// </summary>
			internal uint ulLowRefreshRate3;
			/// <summary>
			/// Specific default low refresh rate 4
			/// </summary>
			internal uint ulLowRefreshRate4;
			/// <summary>
			/// Caps Flag Preferred or recommended Refresh Rate
			/// </summary>
			internal uint ulCapsFlag;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint ulReserved1;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint ulReserved2;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint ulReserved3;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint ulReserved4;
		}
		/// <summary>
		/// Structure for defining device configuration
		/// </summary>
		internal struct DISPLAYSETDEVICECONFIG
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Device configuration options
			/// </summary>
			internal uint ulDeviceConfigOption;
			/// <summary>
			/// Device configuration data
			/// </summary>
			internal uint ulDeviceData;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
			internal uint[] ulReserved;		
		}
		/// <summary>
		/// DDAdapterAdjustCaps structure
		/// </summary>
		internal struct DI_ADAPTERADJUSTCAPS
		{
			/// <summary>
			/// Size of this DI_ADAPTERADJUSTCAPS structure.
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Combinations of ADAPTERADJUSTFLAG_ flag values.
			/// </summary>
			internal uint ulCaps;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// Adapter's adjust data
		/// </summary>
		internal struct DI_ADAPTERADJUSTINFO
		{
			/// <summary>
			/// Structure size
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// sAdjustInfo
			/// </summary>
			internal ADJUSTMENTINFO sAdjustInfo;
			/// <summary>
			/// Reserved for future expansion
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// DI_ADAPTERADJUSTINPUT
		/// </summary>
		internal struct DI_ADAPTERADJUSTINPUT
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint   ulSize;
			/// <summary>
			/// ADAPTERADJUST_XXX element
			/// </summary>
			internal uint   ulAdjustType;
			/// <summary>
			/// Value
			/// </summary>
			internal int    lValue;
			/// <summary>
			/// Reserved
			/// </summary>
			internal uint   ulReserved;
		}
		/// <summary>
		/// DDAdapterClockConfig structure
		/// </summary>
		internal struct DI_ADAPTERCLOCK_CONFIG
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Clock adjustment flag
			/// </summary>
			internal uint ulFlag;
			/// <summary>
			/// Valid for memory and core clock setting.
			/// <para>In 1/100 MHz </para>
			/// </summary>
			internal uint ulMemClk;
			/// <summary>
			/// Core clock.
			/// <para>In 1/100 MHz </para>
			/// </summary>
			internal uint ulCoreClk;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
			internal uint[]	ulReserved;
		}
		/// <summary>
		/// DI_ADAPTERDRIVERCONFIG
		/// </summary>
		internal struct DI_ADAPTERDRIVERCONFIG
		{
			/// <summary>
		    /// Size of this DI_ADAPTERDRIVERCONFIG structure.
		    /// </summary>
		    internal uint ulSize;
		    /// <summary>
		    /// Adapter level driven configuration flags.
		    /// </summary>
		    internal uint ulAdapterDrvCfgFlags;
		    /// <summary>
		    /// Reserved.
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
		    internal uint[] ulReserved;
		    /// <summary>
		    /// Driver configuration structure for controller-0.
		    /// </summary>
		    internal DI_DRIVERCONFIG aDriverConfig0;
		    /// <summary>
		    /// Driver configuration structure for controller-1.
		    /// </summary>
		    internal DI_DRIVERCONFIG aDriverConfig1; // driver configuration structure for controller-1
		}
		/// <summary>
		/// DDIAdjustInfoEx structure.
		/// </summary>
		internal struct DI_ADJUSTMENTINFOEX
		{
			/// <summary>
			/// Size of this DI_ADJUSTMENTINFOEX Structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Type of the adjustment information structure, that is sInfoType's value
			/// </summary>
			internal uint ulInfoType;
			/// <summary>
			/// Flags allow you to disable or enable adjustment capabilities.
			///<para>Combinations of ADJUSTMENTINFOFLAG_xxx flag values. </para>
			/// </summary>
			internal uint ulFlags;
			/// <summary>
			/// The adjustment range definition.
			/// </summary>
			internal ADJUSTMENTINFO sRangeInfo;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// Audio stream configuration 
		/// </summary>
		internal struct DI_AUDIO_STREAM_CONFIG
		{
			/// <summary>
			/// Format
			/// </summary>
			private char ucFormat;
			/// <summary>
			/// Channels
			/// </summary>
			private char ucChannels;
			/// <summary>
			/// BitsPerSample
			/// </summary>
			private char ucBitsPerSample;
			/// <summary>
			/// SampleFrequency
			/// </summary>
			private char ucSampleFrequency;
		}
		/// <summary>
		/// Display Mode Parameters structure.
		/// </summary>
		internal struct DI_DEVMODE_INFO
		{
			/// <summary>
			/// Display property flag
			/// </summary>
			internal uint ulModeFlags;
			/// <summary>
			/// Width of display mode 
			/// </summary>
			internal uint ulPelsWidth;
			/// <summary>
			/// Height display mode 
			/// </summary>
			internal uint ulPelsHeight;
			/// <summary>
			/// Bitdepth of display mode
			/// </summary>
			internal uint ulBitsPerPixel;
			/// <summary>
			/// Refresh frequency of display mode
			/// </summary>
			internal uint ulDisplayFrequency;
		}
		/// <summary>
		/// DI_DISPLAYOPTION
		/// </summary>
		internal struct DI_DISPLAYOPTION
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Display option identity
			/// </summary>
			internal uint ulOption;
			/// <summary>
			/// Display option's value
			/// </summary>
			internal uint ulValue;
			/// <summary>
			/// Default value of this display option
			/// </summary>
			internal uint ulDefault;
		}
		/// <summary>
		/// DI_DISPLAYOUTPUTDESCRIPTOR
		/// </summary>
		internal struct DI_DISPLAYOUTPUTDESCRIPTOR
		{
			/// <summary>
			/// DISPLAYOUTPUTTYPE_xxx
			/// </summary>
			internal uint ulDisplayType;
			/// <summary>
			/// CONNECTORTYPE_xxx
			/// </summary>
			internal uint ulConnectorType;
			/// <summary>
			/// Display detect scheme
			/// </summary>
			internal uint ulDetectionScheme;
			/// <summary>
			/// If polled, request polling indicator
			/// </summary>
			internal uint ulPolledConnectivity;
			/// <summary>
			/// Show if the connector has informed of its orientation requirements
			/// </summary>
			internal uint ulOrientationScheme;
			/// <summary>
			/// Number of protect schemes ucMesDisplayProtectionScheme defined in the list
			/// </summary>
			internal uint ulNumOfProtectionSchemes;
			/// <summary>
			/// Bit map of interrupts if HPD detect scheme employed
			/// </summary>
			internal uint ulInterruptBitMap;
			/// <summary>
			/// Flags display output descriptor
			/// </summary>
			internal uint ulDisplayOutputDescriptorFlags;
			/// <summary>
			/// Contains protection supported 
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
			internal uint[] sDisplayProtectionScheme;
			/// <summary>
			/// Reserved for future expansion
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// Display device protection scheme structure
		/// </summary>
		internal struct DI_DISPLAYPROTECTIONSCHEME
		{
			/// <summary>
			/// Protection scheme type	<para>PROTECTIONTYPE_TYPE1 ... PROTECTIONTYPE_TYPE4 </para>
			/// </summary>
			internal uint ulProtectionType;
			/// <summary>
			/// Protection type's supported feature	<para>PROTECTIONFEATURE_TYPE1 ... PROTECTIONFEATURE_TYPE4 </para>
			/// </summary>
			internal uint ulProtectionFeature;
			/// <summary>
			/// Reserved for future expansion
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// DI_DISPLAYSUPPORTEDXDTVMODES
		/// </summary>
		internal struct DI_DISPLAYSUPPORTEDXDTVMODES
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Displaying the number of valid entries in the ucXDTVMode array
			/// </summary>
			internal uint ulNumOfXDTVModes;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
			internal uint[] ulReserved;
			/// <summary>
			/// XDTV modes merged by capabilities and panel size constraints
			/// </summary>
			private DI_XDTVMODE sXDTVMode;
		}
		/// <summary>
		/// DDDisplaySupportedXDTVModes_Tmp
		/// </summary>
		internal struct DI_DISPLAYSUPPORTEDXDTVMODES_TMP
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Displaying the number of valid entries in the ucXDTVMode array
			/// </summary>
			internal uint ulNumOfXDTVModes;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
			internal uint[] ulReserved;
			/// <summary>
			/// XDTV modes merged by capabilities and panel size constraints
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=80)]
			internal uint[] sModes;
		}
		/// <summary>
		/// Driver defined structure for adapter level configuration.
		/// </summary>
		internal struct DI_DRIVERCONFIG
		{
		    /// <summary>
		    /// Size of this DI_DRIVERCONFIG structure.
		    /// </summary>
		    internal uint ulSize;
		    /// <summary>
		    /// Flags for controller-0/1-driven configuration choice
		    /// </summary>
		    internal uint ulDrvCfgFlags;
		    /// <summary>
		    /// Flag for 2d controller configuration
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
		    internal uint[] ulControllerFlags;
		    /// <summary>
		    /// rotation angle applied to framebuffer outputs
		    /// <para> one of cases: 0, 90, 180, 270</para>
		    /// </summary>
		    internal uint ulRotationAngle;
		    /// <summary>
		    /// Reserved for internal use only.
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
		    internal uint[]	ulReserved;
		    /// <summary>
		    /// A vector determing what heads are used. If bit N is set, then controller (N+1) is
		    /// used.
		    /// </summary>
		    internal uint ulControllersVector;
		    /// <summary>
		    /// Array of vectors determining what displays are connected to each
		    /// controller that is enabled. Bit (i) of vector [head] is set if
		    /// display (i+1) should be driven by controller (head+1).
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
		    internal uint[] ulDisplaysVector;
		    /// <summary>
		    /// <para>This is a hardware independent display mode.</para>
		    /// <para>The values map directly to DEVMODES values, but this is in driver-specific structures. The values cannot</para>
		    /// <para>be given as such, so they must be tweaked by the driver. A driver-specific driver operating mode is</para>
		    /// <para>created as follows:</para>
		    /// To obtain the bits-per-pixel value ulDI_DEVMODE_INFO::ulBitsPerPixel, apply:<para/>
		    /// Case sCurrentConfig.ulBitsPerPixel of
		    /// 8: Result := DRIVERMODE_BITDEPTH_8;
		    ///    16: Result := DRIVERMODE_BITDEPTH_16;
		    ///    24: Result := DRIVERMODE_BITDEPTH_24;
		    ///    32: Result := DRIVERMODE_BITDEPTH_32;
		    /// <para>To obtain the rotation value ulDI_DEVMODE_INFO::ulRotation, apply:</para>
		    ///    Case sCurrentConfig.ulRotation of
		    ///  0: Result := DRIVERMODE_ROTATION_0;
		    ///  90: Result := DRIVERMODE_ROTATION_90;
		    ///  180: Result := DRIVERMODE_ROTATION_180;
		    ///  270: Result := DRIVERMODE_ROTATION_270;
		    /// 
		    /// Bits don't exactly map for PelsWidth and PelsHeight since driver mode ulDrvMode.usPelsWidth and
		    /// ulDrvMode.usPelsHeight cannot go as high as they can in DEVMODE's dmPelsWidth and dmPelsHeight.
		    /// Therefore, the following steps must be taken:
		    /// 
		    ///  PelsWidth := sCurrentConfig.ulPelsWidth;
		    ///  PelsHeight := sCurrentConfig.ulPelsHeight;
		    /// 
		    /// If (PelsWidth <= 15360) and (PelsHeight <= 15360) Then
		    /// Begin
		    ///    Driver_Info:ulDrvMode.usPelsWidth := PelsWidth DIV 10;
		    ///    Driver_Info:ulDrvMode.usPelsHeight := PelsHeight DIV 10;
		    ///    PelsWidth Mod 10+'*'+(PelsHeight Mod 10)) of
		    /// 0   + '*' +  0: Driver_Info.ulDrvMode.ucModeParameters := ucModeParameters or DRIVERMODE_MULT_0;
		    /// 1   + '*' +  0: Driver_Info.ulDrvMode.ucModeParameters := ucModeParameters or DRIVERMODE_MULT_X;
		    /// 0   + '*' +  1: Driver_Info.ulDrvMode.ucModeParameters := ucModeParameters or DRIVERMODE_MULT_Y;
		    /// 1   + '*' +  1: Driver_Info.ulDrvMode.ucModeParameters := ucModeParameters or DRIVERMODE_MULT_XY;
		    ///    End;
		    ///  Else
		    ///  Begin
		    ///    From the Max resolution found in the system locate the remainder of current width and height to be
		    ///    15360 at a time
		    ///  While (PelsWidth > 15360) DO
		    ///  Begin
		    ///  Driver_Info.ucModeParameters := Driver_Info.ucModeParameters or DRIVERMODE_MULT_X;
		    ///    PelsWidth := PelsWidth - 15360;
		    ///    End;
		    ///    While (PelsHeight > 15360) DO
		    ///    Begin
		    ///     Driver_Info.ucModeParameters := Driver_Info.ucModeParameters or DRIVERMODE_MULT_Y;
		    ///     PelsHeight := PelsHeight - 15360;
		    /// End;
		    /// </summary>
		    internal DI_DEVMODE_INFO sDriverMode;
		}
		/// <summary>
		/// Driver's configuration mode structure
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		internal struct DI_DRIVERMODE
		{
		    /// <summary>
		    /// Definition of preferred parameters of this mode
		    /// </summary>
		    internal ushort usModeFlags;
		    /// <summary>
		    /// Width of display mode: real value of DEVMODE_INFO::ulPelsWidth/10
		    /// (<15360)
		    /// </summary>
		    internal ushort usPelsWidth;
		    /// <summary>
		    /// Height of display mode: real value of DEVMODE_INFO_ulPelsHeight/10
		    /// (<15360)
		    /// </summary>
		    internal ushort usPelsHeight;
		    /// <summary>
		    /// Bit_Depth of display mode: DEVMODE_INFO::ulBitsPerPixel/8
		    /// <para>(0, 1, 2, 3 or 4 corresponds to 0,8,16,24 or 32 BPP)</para>
		    /// </summary>
		    internal ushort usBitsPerPixel;
		    /// <summary>
		    /// Refresh frequency of display mode (in HZ)
		    /// </summary>
		    internal ushort usDisplayFrequency;
		    /// <summary>
		    /// Shows the supported display rotation mode
		    /// </summary>
		    internal ushort usRotations;
		    /// <summary>
		    /// Reserved
		    /// </summary>
		    internal ushort usReserved1;
		    /// <summary>
		    /// Reserved
		    /// </summary>
		    internal ushort usReserved2;
		}
		/// <summary>
		/// Display device information on a controller
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		internal struct DI_DRIVER_MAP
		{
		    /// <summary>
		    /// Size of this structure
		    /// </summary>
		    internal uint   ulSize;
		    /// <summary>
		    /// Index of the controller our display device adapted to.
		    /// </summary>
		    internal byte   ucControllers;
		    /// <summary>
		    /// Reserved
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
		    internal byte[]  aucDisplayMap;
		}
		/// <summary>
		/// DI_DRIVER_MAP2
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		internal struct DI_DRIVER_MAP2
		{
		    /// <summary>
		    /// Size of this structure
		    /// </summary>
		    internal uint   ulSize;
		    /// <summary>
		    /// Index of the controller our display device adapted to.
		    /// </summary>
		    internal byte   ucControllers;
		    /// <summary>
		    /// Reserved
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
		    internal uint[]   aucDisplayMap;
		}
		/// <summary>
		/// Defines information about a single event and the display power saving methods to employ when each event occurs.
		/// </summary>
		internal struct DI_EVENTPOWERMODE
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Indicates those fields in the structure that are valid
			/// </summary>
			internal uint ulValidFields;
			/// <summary>
			/// Unique identifier for an event
			/// </summary>
			internal uint ulEventID;
			/// <summary>
			/// Event option flags supported
			/// </summary>
			internal uint ulEventFlag;
			/// <summary>
			/// Associated information with the event. Its meaning depends on the corresponding event.
			/// </summary>
			internal uint ulEventData;
			/// <summary>
			/// POWERMODE_xxx
			/// </summary>
			internal uint ulPowerMode;
			/// <summary>
			/// Valid power modes of this event in OSPOWERMODESTATE_xxx definitions
			/// Bits are combined to show valid powermode options for this event.
			/// </summary>
			internal uint ulValidPowerModes;
			/// <summary>
			/// Recommended power modes of this event in OSPOWERMODESTATE_xxx definitions.<para/>
			/// Must be a subset of ulValidPowerModes.
			/// </summary>
			internal uint ulDefaultPowerModes;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=26)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// DI_EVENTSPOWERMODECAPS
		/// </summary>
		internal struct DI_EVENTSPOWERMODECAPS
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Which of the below fields are valid. Allows for backwards compatibility
			/// </summary>
			internal uint ulValidFields;
			/// <summary>
			/// see POWERFEATUREFLAG_xxx definitions
			/// </summary>
			internal uint ulEventCaps;
			/// <summary>
			/// Reserved
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=31)]
			internal uint[] ulReserved;
		}
		/// <summary>
		/// DI_EVENTSPOWERMODEINDEX
		/// </summary>
		internal struct DI_EVENTSPOWERMODEINDEX
		{
			/// <summary>
			/// Event power mode index
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
			internal uint[] ulIndex;
		}
		/// <summary>
		/// DI_EVENTSPOWERMODEINFOEVERYTHING
		/// </summary>
		internal struct DI_EVENTSPOWERMODEINFOEVERYTHING
		{
			/// <summary>
			/// Size of this structure
			/// </summary>
			internal uint ulSize;
			/// <summary>
			/// Event index
			/// </summary>
			internal uint ulTriggerEventID;
			/// <summary>
			/// sEventPowerMode
			/// </summary>
			internal DI_EVENTPOWERMODE sEventPowerMode0;
			/// <summary>
			/// Event power mode
			/// </summary>
			internal DI_EVENTPOWERMODE sEventPowerMode1;
			/// <summary>
			/// Event power mode
			/// </summary>
			internal DI_EVENTPOWERMODE sEventPowerMode2;
		}
		/// <summary>
		/// The unit of frame rate, in fraction
		/// </summary>
		internal struct DI_FRACTIONAL_NUMBER
		{
			/// <summary>
			/// Numerator
			/// </summary>
			internal uint ulNumerator;
			/// <summary>
			/// Denominator
			/// </summary>
			internal uint ulDenominator;
		}
		#endregion Structures

		#endregion Nested Types
	}
}

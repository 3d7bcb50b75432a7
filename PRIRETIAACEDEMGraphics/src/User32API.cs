	/*
	 * Collects user32 P/Invoke declarations and Win32 constants for enumerating display devices
	 * and their modes, changing display settings, and handling windows, focus and messages.
	 * Display work flows through DEVMODE and DISPLAY_DEVICE. A caller lists adapters or monitors
	 * with EnumDisplayDevices and reads a mode with EnumDisplaySettings(Ex). It then edits fields,
	 * marks them in dmFields, and applies them with ChangeDisplaySettings(Ex). Several devices can
	 * be staged with CDS_NORESET and committed by a final call. Both structs need their size field
	 * set before any call.
	 */
	using System;
	using System.Runtime.InteropServices;

	public abstract partial class User32API
	{
			#region Structures

			/// <summary>
			/// CharSet Ansi matches the default ANSI entry points, so each string is 32 single-byte
			/// characters. dmSize must be set to Marshal.SizeOf(typeof(DEVMODE)) before
			/// EnumDisplaySettings. The layout uses the display branch of the native union, with
			/// position, orientation and fixed output where printer fields would sit.
			/// </summary>
			[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
			public struct DEVMODE 
			{
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]         
				internal string dmDeviceName;     
				internal Int16 dmSpecVersion;     
				internal Int16 dmDriverVersion;     
				internal Int16 dmSize;     
				internal Int16 dmDriverExtra;     
				internal Int32 dmFields;     
				/// <summary>
				/// Desktop coordinates of the device's top-left corner. They are honoured only when
				/// DM_POSITION is set in dmFields.
				/// </summary>
				internal Int32 dmPositionX;
				internal Int32 dmPositionY;
				/// <summary>
				/// Takes DMDO_* values and is honoured with DM_DISPLAYORIENTATION. A 90 or 270
				/// degree turn also needs width and height swapped: for example, 1024x768 at
				/// DMDO_DEFAULT becomes 768x1024 at DMDO_90.
				/// </summary>
				internal Int32 dmDisplayOrientation;     
				internal Int32 dmDisplayFixedOutput;     
				internal Int16 dmColor;     
				internal Int16 dmDuplex;     
				internal Int16 dmYResolution;     
				internal Int16 dmTTOption;     
				internal Int16 dmCollate;     
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]         
				internal string dmFormName;     
				internal Int16 dmLogPixels;    
				/// <summary>
				/// Colour depth in bits per pixel, applied only with DM_BITSPERPEL in dmFields.
				/// </summary>
				internal Int16 dmBitsPerPel;     
				internal Int32 dmPelsWidth;   
				internal Int32 dmPelsHeight;   
				/// <summary>
				/// dmDisplayFlags takes bits such as DM_INTERLACED and DMDISPLAYFLAGS_TEXTMODE.
				/// dmDisplayFrequency is the refresh rate in hertz.
				/// </summary>
				internal Int32 dmDisplayFlags;
				internal Int32 dmDisplayFrequency; 
				internal Int32 dmICMMethod;
				internal Int32 dmICMIntent;
				internal Int32 dmMediaType;
				internal Int32 dmDitherType;
				internal Int32 dmReserved1;
				internal Int32 dmReserved2;
				/// <summary>
				/// The panning fields are the last members, so the size reported in dmSize ends
				/// here.
				/// </summary>
				internal Int32 dmPanningWidth;
				internal Int32 dmPanningHeight;  
			} 

			/// <summary>
			/// cb must be set to Marshal.SizeOf of this struct before EnumDisplayDevices. With a
			/// null device name the call lists adapters. Passing an adapter's DeviceName instead
			/// lists the monitors on it.
			/// </summary>
			public struct DISPLAY_DEVICE
			{
				internal int cb;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
				internal string DeviceName;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
				internal string DeviceString;
				/// <summary>
				/// Tested against the DISPLAY_DEVICE_* masks. For example, StateFlags 0x5 means
				/// attached to the desktop and primary.
				/// </summary>
				internal int StateFlags;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
				internal string DeviceID;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
				internal string DeviceKey;
			}
			#endregion
  
			#region Constants

			#region ResetDisplaySettings parameters

			/// <summary>
			/// Passed as modeNum to EnumDisplaySettings(Ex) to read the active mode or the mode
			/// stored in the registry. Non-negative values instead index the supported modes from 0
			/// until the call returns 0.
			/// </summary>
			internal const int ENUM_CURRENT_SETTINGS			= -1;
			internal const int ENUM_REGISTRY_SETTINGS			= -2;

			/// <summary>
			/// Makes a change persist. CDS_TEST only checks whether the mode would be accepted,
			/// without applying it.
			/// </summary>
			internal const int CDS_UPDATEREGISTRY				= 1;

			internal const int CDS_TEST							= 2;

			/// <summary>
			/// Return codes of ChangeDisplaySettings(Ex). RESTART means the change takes effect
			/// only after a reboot, and negative values are failures.
			/// </summary>
			internal const int DISP_CHANGE_SUCCESSFUL			= 0;

			internal const int DISP_CHANGE_RESTART				= 1;

			internal const int DISP_CHANGE_FAILED				= -1;

			internal const int DMDISPLAYFLAGS_TEXTMODE			= 4;

			/// <summary>
			/// CDS_NORESET combined with CDS_UPDATEREGISTRY stores a device's settings without
			/// applying them. A later ChangeDisplaySettingsEx with a null device and IntPtr.Zero
			/// mode applies all staged changes, which is why the IntPtr overloads exist.
			/// </summary>
			internal const int CDS_RESET						= 0x40000000;

			internal const int CDS_NORESET						= 0x10000000;

			/// <summary>
			/// The new primary must be placed at position (0,0), and the other devices are
			/// positioned relative to it.
			/// </summary>
			internal const int CDS_SET_PRIMARY					= 0x00000010;

			/// <summary>
			/// Flags for the last argument of EnumDisplaySettingsEx. RAWMODE also lists modes the
			/// monitor may not support, and ROTATEDMODE includes modes in every orientation.
			/// </summary>
			internal const int EDS_RAWMODE						= 0x00000002; 
			internal const int EDS_ROTATEDMODE					= 0x00000004;

			/// <summary>
			/// Returned when the requested DEVMODE combination is not supported.
			/// </summary>
			internal const int DISP_CHANGE_BADMODE				= -2;

			#endregion

			#region EnumDisplayDevices parameters

			/// <summary>
			/// Bit masks over DISPLAY_DEVICE.StateFlags; several can be set at once.
			/// </summary>
			internal const int DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x00000001;
			internal const int DISPLAY_DEVICE_MULTI_DRIVER		= 0x00000002;
			internal const int DISPLAY_DEVICE_PRIMARY_DEVICE	= 0x00000004;
			internal const int DISPLAY_DEVICE_MIRRORING_DRIVER	= 0x00000008;
			internal const int DISPLAY_DEVICE_VGA_COMPATIBLE	= 0x00000010;
			internal const int DISPLAY_DEVICE_REMOVABLE			= 0x00000020;
			internal const int DISPLAY_DEVICE_MODESPRUNED		= 0x08000000;
			/// <summary>
			/// Set for a device on a remote session rather than local hardware.
			/// </summary>
			internal const int DISPLAY_DEVICE_REMOTE			= 0x04000000;

			// XPe introduced notions of virtual and current display devices
			// virtual device is the one which is currently disconnected (e.g. monitor is turned off )
			// current device is the one that is connected
			// the reason we need two flags is that (currently there is no way) for the user/shell
			// to make a distinction between these two cases. In last scenario for example if a device is
			// disabled we may want to move the cursor away into another device or make it totally invisible
			internal const int DISPLAY_DEVICE_DISCONNECT		= 0x02000000;

			#endregion

			#region dmFields params

			/// <summary>
			/// Each set bit tells the display calls which DEVMODE members to honour; unmarked
			/// members are ignored.
			/// </summary>
			internal const int DM_ORIENTATION					= 1;
			internal const int DM_PAPERSIZE						= 2;
			internal const int DM_PAPERLENGTH					= 4;
			internal const int DM_PAPERWIDTH					= 8;
			internal const int DM_SCALE							= 16;
			/// <summary>
			/// This flag belongs to dmDisplayFlags rather than dmFields, so sharing the value 2
			/// with DM_PAPERSIZE does not conflict.
			/// </summary>
			internal const int DM_INTERLACED					= 2;
			internal const int DM_POSITION						= 32;
			internal const int DM_NUP							= 64;
			internal const int DM_DISPLAYORIENTATION			= 128;
			internal const int DM_COPIES						= 256;
			internal const int DM_DEFAULTSOURCE					= 512;
			internal const int DM_PRINTQUALITY					= 1024;
			internal const int DM_COLOR							= 2048;
			internal const int DM_DUPLEX						= 4096;
			internal const int DM_YRESOLUTION					= 8192;
			internal const int DM_TTOPTION						= 16384;
			internal const int DM_COLLATE						= 32768;
			internal const int DM_FORMNAME						= 65536;
			internal const int DM_LOGPIXELS						= 131072;
			/// <summary>
			/// Changing resolution and depth together sets dmFields to DM_PELSWIDTH | DM_PELSHEIGHT
			/// | DM_BITSPERPEL, which is 524288 + 1048576 + 262144 = 1835008 (0x1C0000).
			/// </summary>
			internal const int DM_BITSPERPEL					= 262144;
			internal const int DM_PELSWIDTH						= 524288;
			internal const int DM_PELSHEIGHT					= 1048576;
			internal const int DM_DISPLAYFLAGS					= 2097152;
			internal const int DM_DISPLAYFREQUENCY				= 4194304;
			internal const int DM_ICMMETHOD						= 8388608;
			internal const int DM_ICMINTENT						= 16777216;
			internal const int DM_MEDIATYPE						= 33554432;
			internal const int DM_DITHERTYPE					= 67108864;
			internal const int DM_PANNINGWIDTH					= 134217728;
			internal const int DM_PANNINGHEIGHT					= 268435456;

			#endregion

			#region dmDisplayOrientation params

			/// <summary>
			/// Rotation steps in 90-degree increments. For example, 1280x1024 at DMDO_DEFAULT needs
			/// 1024x1280 at DMDO_90 or DMDO_270.
			/// </summary>
			internal const int DMDO_DEFAULT						= 0;
			internal const int DMDO_90							= 1;
			internal const int DMDO_180							= 2;
			internal const int DMDO_270							= 3;

			#endregion

            #region Windows Messaging
            // Window messages

            internal const int WM_ACTIVATE = 0x0006;
            internal const int WM_SETFOCUS = 0x0007;
            internal const int WM_KILLFOCUS = 0x0008;
            internal const int WM_CLOSE = 0x0010;
            internal const int WM_QUIT = 0x0012;
            internal const int WM_DESTROY = 0x0002;
            internal const int WM_USER = 0x400;

            internal const int WM_HOTKEY = 0x0312;
            /// <summary>
            /// Sent after a display mode change. wParam carries bits per pixel, and lParam packs
            /// width in the low word and height in the high word.
            /// </summary>
            internal const int WM_DISPLAYCHANGE = 0x007E;
            internal const int WM_WININICHANGE = 0x001A;
            /// <summary>
            /// Shares 0x001A with WM_WININICHANGE; both names refer to one message.
            /// </summary>
            internal const int WM_SETTINGCHANGE = 0x001A;

            // mouse messages 
            internal const int WM_MOUSEFIRST = 0x0200;
            /// <summary>
            /// Equal to WM_MOUSEFIRST, so the mouse range starts with the move message.
            /// </summary>
            internal const int WM_MOUSEMOVE = 0x0200;
            internal const int WM_LBUTTONDOWN = 0x0201;
            internal const int WM_LBUTTONUP = 0x0202;
            internal const int WM_LBUTTONDBLCLK = 0x0203;
            internal const int WM_RBUTTONDOWN = 0x0204;
            internal const int WM_RBUTTONUP = 0x0205;
            internal const int WM_RBUTTONDBLCLK = 0x0206;
            internal const int WM_MBUTTONDOWN = 0x0207;
            internal const int WM_MBUTTONUP = 0x0208;
            internal const int WM_MBUTTONDBLCLK = 0x0209;

            #region WM_ACTIVE params
            /// <summary>
            /// Low word of WM_ACTIVATE's wParam. It distinguishes deactivation from activation by
            /// keyboard or by mouse click.
            /// </summary>
            internal const int WA_INACTIVE = 0;
            internal const int WA_ACTIVE = 1;
            internal const int WA_CLICKACTIVE = 2;
            #endregion

            #region WM_MOUSEMOVE params
            /// <summary>
            /// Bits in the wParam of mouse messages telling which buttons and modifier keys were
            /// down; they combine freely.
            /// </summary>
            internal const int MK_LBUTTON = 0x0001;
            internal const int MK_RBUTTON = 0x0002;
            internal const int MK_SHIFT = 0x0004;
            internal const int MK_CONTROL = 0x0008;
            internal const int MK_MBUTTON = 0x0010;
            #endregion

			#endregion // Windows Messaging

            #region RedrawWindow Flags
            /// <summary>
            /// The flags combine. For example, RDW_INVALIDATE | RDW_ALLCHILDREN | RDW_UPDATENOW =
            /// 0x0181 repaints a window and its children at once.
            /// </summary>
            internal const int RDW_INVALIDATE = 0x0001;
            internal const int RDW_INTERNALPAINT = 0x0002;
            internal const int RDW_ERASE = 0x0004;
            internal const int RDW_VALIDATE = 0x0008;
            internal const int RDW_NOINTERNALPAINT = 0x0010;
            internal const int RDW_NOERASE = 0x0020;
            internal const int RDW_NOCHILDREN = 0x0040;
            internal const int RDW_ALLCHILDREN = 0x0080;
            internal const int RDW_UPDATENOW = 0x0100;
            internal const int RDW_ERASENOW = 0x0200;
            internal const int RDW_FRAME = 0x0400;
            internal const int RDW_NOFRAME = 0x0800;
            #endregion

			#region System Parameters

			// Flags for SystemParametersInfo - the SPI_etc are indices into an array.

			internal const uint  SPI_GETBEEP = 1;
			/// <summary>
			/// GET actions write their result through lpvParam, while SET actions take the new
			/// value in uParam.
			/// </summary>
			internal const uint  SPI_SETBEEP = 2;
			internal const uint  SPI_GETMOUSE = 3;
			internal const uint  SPI_SETMOUSE = 4;
			internal const uint  SPI_GETBORDER = 5;
			internal const uint  SPI_SETBORDER = 6;
			internal const uint  SPI_GETKEYBOARDSPEED = 10;
			internal const uint  SPI_SETKEYBOARDSPEED = 11;
			internal const uint  SPI_LANGDRIVER = 12;
			internal const uint  SPI_ICONHORIZONTALSPACING = 13;
			internal const uint  SPI_GETSCREENSAVETIMEOUT = 14;
			internal const uint  SPI_SETSCREENSAVETIMEOUT = 15;
			internal const uint  SPI_GETSCREENSAVEACTIVE = 16;
			internal const uint  SPI_SETSCREENSAVEACTIVE = 17;
			internal const uint  SPI_GETGRIDGRANULARITY = 18;
			internal const uint  SPI_SETGRIDGRANULARITY = 19;
			internal const uint  SPI_SETDESKWALLPAPER = 20;
			internal const uint  SPI_SETDESKPATTERN = 21;
			internal const uint  SPI_GETKEYBOARDDELAY = 22;
			internal const uint  SPI_SETKEYBOARDDELAY = 23;
			internal const uint  SPI_ICONVERTICALSPACING = 24;
			internal const uint  SPI_GETICONTITLEWRAP = 25;
			internal const uint  SPI_SETICONTITLEWRAP = 26;
			internal const uint  SPI_GETMENUDROPALIGNMENT = 27;
			internal const uint  SPI_SETMENUDROPALIGNMENT = 28;
			internal const uint  SPI_SETDOUBLECLKWIDTH = 29;
			internal const uint  SPI_SETDOUBLECLKHEIGHT = 30;
			internal const uint  SPI_GETICONTITLELOGFONT = 31;
			internal const uint  SPI_SETDOUBLECLICKTIME = 32;
			internal const uint  SPI_SETMOUSEBUTTONSWAP = 33;
			internal const uint  SPI_SETICONTITLELOGFONT = 34;
			internal const uint  SPI_GETFASTTASKSWITCH = 35;
			internal const uint  SPI_SETFASTTASKSWITCH = 36;

			/// <summary>
			/// Passed as fuWinIni. Combining both flags (0x0003) persists the change and notifies
			/// running windows.
			/// </summary>
			internal const uint  SPIF_UPDATEINIFILE = 0x0001; // writes to the registry
			internal const uint  SPIF_SENDWININICHANGE = 0x0002; // sends WM_WININICHANGE message to all windows

			#endregion

			#region OSModeInfo Default Values

			/// <summary>
			/// An area of the default 640 width placed at X = -640 ends exactly at X = 0, just left
			/// of a display at the origin.
			/// </summary>
			internal const int OSMODEINFOXPOS_DEFAULT			= -640;
			internal const int OSMODEINFOYPOS_DEFAULT			= 0;
			internal const int OSMODEINFOXRES_DEFAULT			= 640;
			internal const int OSMODEINFOYRES_DEFAULT			= 480;
			/// <summary>
			/// Alternative default resolution of 800x600 alongside the 640x480 pair.
			/// </summary>
			internal const int OSMODEINFOXRES_DEFAULT800		= 800;
			internal const int OSMODEINFOYRES_DEFAULT600		= 600;
			internal const int OSMODEINFOREFRESHRATE_DEFAULT	= 60;
			internal const int OSMODEINFOCOLOURDEPTH_DEFAULT	= 8;
			/// <summary>
			/// Alternative default colour depths, from 8 up to 32 bits per pixel.
			/// </summary>
			internal const int OSMODEINFOCOLOURDEPTH_DEFAULT16	= 16;
			internal const int OSMODEINFOCOLOURDEPTH_DEFAULT32	= 32;
			internal const int OSMODEINFOORIENTATION_DEFAULT	= 0;
			internal const int OSMODEFLAG_DEFAULT				= 0;

			#endregion

			#region ShowWindow parameters

			// ShowWindow() Commands
			internal const int SW_HIDE					= 0;
			internal const int SW_SHOWNORMAL			= 1;
			/// <summary>
			/// Several commands share values, such as SW_NORMAL with SW_SHOWNORMAL and SW_MAXIMIZE
			/// with SW_SHOWMAXIMIZED. SW_MAX marks the highest command, 11.
			/// </summary>
			internal const int SW_NORMAL				= 1;
			internal const int SW_SHOWMINIMIZED			= 2;
			internal const int SW_SHOWMAXIMIZED			= 3;
			internal const int SW_MAXIMIZE				= 3;
			internal const int SW_SHOWNOACTIVATE		= 4;
			internal const int SW_SHOW					= 5;
			internal const int SW_MINIMIZE				= 6;
			internal const int SW_SHOWMINNOACTIVE		= 7;
			internal const int SW_SHOWNA				= 8;
			internal const int SW_RESTORE				= 9;
			internal const int SW_SHOWDEFAULT			= 10;
			internal const int SW_FORCEMINIMIZE			= 11;
			internal const int SW_MAX					= 11;

			#endregion

			#region SetWindowLong / GetWindowLong

			/// <summary>
			/// Negative offsets passed as nIndex to GetWindowLong and SetWindowLong select a window
			/// attribute rather than extra window bytes.
			/// </summary>
			internal const int GWL_WNDPROC				= (-4);
			internal const int GWL_HINSTANCE			= (-6);
			internal const int GWL_HWNDPARENT			= (-8);
			internal const int GWL_STYLE				= (-16);
			internal const int GWL_EXSTYLE				= (-20);
			internal const int GWL_USERDATA				= (-21);
			internal const int GWL_ID					= (-12);

			#endregion

			#region WindowsStyle

			internal const int WS_OVERLAPPED				= unchecked(0); 
			/// <summary>
			/// Kept as uint because 0x80000000 does not fit in int; the other styles use unchecked
			/// casts to stay int.
			/// </summary>
			internal const uint WS_POPUP					= 0x80000000;
			internal const int WS_CHILD						= unchecked((int)0x40000000); 
			internal const int WS_MINIMIZE					= unchecked((int)0x20000000); 
			internal const int WS_VISIBLE					= unchecked((int)0x10000000); 
			internal const int WS_DISABLED					= unchecked((int)0x08000000); 
			internal const int WS_CLIPSIBLINGS				= unchecked((int)0x04000000); 
			internal const int WS_CLIPCHILDREN				= unchecked((int)0x02000000); 
			internal const int WS_MAXIMIZE					= unchecked((int)0x01000000); 
			internal const int WS_CAPTION					= unchecked((int)0x00C00000);	// WS_BORDER | WS_DLGFRAME   
			internal const int WS_BORDER					= unchecked((int)0x00800000); 
			internal const int WS_DLGFRAME					= unchecked((int)0x00400000); 
			internal const int WS_VSCROLL					= unchecked((int)0x00200000); 
			internal const int WS_HSCROLL					= unchecked((int)0x00100000); 
			internal const int WS_SYSMENU					= unchecked((int)0x00080000); 
			internal const int WS_THICKFRAME				= unchecked((int)0x00040000); 
			internal const int WS_GROUP						= unchecked((int)0x00020000); 
			internal const int WS_TABSTOP					= unchecked((int)0x00010000); 

			/// <summary>
			/// These share values with WS_GROUP and WS_TABSTOP. They act as box flags on windows
			/// with a system menu and as group or tab flags on dialog controls.
			/// </summary>
			internal const int WS_MINIMIZEBOX				= unchecked((int)0x00020000); 
			internal const int WS_MAXIMIZEBOX				= unchecked((int)0x00010000); 

			internal const int WS_TILED						= WS_OVERLAPPED; 
			internal const int WS_ICONIC					= WS_MINIMIZE; 
			internal const int WS_SIZEBOX					= WS_THICKFRAME; 

			/// <summary>
			/// C# constants may refer to ones declared later in the class, so using
			/// WS_OVERLAPPEDWINDOW here is valid.
			/// </summary>
			internal const int WS_TILEDWINDOW				= WS_OVERLAPPEDWINDOW; 

			#endregion

            /// <summary>
            /// Index for GetSystemMetrics; a nonzero result means the process runs in a remote
            /// session.
            /// </summary>
            internal const int SM_REMOTESESSION             = 0x1000;        
			/// <summary>
			/// Works out to 0x00CF0000: the caption, system menu, thick frame and both boxes, over
			/// a zero overlapped base.
			/// </summary>
			internal const int WS_OVERLAPPEDWINDOW			= unchecked((int)(WS_OVERLAPPED	| WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX)); 
			internal const int WS_CHILDWINDOW				= unchecked((int)(WS_CHILD )); 
			#endregion


			#region DLL Imports

			/// <summary>
			/// Window, focus and input calls. Several take or return raw handles as IntPtr, with
			/// IntPtr.Zero meaning none.
			/// </summary>
			[DllImport( "user32.dll", EntryPoint="GetActiveWindow" )]
			internal static extern IntPtr GetActiveWindow();

			[DllImport( "user32.dll", EntryPoint="SetActiveWindow" )]
			internal static extern IntPtr SetActiveWindow( IntPtr hWnd );

			[DllImport( "user32.dll", EntryPoint="GetForegroundWindow" )]
			internal static extern IntPtr GetForegroundWindow();

			/// <summary>
			/// Returns the owning thread ID in the IntPtr. Passing IntPtr.Zero for ProcessId skips
			/// the process ID output.
			/// </summary>
			[DllImport( "user32.dll", EntryPoint="GetWindowThreadProcessId" )]
			internal static extern IntPtr GetWindowThreadProcessId( IntPtr hWnd, IntPtr ProcessId ); 

			/// <summary>
			/// Joining another thread's input queue with fAttach nonzero lets SetFocus or
			/// SetForegroundWindow act across threads. A second call with 0 detaches.
			/// </summary>
			[DllImport( "user32.dll", EntryPoint="AttachThreadInput" )]
			internal static extern IntPtr AttachThreadInput( IntPtr idAttach, IntPtr idAttachTo, int fAttach );

			[DllImport( "user32.dll", EntryPoint="SetFocus" )]
			internal static extern IntPtr SetFocus( IntPtr hWnd );

			[DllImport( "user32.dll", EntryPoint="GetFocus" )]
			internal static extern  IntPtr GetFocus(); 

			/// <summary>
			/// Returns the previous value, so a caller can restore it later.
			/// </summary>
			[DllImport( "user32.dll", EntryPoint="SetWindowLong" )]
			internal static extern int SetWindowLong( IntPtr hWnd, int nIndex, int dwNewLong ); 

			[DllImport( "user32.dll", EntryPoint="GetWindowLong" )]
			internal static extern int GetWindowLong( IntPtr hWnd, int nIndex ); 

			[DllImport("user32.dll", EntryPoint="SetClassLong")]
			internal static extern int SetClassLong( IntPtr hWnd, int nIndex, int dwNewLong );

			[DllImport("user32.dll", EntryPoint="GetClassLong")]
			internal static extern int GetClassLong( IntPtr hWnd, int nIndex );

			[DllImport( "user32.dll", EntryPoint="UpdateWindow" )]
			internal static extern bool UpdateWindow( IntPtr hWnd ); 

			/// <summary>
			/// Each DC from GetDC must be released with ReleaseDC on the same hWnd.
			/// </summary>
			[DllImport( "user32.dll", EntryPoint="GetDC" )]
			internal static extern IntPtr GetDC( IntPtr hWnd );

			[DllImport( "user32.dll", EntryPoint="ReleaseDC" )]
			internal static extern int ReleaseDC( IntPtr hWnd, IntPtr hDC );

			[DllImport( "user32.dll", EntryPoint="GetDesktopWindow" )]
			internal static extern System.IntPtr GetDesktopWindow();

			/// <summary>
			/// Returns nonzero on success. A null deviceName reads the display the calling thread
			/// runs on.
			/// </summary>
			[DllImport("user32.dll", EntryPoint = "EnumDisplaySettings")]
			internal static extern Int32 EnumDisplaySettings( string deviceName, Int32 modeNum, ref DEVMODE devMode );

			[DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsEx")]
			internal static extern Int32 EnumDisplaySettingsEx( string deviceName, Int32 modeNum, ref DEVMODE devMode, int flag );

			/// <summary>
			/// The ref overload changes the primary display. The IntPtr overload with IntPtr.Zero
			/// and flags 0 returns to the mode stored in the registry.
			/// </summary>
			[DllImport("user32.dll", EntryPoint = "ChangeDisplaySettings")]
			internal static extern Int32 ChangeDisplaySettings(ref DEVMODE devMode, Int32 flags);

			[DllImport("user32.dll", EntryPoint = "ChangeDisplaySettings")]
			internal static extern Int32 ChangeDisplaySettings(IntPtr devMode , Int32 flags);

			/// <summary>
			/// deviceName takes DISPLAY_DEVICE.DeviceName of an adapter, so that one display is
			/// changed.
			/// </summary>
			[DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsEx")]
			internal static extern Int32 ChangeDisplaySettingsEx( string deviceName, ref DEVMODE devMode, IntPtr hWnd, Int32 flags, IntPtr lParam );

			[DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsEx")]
			internal static extern Int32 ChangeDisplaySettingsEx( string deviceName, IntPtr devMode, IntPtr hWnd, Int32 flags, IntPtr lParam );

            /// <summary>
            /// Callers iterate deviceNum from 0 until the call returns false; gaps in attached
            /// devices still occupy indices.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "EnumDisplayDevices")]
            internal static extern bool EnumDisplayDevices(string deviceName, int deviceNum, ref DISPLAY_DEVICE displayDevice, int flags);

			/// <summary>
			/// Returns 0 when no window matches; a null argument matches any class or title.
			/// </summary>
			[DllImport("User32.dll", EntryPoint = "FindWindow")]
			internal static extern int FindWindow(string lpClassName, string lpWindowName);

			/// <summary>
			/// A zero hwndChildAfter starts the search at the first child of hwndParent.
			/// </summary>
			[DllImport("User32.dll", EntryPoint = "FindWindowEx")]
			internal static extern IntPtr FindWindowEx(IntPtr hwndParent, int hwndChildAfter, string lpClassName, string lpWindowName);

			[DllImport("User32.dll", EntryPoint = "ShowWindow")]
			internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

			[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
			internal static extern bool SetForegroundWindow(IntPtr hWnd);

			/// <summary>
			/// PostMessage queues the message and returns at once, while SendMessage waits until
			/// the target window has processed it.
			/// </summary>
			[DllImport("User32.Dll", EntryPoint = "PostMessage")]
            internal static extern IntPtr PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

			[DllImport("User32.Dll", EntryPoint = "SendMessage")]
            internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

			[DllImport("User32.Dll", EntryPoint = "GetParent")]
			internal static extern IntPtr GetParent(IntPtr hWnd);

			/// <summary>
			/// Returns the previous parent, or IntPtr.Zero on failure.
			/// </summary>
			[DllImport("User32.Dll", EntryPoint = "SetParent")]
			internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

			/// <summary>
			/// IntPtr.Zero for both the rectangle and the region applies the flags to the whole
			/// window.
			/// </summary>
			[DllImport("User32.Dll")]
            internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);

			/// <summary>
			/// lpvParam as ref uint fits only actions that read or write a single 32-bit value.
			/// </summary>
			[DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
			internal static extern bool SystemParametersInfo(uint uAction, uint uParam,  ref uint lpvParam, uint fuWinIni);

            /// <summary>
            /// Takes SM_* indices such as SM_REMOTESESSION and returns the metric or flag as an
            /// int.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
            internal static extern Int32 GetSystemMetrics(Int32 nIndex);
			#endregion

	}

namespace PRIRETIA.ACE.DEM.Graphics
{
    // Names the VA callers use for the escape codes and values declared in Gdi32APIVA.cs.
    internal abstract partial class Gdi32APIVA
    {
        internal enum EscapeConstants : uint
        {
            CWDDE_GET_MMACE_INFO = CWDDEVA_GETMMACEINFO,
            CWDDE_SET_MMACE_DATA = CWDDEVA_SETMMACEINPUT,
            CWDDE_GET_VIDEO_CAPABILITIES = CWDDEVA_GETVIDEOCAPS,
        }

        internal enum RETURNVALUE
        {
            VA_Api_Success = (int)CWDDEVA_OK,
        }

        internal enum GraphicsStatusVA
        {
            // The -1 that DEMToADLCall.DoOneDriverCall returns when the call itself fails.
            STATUS_COMMAND_FAILED = -1,
        }

        // Both are the MMACECOMPONENT written into the command's mmaceFlag.
        internal enum VAGETCOMMAND
        {
            MMACE_SCALER_GET_ADJUSTINFO = (int)MMACECOMPONENT.MMACE_ADJUSTMENT,
            MMACE_DEINT_GETINFO = (int)MMACECOMPONENT.MMACE_DEINTERLACING,
        }

        internal enum VASETCOMMAND
        {
            MMACE_SCALER_SET_ADJUSTINPUT = (int)MMACECOMPONENT.MMACE_ADJUSTMENT,
            MMACE_DEINT_SET_DEINTINPUT = (int)MMACECOMPONENT.MMACE_DEINTERLACING,
            MMACE_VIDEO_SET_CONTROL = (int)MMACECOMPONENT.MMACE_VIDEO_DATA,
        }
    }
}

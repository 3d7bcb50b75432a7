// Namespaces that the given files import, and the small types they name there.
global using Demdrv = PRIRETIA.ACE.DEM.Graphics;

using System.Diagnostics;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Declares no members; it only makes the name resolve as a type in this namespace.
    /// </summary>
    internal static class DemStructsI0811
    {
    }

    // Return codes of the driver dump (CIDRIVERDUMP.ulRetCode); the value is a free choice.
    internal enum CIDRIVERDUMP_RETCODE : uint
    {
        DUMP_NEEDCONFIRM = 1,
    }
}

namespace PRIRETIA.ACE.DEM.Graphics.Common
{
    /// <summary>
    /// Code in Common that names Gdi32APIVA binds to this empty subclass rather than to its
    /// same-named base in the parent namespace.
    /// </summary>
    internal abstract class Gdi32APIVA : PRIRETIA.ACE.DEM.Graphics.Gdi32APIVA
    {
    }
}

namespace PRIRETIA.ACE.DEM.Graphics.I1011
{
    internal abstract class Gdi32APIDI : PRIRETIA.ACE.DEM.Graphics.Gdi32APIDI
    {
    }

    /// <summary>
    /// As with the class above, this makes Gdi32API in I1011 resolve to the parent namespace's
    /// class through an empty subclass.
    /// </summary>
    internal abstract class Gdi32API : PRIRETIA.ACE.DEM.Graphics.Gdi32API
    {
    }
}

namespace PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared
{
    /// <summary>
    /// A value type, so assignments copy it, and all three fields start at zero.
    /// </summary>
    public struct Links
    {
        public int Manner;
        public int ControllerIndexFirst;
        public int ControllerIndexSecond;
    }
}

namespace PRIRETIA.DEM.Diagnostic
{
    internal static class TraceEventFactory
    {
        /// <summary>
        /// Each call returns a new TraceSource named by joining the two parts with a dot, so "DEM"
        /// and "Graphics" give "DEM.Graphics"; concatenation treats a null part as empty.
        /// </summary>
        internal static TraceSource CreateTraceSource(string componentName, string sourceName)
        {
            return new TraceSource(componentName + "." + sourceName);
        }
    }
}

namespace PRIRETIA.ACE.ADL.Foundation { }
namespace PRIRETIA.ACE.CcAPIStru.CcAPIStruct { }
namespace PRIRETIA.ACE.Common { }
namespace PRIRETIA.ACE.DEM.ApiTracing { }
namespace PRIRETIA.ACE.DEM.Graphics.ADLAPI { }
namespace PRIRETIA.ACE.DEM.Graphics.Gdi32API_I0601 { }
namespace PRIRETIA.ACE.DEM.Graphics.OD8 { }
namespace PRIRETIA.ACE.DEM.Graphics.XML { }
namespace PRIRETIA.ACE.DEM.GraphicsDI { }
namespace PRIRETIA.ACE.Foundation { }
namespace PRIRETIA.ACE.Gdi32API { }
namespace PRIRETIA.ACE.Gdi32APIStruVA { }
namespace PRIRETIA.ACE.Logger { }
namespace PRIRETIA.ADL { }
namespace ACE.Graphics.ADLApplication { }
namespace ADL.Foundation { }
namespace ADL_SDK { }
namespace DEM.Foundation { }
namespace DEM.Logger { }
namespace DEM.LogicalAdapter { }
namespace Displays.DemEscapes { }

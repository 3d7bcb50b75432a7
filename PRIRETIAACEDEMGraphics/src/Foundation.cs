/*
 * IDEM exposes a Name and turns a features string into an IDEMI.
 */
namespace PRIRETIA.ACE.DEM.Foundation
{
    public interface IDEM
    {
        string Name { get; }
        IDEMI GetIDEMI(string demSupportedFeaturesString);
    }

    public interface IDEMI
    {
    }

    public class Misc
    {
    }
}

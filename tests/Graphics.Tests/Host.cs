using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;

// How the host reaches a feature: GetIDEMI with the full name of the feature's interface.
static class Host
{
    public static T Feature<T>(IDEM dem) where T : class
    {
        return (T)dem.GetIDEMI(typeof(T).FullName);
    }

    public static T Feature<T>() where T : class
    {
        return Feature<T>(new ATIDEMGX());
    }
}

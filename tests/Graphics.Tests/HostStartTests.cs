using System;
using System.Linq;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;
using Xunit;

// The host's start: it creates ATIDEMGX and asks GetIDEMI for feature objects by interface name.
public class HostStartTests
{
    [Fact]
    public void StartsAndEnumeratesTheStandInsAdapter()
    {
        FakeDevice.Load();
        IDEM dem = new ATIDEMGX();
        var info = Host.Feature<IDEMPRIRETIAAdapterInfo_0601>(dem);
        // The stand-in's adapter drives two displays: one DEM adapter each, and no third one.
        Assert.True(info.GetPRIRETIADriverActive(0));
        Assert.True(info.GetPRIRETIADriverActive(1));
        Assert.False(info.GetPRIRETIADriverActive(2));
    }

    [Fact]
    public void EveryFeatureInterfaceResolvesToItsClass()
    {
        IDEM dem = new ATIDEMGX();
        Type[] features = typeof(ATIDEMGX).Assembly.GetTypes()
            .Where(t => t.IsInterface && t.IsPublic && typeof(IDEMI).IsAssignableFrom(t) && t != typeof(IDEMI)).ToArray();
        Assert.Equal(59, features.Length);
        foreach (Type feature in features)
        {
            IDEMI obj = dem.GetIDEMI(feature.FullName);
            Assert.True(obj != null && feature.IsInstanceOfType(obj), feature.FullName);
            Assert.Equal(feature.Name.Replace("IDEM", ""), obj.GetType().Name);
        }
        Assert.Null(dem.GetIDEMI("PRIRETIA.ACE.DEM.Graphics.IDEMNoSuchFeature_0601"));
        Assert.Null(dem.GetIDEMI("IDEMDeviceCRTSettings_0601"));
    }
}

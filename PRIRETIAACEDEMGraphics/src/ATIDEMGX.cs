/*
 * Picks one set of CI, DI, VA and PM driver objects to match the OS type and hands out feature
 * objects through GetIDEMI. The constructor chooses the driver family, sets DemShare.IsLHOS to
 * match and refreshes an OSAdapterInfo, and all of these are shared by every object it creates.
 * GetIDEMI strips "IDEM" from the requested interface name and resolves the rest to a type by
 * reflection. That type's single constructor is invoked with the shared drivers. The result is
 * cached per name through a weak reference, so it is rebuilt whenever the previous one has been
 * garbage collected.
 */
using System;
using System.Collections;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
	public sealed class ATIDEMGX : IDEM
	{
		private DemDriverDI DemDI = null;
		private DemDriverCI DemCI = null;
		private DemDriverVA DemVA = null;
		private OSAdapterInfo OAI;
		private DemDriverPM DemPM = null;

		/// <summary>
		/// Maps the stripped feature name to a WeakReference. It holds no strong reference, so
		/// cached objects live only as long as some caller keeps them.
		/// </summary>
		private Hashtable DEMObjects = new Hashtable(32);

		/// <summary>
		/// Constructor
		/// </summary>
		public ATIDEMGX()
		{
			try
			{
				DemShare DemShare = new DemShare();
				// The branch also sets DemShare.IsLHOS, and PRIRETIAAdapterInfo_0804 reads that
				// flag later to choose how it computes memory size.
				if (DemShare.GetOSType() < 2)
				{
					this.DemCI = new DemDriverXPCI();
					this.DemDI = new DemDriverXPDI();
					this.DemVA = new DemDriverXPVA();
					this.DemPM = new DemDriverXPPM();
					DemShare.IsLHOS = false;
				}
				else
				{
					this.DemCI = new DemDriverLHCI();
					this.DemDI = new DemDriverLHDI();
					this.DemVA = new DemDriverLHVA();
					this.DemPM = new DemDriverLHPM();
					DemShare.IsLHOS = true;
				}

                this.OAI = new OSAdapterInfo();
                // The adapter list is refreshed once here, and the same OSAdapterInfo instance is
                // passed to every object the factory builds.
                this.OAI.RefreshAdapterInfo(false);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}     // end of constructor

		#region IDEMI definition

		/// <summary>
		/// Name of the dem
		/// </summary>
		public string Name
		{
			get
			{
				return "ATIDEMGX.DLL";
			}
		}     // end of Name

		/// <summary>
		/// Gets the DEM object for the given feature interface name.
		/// </summary>
		public IDEMI GetIDEMI(string demSupportedFeaturesString)
		{
			IDEMI demObject = null;

			if (null != demSupportedFeaturesString && 0 < demSupportedFeaturesString.Length)
			{
				// Replace removes every occurrence of "IDEM", not only a leading one;
				// "IDEMPRIRETIAAdapterInfo_0804" becomes "PRIRETIAAdapterInfo_0804". A null or
				// empty name returns null without reaching the cache.
				demObject = this.GetDEMI(demSupportedFeaturesString.Replace("IDEM", ""));
			}
			return demObject;
		}     // end of GetIDEMI(string demSupportedFeaturesString)
		#endregion

		// Private methods

		private IDEMI GetDEMI(string sDemObject)
		{
			object objDem;
			WeakReference weakReference = this.DEMObjects[sDemObject] as WeakReference;
			// A missing entry and a collected target are handled the same way: a new object is
			// built and replaces the old entry. A null factory result is not cached.
			if (weakReference == null || weakReference.IsAlive != true)
			{
				objDem = this.DEMObjectFactory(sDemObject);

				if (null != objDem)
				{
					this.AddToHashtable(sDemObject, objDem);
				}
			}
			else
			{
				objDem = weakReference.Target;
			}

			return objDem as IDEMI;
		}     // end of GetDEMI(string sDemObject)

		private object DEMObjectFactory(string sDemObject)
		{
			object DEMObject = null;
			// With throwOnError false, an unresolvable name gives null, and the method then
			// returns null instead of throwing.
			Type sType = Type.GetType(sDemObject, false);
			if (sType != null)
			{
				System.Reflection.ConstructorInfo[] cInfo = sType.GetConstructors();
				// Only types with exactly one public constructor are built. Types with more
				// constructors, or with a parameter count other than 3 or 4, yield null.
				if (cInfo.Length == 1)
				{
					System.Reflection.ParameterInfo[] pInfo = cInfo[0].GetParameters();
					try
					{
						if (3 == pInfo.Length)
						{
							// DI,CI,OAI parameter constructor
							DEMObject = cInfo[0].Invoke(new object[] { this.DemDI, this.DemCI, this.OAI });
						}
						else if (4 == pInfo.Length)
						{
							// DI,CI,VA,OAI or DI,CI,PM,OAI parameter constructor
							try
							{
								// If this attempt throws, for example because DemVA does not fit
								// the third parameter, the exception is dropped and DemPM is tried
								// in the same position.
								DEMObject = cInfo[0].Invoke(new object[] { this.DemDI, this.DemCI, this.DemVA, this.OAI });
							}
							catch
							{
							}
							if (null == DEMObject)
							{
								DEMObject = cInfo[0].Invoke(new object[] { this.DemDI, this.DemCI, this.DemPM, this.OAI });
							}
						}
					}
					catch (Exception e)
					{
						// Only failures of the DI, CI, OAI call or of the PM attempt reach here,
						// wrapped with the feature name and the inner exception.
						throw new Exception("Failed to create DEM Object '" + sDemObject + "'", e);
					}
				}
			}
			return DEMObject;
		}     // end of DEMObjectFactory(string sDemObject)

		private void AddToHashtable(string key, object val)
		{
			WeakReference WeakRef = new WeakReference(val);
			this.DEMObjects[key] = WeakRef;
		}     // end of AddToHashtable(string key, object val)
	}
}

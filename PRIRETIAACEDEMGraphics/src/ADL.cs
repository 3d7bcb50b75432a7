namespace PRIRETIA.ACE.ADL
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using PRIRETIA.ACE.DEM.Graphics;

	/// <summary>
	/// Entry points of the native ADL library. A field is null when the library or its entry point
	/// cannot be bound, so callers can test for a missing function before calling it.
	/// </summary>
	internal static class ADL
	{
			// Free choice: the files do not name the ADL library.
			private const string ADL_DLL = "adl.dll";

			internal delegate int ADL_Send_Delegate(ref ADLChannelPacket packet);
			internal delegate int ADL_SendX2_Delegate(ref ADLChannelPacketX2 packet);
			internal delegate int ADL_Adapter_ModeSwitch_Delegate(int adapterIndex);

			internal static ADL_Send_Delegate ADL_Send = Bind<ADL_Send_Delegate>("NativeSend");
			internal static ADL_SendX2_Delegate ADL_SendX2 = Bind<ADL_SendX2_Delegate>("NativeSendX2");
			internal static ADL_Adapter_ModeSwitch_Delegate ADL_Adapter_ModeSwitch = Bind<ADL_Adapter_ModeSwitch_Delegate>("NativeModeSwitch");

			[DllImport(ADL_DLL, EntryPoint = "ADL_Send")]
			private static extern int NativeSend(ref ADLChannelPacket packet);

			[DllImport(ADL_DLL, EntryPoint = "ADL_SendX2")]
			private static extern int NativeSendX2(ref ADLChannelPacketX2 packet);

			[DllImport(ADL_DLL, EntryPoint = "ADL_Adapter_ModeSwitch")]
			private static extern int NativeModeSwitch(int adapterIndex);

			/// <summary>
			/// Prelink loads the library and resolves the entry point now, so a missing one gives
			/// null here instead of an exception at the first call.
			/// </summary>
			private static T Bind<T>(string methodName) where T : class
			{
				MethodInfo method = typeof(ADL).GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static);
				try
				{
					Marshal.Prelink(method);
				}
				catch (Exception)
				{
					return null;
				}
				return Delegate.CreateDelegate(typeof(T), method) as T;
			}
	}
}

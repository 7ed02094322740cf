// Not a Unity API: ties the device stand-ins to the stand-in engine's frame (triggers and the Android
// plug-in's answers) and clears their state on Engine.Reset.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class DeviceHooks
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Init()
        {
            Engine.AfterUpdate += () =>
            {
                Triggers.Step();
                AndroidPlugins.Step();
            };
            Engine.OnReset += () =>
            {
                Triggers.Reset();
                AndroidPlugins.Reset();
            };
        }
    }
}

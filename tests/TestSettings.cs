using System;
using System.IO;

// Mono's WinForms keeps one synchronization context per process: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace renteBex.Tests
{
    static class TestSettings
    {
        /// <summary>
        /// Whichever test first reaches the core's Application.Current, it starts as the client,
        /// with its data under a temp home.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "renteBexTests_" + Guid.NewGuid().ToString("N")));
            renteBex.Core.Application.IsClient = true;
        }
    }
}

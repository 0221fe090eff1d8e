/*
 * Checks that creating the provider leaves the kernel's buffer clean-up registered with the module
 * uninitializer, and that unloading runs handlers newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using e;
using Extreme.Mathematics;
using Extreme.Mathematics.SignalProcessing;
using Xunit;

namespace ParallelX86.Tests
{
    public class ModuleUninitializerTests
    {
        [Fact]
        public void ModuleCleanupIsRegisteredAndHandlersRunNewestFirst()
        {
            // Constructed only for its side effect; the next assertion expects a NativeMethods
            // handler afterward.
            new ParallelX86CoreProvider();
            ModuleUninitializer module = ModuleUninitializer._ModuleUninitializer;
            Assert.Contains(module.Cast<EventHandler>(), handler => handler.Method.DeclaringType == typeof(NativeMethods));

            List<string> ran = new List<string>();
            module.AddHandler((source, arguments) => ran.Add("older"));
            module.AddHandler((source, arguments) => ran.Add("newer"));
            // The unload handler is private, so reflection invokes it directly.
            typeof(ModuleUninitializer).GetMethod("SingletonDomainUnload", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(module, new object[] { null, EventArgs.Empty });
            Assert.Equal(new[] { "newer", "older" }, ran);
        }
    }
}

/*
 * Keeps a process-wide stack of event handlers and runs them when the application domain unloads
 * or the process exits. A static constructor creates the single instance, and that instance's
 * constructor subscribes its unload method to both events. AddHandler pushes handlers under a
 * shared lock, and the unload method takes the same lock and invokes every stored handler, most
 * recent first. A serializable exception type is also declared.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace e
{
    class ModuleUninitializer : System.Collections.Stack
    {
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // Entering the monitor inside the finally of an empty try, after
                // PrepareConstrainedRegions, keeps lockTaken in step with whether the lock is
                // actually held, so the outer finally exits only a lock that was taken.
                try { }
                finally
                {
                    System.Threading.Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                }
                // Prepares the handler in advance so it can be called from the constrained region
                // at unload.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(ModuleUninitializer.@lock);
            }
        }

        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            // Runs once for the type, creating the singleton and with it the event subscriptions.
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }

        private static object @lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer;

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit  += handler;
        }

        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    System.Threading.Monitor.Enter(@lock, ref lockTaken);
                }
                // Enumerating a Stack yields the last pushed item first, so handlers run in
                // reverse order of registration.
                foreach (System.EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(ModuleUninitializer.@lock);
            }

        }
    }

    [Serializable]
    class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        #region Constructors

        /// <summary>
        /// Used by serialization to rebuild the exception from stored data.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(
          SerializationInfo info, StreamingContext context) :
          base(info, context) { }

        public OpenMPWithMultipleAppdomainsException() { }
        #endregion
    }
}

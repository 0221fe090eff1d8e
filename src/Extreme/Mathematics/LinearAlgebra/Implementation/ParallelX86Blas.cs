using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.LinearAlgebra.Implementation
{
    /// <summary>
    /// Multi-threaded basic linear algebra functions.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86Blas : ManagedLinearAlgebraOperations
    {
        #region Protected methods
        /// <summary>
        /// Sets the maximum number of threads used.
        /// </summary>
        protected sealed override void SetMaxDegreeOfParallelism(int value)
        {
            // Only passes the value on to the base class; nothing native is set here.
            base.SetMaxDegreeOfParallelism(value);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// ParallelX86Blas is a multithreaded implementation of BLAS functions, provided by MKL.
        /// </summary>
        public override string Name
        {
            get { return "Intel® Math Kernel Library based implementation for x86"; }
        }

        /// <summary>
        /// Represents the processor architecture for which the current implementation is
        /// suitable.
        /// </summary>
        public override ProcessorArchitecture Platform
        {
            get { return ProcessorArchitecture.X86; }
        }

        /// <summary>
        /// Gets a boolean value that indicates whether it is possible to change
        /// the degree of parallelism.
        /// </summary>
        public override bool HasSharedDegreeOfParallelism
        {
            // The bool is marshalled as one byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }
        #endregion
    }
}

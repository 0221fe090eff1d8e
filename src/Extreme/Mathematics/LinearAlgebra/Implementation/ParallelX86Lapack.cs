using System;
using System.Reflection;
using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.LinearAlgebra.Implementation
{
    /// <summary>
    /// A Multi-threaded implementation of decomposition and solver operations using %Intel
    /// Math Kernel Library.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86Lapack : DecompositionOperations<double, DoubleComplex>
    {
        #region Public properties
        /// <summary>
        /// ParallelX86Lapack is a multi-threaded implementation of LAPACK functions, provided by Intel Math Kernel Library.
        /// </summary>
        public override string Name
        {
            // This returns the same name text as the other x86 components of this provider.
            get { return "Intel® Math Kernel Library based implementation for x86"; }
        }

        /// <summary>
        /// Represents the processor architecture for which the current implementation is
        /// suitable.
        /// </summary>
        public override ProcessorArchitecture Platform
        {
            // Marks this implementation as suitable only for the x86 architecture.
            get { return ProcessorArchitecture.X86; }
        }
        #endregion
    }
}

using System;
using System.Reflection;
using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.LinearAlgebra.Implementation
{
    /// <summary>
    /// Multi-threaded sparse linear algebra functions.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86SparseBlas : SparseLinearAlgebraOperations<double, DoubleComplex>
    {
        #region Public properties
        /// <summary>
        /// ParallelX86SparseBlas is a multi-threaded implementation of sparse BLAS functions, provided by Intel Math Kernel Library.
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
        #endregion
    }
}

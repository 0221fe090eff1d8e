using System;
using System.Reflection;
using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.LinearAlgebra.Implementation
{
    /// <summary>
    /// Provides parallelly executed functions for evaluation of simple functions
    /// over arrays.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86ArrayFunctions : ManagedArrayFunctions
    {
        /// <summary>
        /// This name text matches the other components so all parts of the provider report one
        /// name.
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
            // Marks this implementation as suitable only for the x86 architecture.
            get { return ProcessorArchitecture.X86; }
        }
    }
}

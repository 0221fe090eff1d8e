// Stand-in for what the core numerics library's components share: name, platform and thread count.
using System;
using System.Reflection;

namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Base class of the components that a <see cref="CoreProvider"/> hands out.
    /// </summary>
    public abstract class ImplementationBase
    {
        int maxDegreeOfParallelism = Environment.ProcessorCount;

        /// <summary>
        /// Gets the name of this implementation.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the processor architecture for which this implementation is suitable.
        /// </summary>
        public abstract ProcessorArchitecture Platform { get; }

        /// <summary>
        /// Gets or sets the maximum number of threads that this implementation uses.
        /// </summary>
        public virtual int MaxDegreeOfParallelism
        {
            get { return maxDegreeOfParallelism; }
            set { SetMaxDegreeOfParallelism(value); }
        }

        /// <summary>
        /// Stores the maximum number of threads.
        /// </summary>
        protected virtual void SetMaxDegreeOfParallelism(int value)
        {
            maxDegreeOfParallelism = value;
        }

        /// <summary>
        /// Gets whether the degree of parallelism is shared beyond this implementation.
        /// </summary>
        public virtual bool HasSharedDegreeOfParallelism
        {
            get { return false; }
        }
    }
}

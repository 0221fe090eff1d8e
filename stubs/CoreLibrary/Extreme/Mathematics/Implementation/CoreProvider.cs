// Stand-in for the core numerics library's provider base class, which loads providers like this one.
using System.Collections.Generic;

namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Hands out the components of a provider, category by category.
    /// </summary>
    public abstract class CoreProvider
    {
        /// <summary>
        /// Returns all implementations of the operations category <typeparamref name="T"/>.
        /// </summary>
        public abstract IEnumerable<T> GetAllImplementations<T>();

        /// <summary>
        /// Gets the provider of linear algebra functions.
        /// </summary>
        public abstract LinearAlgebraOperations<double, DoubleComplex> LinearAlgebraOperations { get; }

        /// <summary>
        /// Gets the provider of decompositions.
        /// </summary>
        public abstract DecompositionOperations<double, DoubleComplex> DecompositionOperations { get; }

        /// <summary>
        /// Gets the provider of sparse linear algebra functions.
        /// </summary>
        public abstract SparseLinearAlgebraOperations<double, DoubleComplex> SparseBlas { get; }

        /// <summary>
        /// Gets the provider of Fourier transforms.
        /// </summary>
        public abstract FftProvider<double, DoubleComplex> Fft { get; }

        /// <summary>
        /// Gets the provider of array-wise functions.
        /// </summary>
        public abstract IArrayFunctions<double> ArrayFunctions { get; }
    }
}

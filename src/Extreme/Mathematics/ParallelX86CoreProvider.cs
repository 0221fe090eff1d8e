using System;
using Extreme.Mathematics.Implementation;
using Extreme.Mathematics.LinearAlgebra.Implementation;
using Extreme.Mathematics.SignalProcessing;

namespace Extreme.Mathematics
{
    /// <summary>
    /// A multi-threaded Intel Math Kernel Library-based provider for x86.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86CoreProvider : CoreProvider
    {
        #region Fields
        ParallelX86Blas blas;
        ParallelX86Lapack lapack;
        /// <summary>
        /// genericBlas and genericLapack are never assigned here, so they stay null.
        /// </summary>
        LinearAlgebraOperations<double, Complex<double>> genericBlas;
        DecompositionOperations<double, Complex<double>> genericLapack;
        ParallelX86SparseBlas sparseBlas;
        ParallelX86FftProvider fft;
        ParallelX86ArrayFunctions arrayFunctions;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelX86CoreProvider"/> class.
        /// </summary>
        public ParallelX86CoreProvider()
        {
            // Every component is created once per provider, and later calls return these same
            // instances.
            blas = new ParallelX86Blas();
            lapack = new ParallelX86Lapack();
            sparseBlas = new ParallelX86SparseBlas();
            fft = new ParallelX86FftProvider();
            arrayFunctions = new ParallelX86ArrayFunctions();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns an array containing all available implementations for a specific operations category.
        /// </summary>
        /// <typeparam name="T">An operations category type (e.g. <c>LinearAlgebraOperations</c>.)</typeparam>
        /// <returns>An array containing implementations for the specified operations category.</returns>
        public sealed override System.Collections.Generic.IEnumerable<T> GetAllImplementations<T> ()
        {
            // The match is on the exact type, so a base class or another element type falls
            // through to null.
            Type type = typeof (T);
            // The same blas object answers the generic operations type and both single-type
            // interfaces.
            if (type == typeof (LinearAlgebraOperations <double, DoubleComplex>) || 
                type == typeof (ILinearAlgebraOperations <double>) || 
                type == typeof (ILinearAlgebraOperations <DoubleComplex>))
            {
                return new T[] { (T) (object) blas };
            }
            else if (type == typeof (DecompositionOperations <double, DoubleComplex>))
            {
                return new T[] { (T) (object) lapack };
            }
            else if (type == typeof (SparseLinearAlgebraOperations <double, DoubleComplex>))
            {
                return new T[] { (T) (object) sparseBlas };
            }
            else if (type == typeof (IArrayFunctions <double>))
            {
                return new T[] { (T) (object) arrayFunctions };
            }
            else if (type == typeof (FftProvider <double, DoubleComplex>))
            {
                return new T [] {(T)(object)fft};
            }
            else
            {
                // An unknown category gives null rather than an empty sequence, so callers must
                // check for null.
                return null;
            }
        }
        #endregion

        #region CoreProvider overrides
        /// <summary>
        /// Gets the provider of linear algebra functions.
        /// </summary>
        public override LinearAlgebraOperations<double, DoubleComplex> LinearAlgebraOperations
        {
            get { return blas; }
        }

        /// <summary>
        /// Gets the provider of linear algebra functions.
        /// </summary>
        public override DecompositionOperations<double, DoubleComplex> DecompositionOperations
        {
            get { return lapack; }
        }

        /// <summary>
        /// Gets the provider of sparse linear algebra functions.
        /// </summary>
        public override SparseLinearAlgebraOperations<double, DoubleComplex> SparseBlas
        {
            get { return sparseBlas; }
        }

        /// <summary>
        /// Gets the provider of Fourier transforms.
        /// </summary>
        public override FftProvider<double, DoubleComplex> Fft
        {
            get { return fft; }
        }

        /// <summary>
        /// Gets the provider of functions for array-wise evaluation of simple functions.
        /// </summary>
        public override  IArrayFunctions<double> ArrayFunctions
        {
            get { return arrayFunctions; }
        }
        #endregion
    }
}

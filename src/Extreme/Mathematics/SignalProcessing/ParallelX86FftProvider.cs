using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Provides a multi-threaded MKL-based FFT algorithms for x86.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class ParallelX86FftProvider : FftProvider<double, DoubleComplex>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelX86FftProvider"/> class.
        /// </summary>
        public ParallelX86FftProvider()
        {
            // The starting value is read from the native kernel's FFT domain, so the managed
            // property begins in step with whatever thread count the kernel already uses.
            base.MaxDegreeOfParallelism = NativeMethods.MKL_Domain_Get_Max_Threads(MklDomain.Fft);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the name of this FFT implementation.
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
        /// Gets or sets the maximum number of threads that this implementation uses.
        /// </summary>
        public override int MaxDegreeOfParallelism
        {
            get
            {
                return base.MaxDegreeOfParallelism;
            }
            set
            {
                // Changing this value sets the thread count for the whole FFT domain of the native
                // kernel, not only for this provider, which is why HasSharedDegreeOfParallelism
                // reports true.
                base.MaxDegreeOfParallelism = value;
                // The native call runs after the base setter and passes the base value back, so
                // the kernel gets the value as the base class stored it rather than the raw
                // argument.
                NativeMethods.MKL_Domain_Set_Num_Threads(
                    base.MaxDegreeOfParallelism, MklDomain.Fft);
            }
        }

        /// <summary>
        /// Gets a boolean value that indicates whether it is possible to change
        /// the degree of parallelism.
        /// </summary>
        public override bool HasSharedDegreeOfParallelism
        {
            // The getter's bool is marshalled as a one-byte value so native callers see a single
            // byte.
            [return: MarshalAs (UnmanagedType.U1)]
            get { return true; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Creates an FFT object for 1-dimensional real arrays.
        /// </summary>
        /// <param name="length">The length of the FFT.</param>
        /// <returns>A new object that represents an FFT of the specified length.</returns>
        public sealed override Fft Create1DRealFft(int length)
        {
            // Each call returns a new transform object; no native descriptor or buffer exists
            // until that object's Commit runs.
            return new ParallelX86Fft(FftDomain.Real, length);
        }

        /// <summary>
        /// Creates an FFT object for 1-dimensional complex arrays.
        /// </summary>
        /// <param name="length">The length of the FFT.</param>
        /// <returns>A new object that represents an FFT of the specified length.</returns>
        public sealed override Fft Create1DComplexFft(int length)
        {
            return new ParallelX86Fft(FftDomain.Complex, length);
        }

        /// <summary>
        /// Creates an FFT object for two-dimensional rectangular real data.
        /// </summary>
        /// <param name="length1">The length of the first dimension.</param>
        /// <param name="length2">The length of the second dimension.</param>
        /// <returns>A new object that represents an FFT of the specified length.</returns>
        public sealed override Fft2D Create2DRealFft(int length1, int length2)
        {
            // The two lengths are passed in the same order they arrive, so length1 is dimension 0
            // and length2 is dimension 1.
            return new ParallelX86Fft2D(FftDomain.Real, length1, length2);
        }

        /// <summary>
        /// Creates an FFT object for two-dimensional rectangular complex data.
        /// </summary>
        /// <param name="length1">The length of the first dimension.</param>
        /// <param name="length2">The length of the second dimension.</param>
        /// <returns>A new object that represents an FFT of the specified length.</returns>
        public sealed override Fft2D Create2DComplexFft(int length1, int length2)
        {
            return new ParallelX86Fft2D(FftDomain.Complex, length1, length2);
        }
        #endregion
    }
}

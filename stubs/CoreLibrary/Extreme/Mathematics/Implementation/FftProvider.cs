// Stand-in for the core numerics library's category of Fourier transform factories.
using Extreme.Mathematics.SignalProcessing;

namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Creates Fourier transforms.
    /// </summary>
    public abstract class FftProvider<T, TComplex> : ImplementationBase
    {
        /// <summary>
        /// Creates an FFT for 1-dimensional real arrays.
        /// </summary>
        public abstract Fft Create1DRealFft(int length);

        /// <summary>
        /// Creates an FFT for 1-dimensional complex arrays.
        /// </summary>
        public abstract Fft Create1DComplexFft(int length);

        /// <summary>
        /// Creates an FFT for two-dimensional real data.
        /// </summary>
        public abstract Fft2D Create2DRealFft(int length1, int length2);

        /// <summary>
        /// Creates an FFT for two-dimensional complex data.
        /// </summary>
        public abstract Fft2D Create2DComplexFft(int length1, int length2);
    }
}

// Stand-in for the core numerics library's 2-dimensional Fourier transform.
namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// A 2-dimensional Fourier transform.
    /// </summary>
    public abstract class Fft2D : FourierTransform
    {
        /// <summary>
        /// Initializes a transform of the given domain and lengths.
        /// </summary>
        protected Fft2D(FftDomain domain, int length1, int length2) : base(domain, length1, length2)
        {
        }
    }
}

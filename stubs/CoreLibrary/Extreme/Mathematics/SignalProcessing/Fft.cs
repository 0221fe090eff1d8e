// Stand-in for the core numerics library's 1-dimensional Fourier transform.
namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// A 1-dimensional Fourier transform.
    /// </summary>
    public abstract class Fft : FourierTransform
    {
        /// <summary>
        /// Initializes a transform of the given domain and length.
        /// </summary>
        protected Fft(FftDomain domain, int length) : base(domain, length)
        {
        }
    }
}

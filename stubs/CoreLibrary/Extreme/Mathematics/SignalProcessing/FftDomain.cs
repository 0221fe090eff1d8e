// Stand-in for the core numerics library's FFT domain.
namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Whether the input of a transform is real or complex.
    /// </summary>
    public enum FftDomain
    {
        /// <summary>
        /// Real input.
        /// </summary>
        Real,
        /// <summary>
        /// Complex input.
        /// </summary>
        Complex
    }
}

// Stand-in for the core numerics library's double-precision complex number.
namespace Extreme.Mathematics
{
    /// <summary>
    /// A complex number with double-precision real and imaginary parts.
    /// </summary>
    public struct DoubleComplex
    {
        /// <summary>
        /// The real part.
        /// </summary>
        public double Re;
        /// <summary>
        /// The imaginary part.
        /// </summary>
        public double Im;
    }
}

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// The parts of the Intel Math Kernel Library whose thread counts are set separately.
    /// </summary>
    enum MklDomain
    {
        /// <summary>
        /// Fourier transforms.
        /// </summary>
        Fft = 2
    }
}

// Stand-in for what the core numerics library's 1D and 2D transforms share: domain, lengths,
// committing and disposing. It computes no transform.
using System;

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Base class of the Fourier transforms.
    /// </summary>
    public abstract class FourierTransform : IDisposable
    {
        FftDomain domain;
        int[] lengths;
        bool committed;

        /// <summary>
        /// Initializes a transform of the given domain and lengths.
        /// </summary>
        protected FourierTransform(FftDomain domain, params int[] lengths)
        {
            this.domain = domain;
            this.lengths = lengths;
        }

        /// <summary>
        /// Finalizes the transform.
        /// </summary>
        ~FourierTransform()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets whether the input is real or complex.
        /// </summary>
        public FftDomain Domain
        {
            get { return domain; }
        }

        /// <summary>
        /// Gets whether the transform has been committed.
        /// </summary>
        public bool Committed
        {
            get { return committed; }
        }

        /// <summary>
        /// Gets the length of the transform in the given dimension.
        /// </summary>
        public int GetLength(int dimension)
        {
            return lengths[dimension];
        }

        /// <summary>
        /// Prepares the transform for execution.
        /// </summary>
        public virtual void Commit()
        {
            committed = true;
        }

        /// <summary>
        /// Releases the resources used by the transform.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources used by the transform.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

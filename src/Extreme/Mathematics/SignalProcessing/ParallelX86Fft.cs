using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Provides a multi-threaded 1-dimensional FFT implementation for the x86 architecture.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <b>ParallelX86Fft</b> class provides a multi-threaded FFT implementation 
    /// that is optimized for the x86 architecture. This class uses the
    /// DFTI (Discrete Fourier Transform Interface) portion of the Intel Math Kernel
    /// Library. 
    /// </para>
    /// <para>
    /// The two main properties of an <b>ParallelX86Fft</b> object are <see cref="Domain">Domain</see>
    /// and <see cref="Length" />, which are determined by the constructor. 
    /// Other properties that are implicitly determined or can be set after construction are
    /// <see cref="IsDestructive" />, <see cref="CacheSize" />, and <see cref="Normalized" />.
    /// <see cref="IsDestructive" /> determines whether to transform data in place (in the
    /// input array), or whether to store the destination data in a separate array. 
    /// <see cref="CacheSize" /> determines the amount of memory (in bytes) reserved for sub-level 
    /// caching. <see cref="Normalized" /> will normalize the input data to the norm of 1 by 
    /// scaling it by <c>1/n</c>.
    /// </para>
    /// <para>
    /// Once a new <b>ParallelX86Fft</b> instance has been created, it creates a
    /// <b>DFTI_DESCRIPTOR</b> that is used by all other methods
    /// for forward and inverse transformations).
    /// </para>
    /// </remarks>
    public sealed partial class ParallelX86Fft : Fft, IDisposable
    {
        #region Fields
        /// <summary>
        /// Native descriptor for the transform; it stays null until Commit creates it.
        /// </summary>
        unsafe DFTI_DESCRIPTOR* handle;
        int inStride;
        int outStride;
        bool useStrides;
        /// <summary>
        /// Xblock and Yblock keep the raw pointers returned by malloc, while X, cX and cY are moved
        /// forward to a 16-byte boundary inside those blocks.
        /// </summary>
        unsafe void* Xblock;
        unsafe void* Yblock;
        unsafe double* X;
        unsafe DoubleComplex* cX;
        unsafe DoubleComplex* cY;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelX86Fft" /> class.
        /// </summary>
        /// <param name="domain">An <b>FftDomain</b> value that specifies whether the
        /// input data consists of real or complex values.</param>
        /// <param name="length">An integer value that specifies the length of the input
        /// data.</param>
        unsafe internal ParallelX86Fft(FftDomain domain, int length) : base(domain, length)
        {
            bool success = false;
            try
            {
                handle = null;
                // With strides in use, Commit allocates no aligned staging buffers.
                useStrides = true;
                Xblock = null;
                Yblock = null;
                success = true;
            }
            finally
            {
                // success is set only as the last step, so any exception during setup releases the
                // base resources before it leaves the constructor.
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }


        /// <summary>
        /// Prepares the FFT for execution by creating the DFTI_DESCRIPTOR.
        /// </summary>
        unsafe public sealed override void Commit()
        {
            // Commit runs only once; later calls do nothing, so a second descriptor or second set
            // of buffers is never created.
            if (!Committed)
            {
                base.Commit();
                // The descriptor is created with unit input and output strides.
                GetHandle(1, 1);
                if (!useStrides)
                {
                    int length = GetLength(0);
                    if (Domain == FftDomain.Real)
                    {
                        // Each double takes 8 bytes, and 15 extra bytes leave room to move the
                        // start to a 16-byte boundary; for length 100 that is 815 bytes.
                        uint size = (uint) (length * 8 + 15);
                        X = (double*) NativeMethods.malloc(size);
                        if (X == null) throw new System.Exception();
                        // The unaligned pointer is saved because it is the one to hand back when
                        // the block is freed.
                        Xblock = X;
                        // Rounds up to the next multiple of 16: an address ending in 0x08 becomes
                        // one ending in 0x10, and one already at 0x10 is unchanged.
                        X = (double*) ((long) X + 15 - ((long) X + 15) % 16);
                        // Room for length/2 complex values of 16 bytes each plus 31 spare bytes;
                        // for length 100 that is 50 * 16 + 31 = 831 bytes.
                        size = (uint) (length/2 * 16 + 31);
                        cY = (DoubleComplex*) NativeMethods.malloc(size);
                        if (cY == null) throw new System.Exception();
                        Yblock = cY;
                        cY = (DoubleComplex*) ((long) cY + 15 - ((long) cY + 15) % 16);
                    }
                    else
                    {
                        // Input and output each hold length complex values of 16 bytes, plus 15
                        // bytes for alignment.
                        uint size = (uint) (length * 16 + 15);
                        cX = (DoubleComplex*) NativeMethods.malloc(size);
                        if (cX == null) throw new System.Exception();
                        Xblock = cX;
                        cX = (DoubleComplex*) ((long) cX + 15 - ((long) cX + 15) % 16);
                        size = (uint) (length * 16 + 15);
                        cY = (DoubleComplex*) NativeMethods.malloc(size);
                        if (cY == null) throw new System.Exception();
                        Yblock = cY;
                        cY = (DoubleComplex*) ((long) cY + 15 - ((long) cY + 15) % 16);
                    }
                }
            }
        }

        #region Private methods
        /// <summary>
        /// Creates and commits the DFTI_DESCRIPTOR for the given input and output strides.
        /// </summary>
        unsafe void GetHandle(int inStride, int outStride)
        {
            this.inStride = inStride;
            this.outStride = outStride;
            DFTI_DESCRIPTOR* descriptor = null;
            int forwardDomain = Domain == FftDomain.Real ? NativeMethods.DFTI_REAL : NativeMethods.DFTI_COMPLEX;
            CLong status = NativeMethods.DftiCreateDescriptor(&descriptor, NativeMethods.DFTI_DOUBLE,
                forwardDomain, new CLong(1), new CLong(GetLength(0)));
            if (status.Value != NativeMethods.DFTI_NO_ERROR) throw new System.Exception();
            handle = descriptor;
            // The first value is the offset, the second the stride of the one dimension.
            CLong* inStrides = stackalloc CLong[] { new CLong(0), new CLong(inStride) };
            CLong* outStrides = stackalloc CLong[] { new CLong(0), new CLong(outStride) };
            NativeMethods.SetStridesAndCommit(handle, useStrides, inStrides, outStrides);
        }

        /// <summary>
        /// Frees the native descriptor and buffers, if any, and forgets them, so that a later call
        /// frees nothing twice.
        /// </summary>
        unsafe void Cleanup()
        {
            NativeMethods.Release(ref handle, ref Xblock, ref Yblock);
        }
        #endregion

        #region IDisposable Members
        bool disposed;

        /// <summary>
        /// The disposed flag makes Cleanup run at most once through this path.
        /// </summary>
        void Dispose()
        {
            if (!disposed)
            {
                Cleanup();
                disposed = true;
            }
        }

        /// <summary>
        /// Disposes the resources used by this instance.
        /// </summary>
        /// <param name="disposing"><b>True</b> if called from <see cref="IDisposable.Dispose" />; 
        /// <b>false</b> if called from the finalizer.</param>
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
        {
            // disposing is true on an explicit Dispose and false from the finalizer. Either branch
            // calls the base Dispose in a finally block, so the base is released even if Cleanup
            // throws.
            if (disposing)
            {
                try
                {
                    Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // The finalizer path calls Cleanup directly, without checking the disposed
                    // flag.
                    Cleanup();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}

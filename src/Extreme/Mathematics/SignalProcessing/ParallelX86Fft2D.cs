using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using Extreme.Mathematics.Implementation;

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Provides a multi-threaded 2-dimensional FFT implementation for the x86 architecture.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <b>ParallelX86Fft2D</b> class provides a multi-threaded FFT implementation 
    /// that is optimized for multiprocessor/multicore computers.
    /// </para>
    /// <para>
    /// This class uses the DFTI (Discrete Fourier Transform Interface) portion of 
    /// the Intel Math Kernel Library. 
    /// </para>
    /// <para>
    /// The two main properties of an <b>ParallelX86Fft2D</b> object are <see cref="Domain">Domain</see> and
    /// <see cref="Length" />, which are determined by the constructor. 
    /// Other properties that are implicitly determined or can be set after construction are
    /// <see cref="IsDestructive" />, <see cref="CacheSize" />, and <see cref="Normalized" />.
    /// <see cref="IsDestructive" /> determines whether to transform data in place (in the
    /// input array), or whether to store the destination data in a separate array. 
    /// <see cref="CacheSize" /> determines the amount of memory (in bytes) reserved for sub-level 
    /// caching. <see cref="Normalized" /> will normalize the input data to the norm of 1 by 
    /// scaling it by <c>1/(n<SUB>0</SUB> * n<SUB>1</SUB>)</c>.
    /// </para>
    /// <para>
    /// Once a new <b>ParallelX86Fft2D</b> instance has been created, it builds a
    /// <b>DFTI_DESCRIPTOR</b>. The handle to the <b>DFTI_DESCRIPTOR</b>
    /// for the two-dimensional transform
    /// is stored in the <b>handle</b> member.
    /// </para>
    /// </remarks>
    public sealed partial class ParallelX86Fft2D : Fft2D, IDisposable
    {
        #region Fields
        /// <summary>
        /// Native descriptor for the two-dimensional transform; it stays null until Commit runs.
        /// </summary>
        unsafe DFTI_DESCRIPTOR* handle;
        int inRowStride;
        int outRowStride;
        int inColumnStride;
        int outColumnStride;
        bool useStrides;
        /// <summary>
        /// Xblock and Yblock keep the raw malloc pointers, and X, cX and cY are the 16-byte aligned
        /// addresses inside those blocks.
        /// </summary>
        unsafe void* Xblock;
        unsafe void* Yblock;
        unsafe double* X;
        unsafe DoubleComplex* cX;
        unsafe DoubleComplex* cY;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelX86Fft2D" /> class.
        /// </summary>
        /// <param name="domain">An <b>FftDomain</b> value that specifies whether the
        /// input data consists of real or complex values.</param>
        /// <param name="length1">An integer value that specifies the length of first
        /// dimension of the input data.</param>
        /// <param name="length2">An integer value that specifies the length of second
        /// dimension of the input data.</param>
        unsafe internal ParallelX86Fft2D(FftDomain domain, int length1, int length2) : 
            base(domain, length1, length2)
        {
            bool success = false;
            try
            {
                handle = null;
                useStrides = true;
                Xblock = null;
                Yblock = null;
                success = true;
            }
            finally
            {
                // success is set only at the end, so a failure during setup releases the base
                // resources.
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
            // Commit acts only once, so the buffers are never allocated twice.
            if (!Committed)
            {
                base.Commit();

                // The descriptor is created for rows stored one after another: an input row holds
                // length2 values, a real-to-complex output row length2/2 + 1.
                int columns = GetLength(1);
                GetHandle(columns, Domain == FftDomain.Real ? columns / 2 + 1 : columns, 1, 1);
                if (!useStrides)
                {
                    uint size;
                    int length1 = GetLength(0);
                    int length2 = GetLength(1);
                    if (Domain == FftDomain.Real)
                    {
                        // Real input holds length1 * length2 doubles of 8 bytes each, plus 15
                        // bytes for alignment; for a 4 x 6 grid that is 24 * 8 + 15 = 207 bytes.
                        size = (uint)(length2 * length1 * 8 + 15);
                        X = (double*)NativeMethods.malloc(size);
                        if (X == null) throw new System.Exception();
                        Xblock = X;
                        // Rounds the pointer up to the next multiple of 16; the 15 spare bytes
                        // keep the aligned data inside the block.
                        X = (double*)((long)X + 15 - ((long)X + 15) % 16);
                        // Real-to-complex output keeps length2/2 + 1 complex values per row; for a
                        // 4 x 6 grid that is 4 * 4 * 16 + 15 = 271 bytes.
                        size = (uint)((length2 / 2 + 1) * length1 * 16 + 15);
                        cY = (DoubleComplex*)NativeMethods.malloc(size);
                        if (cY == null) throw new System.Exception();
                        Yblock = cY;
                        cY = (DoubleComplex*)((long)cY + 15 - ((long)cY + 15) % 16);
                    }
                    else
                    {
                        size = (uint)(length2 * length1 * 16 + 15);
                        cX = (DoubleComplex*)NativeMethods.malloc(size);
                        if (cX == null) throw new System.Exception();
                        Xblock = cX;
                        cX = (DoubleComplex*)((long)cX + 15 - ((long)cX + 15) % 16);
                        // The output buffer reuses the input size, because a complex transform
                        // keeps the same number of elements.
                        cY = (DoubleComplex*)NativeMethods.malloc(size);
                        if (cY == null) throw new System.Exception();
                        Yblock = cY;
                        cY = (DoubleComplex*)((long)cY + 15 - ((long)cY + 15) % 16);
                    }
                }
            }
        }

        #region Private methods
        /// <summary>
        /// Creates and commits the DFTI_DESCRIPTOR for the given input and output row and column
        /// strides.
        /// </summary>
        unsafe void GetHandle(int inRowStride, int outRowStride, int inColumnStride, int outColumnStride)
        {
            this.inRowStride = inRowStride;
            this.outRowStride = outRowStride;
            this.inColumnStride = inColumnStride;
            this.outColumnStride = outColumnStride;
            DFTI_DESCRIPTOR* descriptor = null;
            int forwardDomain = Domain == FftDomain.Real ? NativeMethods.DFTI_REAL : NativeMethods.DFTI_COMPLEX;
            CLong* lengths = stackalloc CLong[] { new CLong(GetLength(0)), new CLong(GetLength(1)) };
            CLong status = NativeMethods.DftiCreateDescriptor(&descriptor, NativeMethods.DFTI_DOUBLE,
                forwardDomain, new CLong(2), lengths);
            if (status.Value != NativeMethods.DFTI_NO_ERROR) throw new System.Exception();
            handle = descriptor;
            // The first value is the offset, then the stride between rows and between columns.
            CLong* inStrides = stackalloc CLong[] { new CLong(0), new CLong(inRowStride), new CLong(inColumnStride) };
            CLong* outStrides = stackalloc CLong[] { new CLong(0), new CLong(outRowStride), new CLong(outColumnStride) };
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
        /// The disposed flag guards only this explicit path, so Cleanup runs once here.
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
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The base Dispose sits in finally on both branches, so it runs even if Cleanup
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

using System;
using System.Runtime.InteropServices;

namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// Declarations of the Intel Math Kernel Library and C runtime functions that this provider calls.
    /// </summary>
    static class NativeMethods
    {
        #region DFTI values
        /// <summary>
        /// The status of a call that succeeded.
        /// </summary>
        internal const int DFTI_NO_ERROR = 0;
        /// <summary>
        /// The parameter that sets the input strides.
        /// </summary>
        internal const int DFTI_INPUT_STRIDES = 12;
        /// <summary>
        /// The parameter that sets the output strides.
        /// </summary>
        internal const int DFTI_OUTPUT_STRIDES = 13;
        /// <summary>
        /// The complex forward domain.
        /// </summary>
        internal const int DFTI_COMPLEX = 32;
        /// <summary>
        /// The real forward domain.
        /// </summary>
        internal const int DFTI_REAL = 33;
        /// <summary>
        /// Double precision.
        /// </summary>
        internal const int DFTI_DOUBLE = 36;
        #endregion

        #region Constructors
        /// <summary>
        /// Registers the kernel's clean-up to run when the module unloads.
        /// </summary>
        static NativeMethods()
        {
            e.ModuleUninitializer._ModuleUninitializer.AddHandler(new EventHandler(FreeBuffers));
        }

        /// <summary>
        /// Releases the kernel's buffers.
        /// </summary>
        static void FreeBuffers(object source, EventArgs arguments)
        {
            MKL_Free_Buffers();
        }
        #endregion

        #region Intel Math Kernel Library
        /// <summary>
        /// Releases the buffers that the kernel holds.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern void MKL_Free_Buffers();

        /// <summary>
        /// Gets the number of threads that a domain of the kernel uses.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern int MKL_Domain_Get_Max_Threads(MklDomain domain);

        /// <summary>
        /// Sets the number of threads that a domain of the kernel uses; returns 1 on success.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern int MKL_Domain_Set_Num_Threads(int nt, MklDomain domain);

        /// <summary>
        /// Creates a descriptor for a 1-dimensional transform of the given length.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern unsafe CLong DftiCreateDescriptor(DFTI_DESCRIPTOR** handle,
            int precision, int forwardDomain, CLong dimension, CLong length);

        /// <summary>
        /// Creates a descriptor for a multi-dimensional transform of the given lengths.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern unsafe CLong DftiCreateDescriptor(DFTI_DESCRIPTOR** handle,
            int precision, int forwardDomain, CLong dimension, CLong* lengths);

        /// <summary>
        /// Sets the strides of a descriptor: the offset, then one stride per dimension.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern unsafe CLong DftiSetValue(DFTI_DESCRIPTOR* handle, int param, CLong* strides);

        /// <summary>
        /// Commits a descriptor, so that it can compute transforms.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern unsafe CLong DftiCommitDescriptor(DFTI_DESCRIPTOR* handle);

        /// <summary>
        /// Frees a descriptor and sets the handle to null.
        /// </summary>
        [DllImport("mkl_rt")]
        internal static extern unsafe CLong DftiFreeDescriptor(DFTI_DESCRIPTOR** handle);
        #endregion

        #region Descriptors
        /// <summary>
        /// Sets a descriptor's input and output strides when asked, then commits it; a call that
        /// fails throws.
        /// </summary>
        internal static unsafe void SetStridesAndCommit(DFTI_DESCRIPTOR* handle, bool useStrides, CLong* inStrides, CLong* outStrides)
        {
            if (useStrides)
            {
                if (DftiSetValue(handle, DFTI_INPUT_STRIDES, inStrides).Value != DFTI_NO_ERROR) throw new System.Exception();
                if (DftiSetValue(handle, DFTI_OUTPUT_STRIDES, outStrides).Value != DFTI_NO_ERROR) throw new System.Exception();
            }
            if (DftiCommitDescriptor(handle).Value != DFTI_NO_ERROR) throw new System.Exception();
        }
        #endregion

        #region Clean-up
        /// <summary>
        /// Frees a transform's native descriptor and buffers, if any, and sets each to null, so
        /// that a later call frees nothing twice.
        /// </summary>
        internal static unsafe void Release(ref DFTI_DESCRIPTOR* handle, ref void* Xblock, ref void* Yblock)
        {
            if (handle != null)
            {
                DFTI_DESCRIPTOR* descriptor = handle;
                handle = null;
                DftiFreeDescriptor(&descriptor);
            }
            if (Xblock != null)
            {
                free(Xblock);
                Xblock = null;
            }
            if (Yblock != null)
            {
                free(Yblock);
                Yblock = null;
            }
        }
        #endregion

        #region C runtime
        /// <summary>
        /// Allocates a block of native memory.
        /// </summary>
        [DllImport("libc")]
        internal static extern unsafe void* malloc(nuint size);

        /// <summary>
        /// Frees a block of native memory.
        /// </summary>
        [DllImport("libc")]
        internal static extern unsafe void free(void* block);
        #endregion
    }
}

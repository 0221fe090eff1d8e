/* Stand-in for Intel MKL's runtime library (mkl_rt), which no registry serves here. It exports,
 * with MKL's C signatures, only the functions that NativeMethods declares: a thread count per
 * MKL domain, and DFTI descriptors that record their settings but compute no transform. */
#include <stdarg.h>
#include <stdlib.h>
#include <unistd.h>

#define DOMAIN_COUNT 5 /* MKL_DOMAIN_ALL 0, BLAS 1, FFT 2, VML 3, PARDISO 4 */
#define DFTI_NO_ERROR 0
#define DFTI_FAILED 1 /* the stand-in's one failure status */
#define DFTI_INPUT_STRIDES 12
#define DFTI_OUTPUT_STRIDES 13

/* 0 means never set. */
static int threads[DOMAIN_COUNT];

int MKL_Domain_Get_Max_Threads(int domain)
{
    if (domain > 0 && domain < DOMAIN_COUNT && threads[domain] > 0) return threads[domain];
    return threads[0] > 0 ? threads[0] : (int)sysconf(_SC_NPROCESSORS_ONLN);
}

int MKL_Domain_Set_Num_Threads(int nt, int domain)
{
    if (nt < 0 || domain < 0 || domain >= DOMAIN_COUNT) return 0;
    threads[domain] = nt;
    return 1;
}

/* The stand-in pools no buffers, so there is nothing to free. */
void MKL_Free_Buffers(void)
{
}

typedef struct
{
    int precision;
    int forward_domain;
    long dimension;
    long lengths[2];
    long input_strides[3];
    long output_strides[3];
    int committed;
} DFTI_DESCRIPTOR;

/* The one variadic argument is the length for dimension 1, a pointer to the lengths for 2. */
long DftiCreateDescriptor(DFTI_DESCRIPTOR **handle, int precision, int forward_domain,
                          long dimension, ...)
{
    va_list args;
    long lengths[2] = { 0, 0 };
    long *given;
    if (dimension != 1 && dimension != 2) return DFTI_FAILED;
    va_start(args, dimension);
    if (dimension == 1)
    {
        lengths[0] = va_arg(args, long);
    }
    else
    {
        given = va_arg(args, long *);
        lengths[0] = given[0];
        lengths[1] = given[1];
    }
    va_end(args);
    if (lengths[0] < 1 || (dimension == 2 && lengths[1] < 1)) return DFTI_FAILED;
    *handle = calloc(1, sizeof(DFTI_DESCRIPTOR));
    if (*handle == NULL) return DFTI_FAILED;
    (*handle)->precision = precision;
    (*handle)->forward_domain = forward_domain;
    (*handle)->dimension = dimension;
    (*handle)->lengths[0] = lengths[0];
    (*handle)->lengths[1] = lengths[1];
    /* The last dimension is contiguous; a row of a 2D transform spans its length. */
    (*handle)->input_strides[dimension] = (*handle)->output_strides[dimension] = 1;
    if (dimension == 2) (*handle)->input_strides[1] = (*handle)->output_strides[1] = lengths[1];
    return DFTI_NO_ERROR;
}

/* The strides are the offset, then one stride per dimension. */
long DftiSetValue(DFTI_DESCRIPTOR *handle, int param, ...)
{
    va_list args;
    long *strides;
    long i;
    long *target = param == DFTI_INPUT_STRIDES ? handle->input_strides
                 : param == DFTI_OUTPUT_STRIDES ? handle->output_strides : NULL;
    if (target == NULL) return DFTI_FAILED;
    va_start(args, param);
    strides = va_arg(args, long *);
    va_end(args);
    for (i = 0; i <= handle->dimension; i++) target[i] = strides[i];
    return DFTI_NO_ERROR;
}

long DftiCommitDescriptor(DFTI_DESCRIPTOR *handle)
{
    handle->committed = 1;
    return DFTI_NO_ERROR;
}

long DftiFreeDescriptor(DFTI_DESCRIPTOR **handle)
{
    free(*handle);
    *handle = NULL;
    return DFTI_NO_ERROR;
}

// Stand-in for the core numerics library's managed linear algebra, which the BLAS component extends.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Linear algebra operations in managed code, for both real and complex elements.
    /// </summary>
    public abstract class ManagedLinearAlgebraOperations : LinearAlgebraOperations<double, DoubleComplex>,
        ILinearAlgebraOperations<double>, ILinearAlgebraOperations<DoubleComplex>
    {
    }
}

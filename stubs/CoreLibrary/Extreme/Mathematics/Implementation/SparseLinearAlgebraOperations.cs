// Stand-in for the core numerics library's category of sparse linear algebra operations.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Implements sparse linear algebra operations.
    /// </summary>
    public abstract class SparseLinearAlgebraOperations<T, TComplex> : ImplementationBase
    {
    }
}

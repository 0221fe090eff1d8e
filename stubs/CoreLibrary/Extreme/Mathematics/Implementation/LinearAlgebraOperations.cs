// Stand-in for the core numerics library's category of basic linear algebra operations.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Implements basic linear algebra operations.
    /// </summary>
    public abstract class LinearAlgebraOperations<T, TComplex> : ImplementationBase
    {
    }
}

// Stand-in for the core numerics library's category of decomposition and solver operations.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Implements decomposition and solver operations.
    /// </summary>
    public abstract class DecompositionOperations<T, TComplex> : ImplementationBase
    {
    }
}

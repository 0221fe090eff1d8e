// Stand-in for the core numerics library's managed array functions, which the array component extends.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Array-wise functions in managed code.
    /// </summary>
    public abstract class ManagedArrayFunctions : ImplementationBase, IArrayFunctions<double>
    {
    }
}

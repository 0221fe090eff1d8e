// Stand-in for the core numerics library's category of array-wise functions.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Evaluates simple functions over arrays of type <typeparamref name="T"/>.
    /// </summary>
    public interface IArrayFunctions<T>
    {
    }
}

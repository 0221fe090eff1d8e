// Stand-in for the core numerics library's single-type linear algebra category.
namespace Extreme.Mathematics.Implementation
{
    /// <summary>
    /// Linear algebra operations on elements of type <typeparamref name="T"/>.
    /// </summary>
    public interface ILinearAlgebraOperations<T>
    {
    }
}

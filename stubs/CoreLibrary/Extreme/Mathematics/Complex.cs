// Stand-in for the core numerics library's generic complex number; src/ only names the type.
namespace Extreme.Mathematics
{
    /// <summary>
    /// A complex number whose parts are of type <typeparamref name="T"/>.
    /// </summary>
    public struct Complex<T>
    {
    }
}

// The start: does the core numerics library's part, which can't be had here, and no more. It
// creates the provider, lists its components, shares a thread count and commits transforms.
// Usage: dotnet run --project example -- THREADS SIZE...  (SIZE is N for 1D or RxC for 2D)
using System;
using System.Collections.Generic;
using System.Linq;
using Extreme.Mathematics;
using Extreme.Mathematics.Implementation;
using Extreme.Mathematics.SignalProcessing;

// Lists the one component the provider hands out for each operations category, sets the thread
// count from the first argument on the FFT and BLAS components, then tries each further size
// argument. For each size it builds a real and a complex transform, tries to commit it, reports
// the outcome and disposes it.
CoreProvider provider = new ParallelX86CoreProvider();
Show(provider.GetAllImplementations<LinearAlgebraOperations<double, DoubleComplex>>());
Show(provider.GetAllImplementations<ILinearAlgebraOperations<double>>());
Show(provider.GetAllImplementations<ILinearAlgebraOperations<DoubleComplex>>());
Show(provider.GetAllImplementations<DecompositionOperations<double, DoubleComplex>>());
Show(provider.GetAllImplementations<SparseLinearAlgebraOperations<double, DoubleComplex>>());
Show(provider.GetAllImplementations<IArrayFunctions<double>>());
Show(provider.GetAllImplementations<FftProvider<double, DoubleComplex>>());

FftProvider<double, DoubleComplex> fft = provider.Fft;
LinearAlgebraOperations<double, DoubleComplex> blas = provider.LinearAlgebraOperations;
Console.WriteLine($"FFT threads: {fft.MaxDegreeOfParallelism}");
// The parsed count goes to BLAS first, then the same value to FFT. A missing or non-numeric first
// argument throws before any transform is made.
fft.MaxDegreeOfParallelism = blas.MaxDegreeOfParallelism = int.Parse(args[0]);
Console.WriteLine($"FFT threads: {fft.MaxDegreeOfParallelism}, BLAS threads: {blas.MaxDegreeOfParallelism}");

foreach (string size in args.Skip(1))
{
    // "4x8" gives {4, 8} and the 2D branch; "16" gives {16} and the 1D branch.
    int[] n = Array.ConvertAll(size.Split('x'), int.Parse);
    FourierTransform[] transforms = n.Length == 1
        ? new FourierTransform[] { fft.Create1DRealFft(n[0]), fft.Create1DComplexFft(n[0]) }
        : new FourierTransform[] { fft.Create2DRealFft(n[0], n[1]), fft.Create2DComplexFft(n[0], n[1]) };
    foreach (FourierTransform transform in transforms)
    {
        // Lengths are read back from the transform, so the output shows the sizes it was built
        // with.
        string lengths = string.Join("x", Enumerable.Range(0, n.Length).Select(transform.GetLength));
        try
        {
            transform.Commit();
            Console.WriteLine($"{transform.Domain} {lengths}: committed {transform.Committed}");
        }
        catch (Exception)
        {
            Console.WriteLine($"{transform.Domain} {lengths}: Commit failed");
        }
        finally
        {
            // Runs whether Commit succeeded or threw, so every transform created is disposed.
            transform.Dispose();
        }
    }
}

static void Show<T>(IEnumerable<T> components)
{
    // T is unconstrained, so the cast to ImplementationBase must go through object. Single throws
    // unless exactly one implementation is listed.
    ImplementationBase component = (ImplementationBase)(object)components.Single();
    Console.WriteLine($"{typeof(T)}: {component.Name} ({component.Platform})");
}

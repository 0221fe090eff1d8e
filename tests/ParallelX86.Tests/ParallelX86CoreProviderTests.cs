/*
 * Checks the provider's components: each category query yields only the object its property
 * returns, every component reports the same name and x86 platform, the FFT thread count is shared
 * across provider instances, and created transforms keep their domain and lengths, survive
 * repeated commit and dispose, and throw on committing a zero length.
 */
using System;
using System.Reflection;
using Extreme.Mathematics;
using Extreme.Mathematics.Implementation;
using Extreme.Mathematics.SignalProcessing;
using Xunit;

namespace ParallelX86.Tests
{
    public class ParallelX86CoreProviderTests
    {
        readonly CoreProvider provider = new ParallelX86CoreProvider();

        [Fact]
        public void EachCategoryGetsItsOneComponent()
        {
            Assert.Same(provider.LinearAlgebraOperations,
                Assert.Single(provider.GetAllImplementations<LinearAlgebraOperations<double, DoubleComplex>>()));
            // The linear algebra component serves both the real and the complex single-type
            // interfaces, so all three queries yield the same object.
            Assert.Same(provider.LinearAlgebraOperations,
                Assert.Single(provider.GetAllImplementations<ILinearAlgebraOperations<double>>()));
            Assert.Same(provider.LinearAlgebraOperations,
                Assert.Single(provider.GetAllImplementations<ILinearAlgebraOperations<DoubleComplex>>()));
            Assert.Same(provider.DecompositionOperations,
                Assert.Single(provider.GetAllImplementations<DecompositionOperations<double, DoubleComplex>>()));
            Assert.Same(provider.SparseBlas,
                Assert.Single(provider.GetAllImplementations<SparseLinearAlgebraOperations<double, DoubleComplex>>()));
            Assert.Same(provider.ArrayFunctions, Assert.Single(provider.GetAllImplementations<IArrayFunctions<double>>()));
            Assert.Same(provider.Fft, Assert.Single(provider.GetAllImplementations<FftProvider<double, DoubleComplex>>()));
            // A category with a different complex type has no implementation here, and the query
            // returns null rather than an empty sequence.
            Assert.Null(provider.GetAllImplementations<LinearAlgebraOperations<double, Complex<double>>>());
            foreach (ImplementationBase component in new ImplementationBase[] { provider.LinearAlgebraOperations,
                provider.DecompositionOperations, provider.SparseBlas, (ImplementationBase)provider.ArrayFunctions, provider.Fft })
            {
                Assert.Equal("Intel® Math Kernel Library based implementation for x86", component.Name);
                Assert.Equal(ProcessorArchitecture.X86, component.Platform);
            }
        }

        [Fact]
        public void FftThreadCountIsSharedWithTheKernel()
        {
            // Adding one guarantees the new value differs from the current one, so the check below
            // can only pass if the setting is shared.
            int threads = provider.Fft.MaxDegreeOfParallelism + 1;
            provider.Fft.MaxDegreeOfParallelism = threads;
            Assert.True(provider.Fft.HasSharedDegreeOfParallelism);
            // A separately constructed FFT provider reading the same count shows that the count is
            // not held per instance.
            Assert.Equal(threads, new ParallelX86FftProvider().MaxDegreeOfParallelism);
        }

        [Fact]
        public void FftProviderCreatesTransformsThatCommitAndDisposeOnce()
        {
            FftProvider<double, DoubleComplex> fft = provider.Fft;
            Fft real = fft.Create1DRealFft(100);
            Fft complex = fft.Create1DComplexFft(100);
            Fft2D real2D = fft.Create2DRealFft(4, 6);
            Fft2D complex2D = fft.Create2DComplexFft(4, 6);
            Assert.Equal((FftDomain.Real, 100), (real.Domain, real.GetLength(0)));
            Assert.Equal((FftDomain.Complex, 100), (complex.Domain, complex.GetLength(0)));
            Assert.Equal((FftDomain.Real, 4, 6), (real2D.Domain, real2D.GetLength(0), real2D.GetLength(1)));
            Assert.Equal((FftDomain.Complex, 4, 6), (complex2D.Domain, complex2D.GetLength(0), complex2D.GetLength(1)));

            real.Commit();
            Assert.True(real.Committed);
            // A second commit and a second dispose must not throw.
            real.Commit();
            real.Dispose();
            real.Dispose();

            Fft empty = fft.Create1DRealFft(0);
            // The test expects committing a zero-length transform to throw exactly Exception,
            // since Assert.Throws does not accept derived types.
            Assert.Throws<Exception>(() => empty.Commit());
            empty.Dispose();

            complex2D.Commit();
            complex2D.Dispose();
            Fft2D empty2D = fft.Create2DRealFft(4, 0);
            Assert.Throws<Exception>(() => empty2D.Commit());
            empty2D.Dispose();
        }
    }
}

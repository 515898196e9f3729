/*
 * Turns a Comparison<T> delegate into an IComparer<T> through a private wrapper class, so code
 * that needs a comparer object can take a lambda. Create rejects a null delegate, and the wrapper
 * forwards each comparison unchanged.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor.Framework.Utils
{
    // <summary>
    // Provides factory methods for creating an <see cref="IComparer{T}"/>.
    // </summary>
    internal static class ComparerFactory
    {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IComparer<T> Create<T>(Comparison<T> comparison)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

            return new ComparisonComparer<T>(comparison);
        }

        private class ComparisonComparer<T> : IComparer<T>
        {
            private readonly Comparison<T> _comparison;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ComparisonComparer(Comparison<T> comparison)
            {
                _comparison = comparison;
            }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public int Compare(T x, T y)
            {
                // The result keeps the delegate's sign convention as is: negative, zero or
                // positive.
                return _comparison(x, y);
            }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Equals(object obj)
            {
                // Two wrappers are equal when their delegates are equal, which for delegates means
                // the same target and method.
                return obj is ComparisonComparer<T> && _comparison.Equals(((ComparisonComparer<T>)obj)._comparison);
            }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override int GetHashCode()
            {
                // Hashing the delegate keeps GetHashCode consistent with Equals.
                return _comparison.GetHashCode();
            }
        }
    }
}

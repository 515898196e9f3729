using System;
using AsyncHelpers;
using Xunit;

namespace JalvaDor.Tests
{
    public class AsyncActionExtensionsTests
    {
        // With nothing to run, the completion still comes, so a caller waiting on it goes on.
        [Fact]
        public void EmptySequence_StillCompletes()
        {
            var completions = 0;

            new int[0].ForEachAsync(item => { }, () => completions++);
            ((Action<int>)(item => { })).InvokeAllAsync(new int[0], () => completions++);

            Assert.Equal(2, completions);
        }
    }
}

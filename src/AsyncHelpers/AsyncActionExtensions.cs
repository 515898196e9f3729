/*
 * Runs an action over items, either in order on the calling thread or through delegate
 * BeginInvoke, and then signals completion with a callback. The async forms take a snapshot of the
 * items and count finished calls with Interlocked.Increment on a shared local counter. The
 * completion that brings the count to the total runs the callback. ForEachAsync goes through
 * InvokeAsync, while InvokeAllAsync calls BeginInvoke itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AsyncHelpers
{
    static class AsyncActionExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ForEachInvoke<T>(this IEnumerable<T> items, Action<T> action)
        {
            // An exception from action stops the remaining items.
            foreach (var item in items)
            {
                action(item);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InvokeAllAsync<T>(this Action<T> action, IEnumerable<T> items, Action callback)
        {
            // The list is a snapshot so total matches the number of calls started. With no items
            // no call completes, so the callback runs at once.
            var all = items.ToList();
            var total = all.Count();
            var count = 0;
            if (total == 0)
            {
                callback();
            }
            all.ForEach(item =>
            {
                action.BeginInvoke(item, result =>
                {
                    // The increment returns the new value atomically, so exactly one completion
                    // matches total. With 3 items, the third call to finish reaches 3 and runs the
                    // callback on its own thread.
                    if (Interlocked.Increment(ref count) == total)
                    {
                        callback();
                    }
                }, null);
            });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InvokeAsync<T>(this Action<T> action, T value, Action callback)
        {
            // The IAsyncResult is ignored, and the callback runs once the call finishes.
            action.BeginInvoke(value, x => callback(), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ForEachAsync<T>(this IEnumerable<T> list,Action<T> act,Action finalMethod)
        {
            // An empty list runs finalMethod at once, as no call completes to reach it.
            var all = list.ToList();
            var total = all.Count();
            var count = 0;
            if (total == 0)
            {
                finalMethod();
            }
            all.ForEach(x =>
                {
                    act.InvokeAsync(x, () =>
                    {
                        // The same counting applies here as in InvokeAllAsync.
                        if (Interlocked.Increment(ref count) == total)
                        {
                            finalMethod();
                        }
                    });
                });
        }
        
    }
}

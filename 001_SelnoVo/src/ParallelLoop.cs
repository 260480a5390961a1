/*
 * Runs a loop body over the range [from, to) on new background threads, one contiguous chunk per
 * thread, and blocks until every chunk is done. Each worker signals its own AutoResetEvent, and
 * the caller waits on all of them before rethrowing the first recorded exception wrapped in
 * InvalidOperationException. Bodies run concurrently, so any state they share must be synchronized
 * by the caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

internal static class ParallelLoop
{
    private static int threadCount;

    static ParallelLoop()
    {
        // This default thread count applies whenever ForRange receives a threads value below 1,
        // which For always passes.
        threadCount = 8;
    }

    public static void For(int from, int to, Action<int> body)
    {
        ParallelLoop.ForRange(from, to, -1, 1, (range) =>
        {
            for (int index = range.From; index < range.To; index++)
            {
                body(index);
            }
        });
    }

    public static void ForRange(int from, int to, int threads, int minChunkSize, Action<ParallelLoop.IndexRange> body)
    {
        if (threads < 1)
        {
            threads = threadCount;
        }
        // Example: 0 to 100 with 8 threads gives chunks of 1 + 100/8 = 13, the last covering 91 to
        // 100. With 0 to 10 the chunk size is 2, so workers 5 to 7 get empty ranges and signal at
        // once.
        int chunkSize = Math.Max(minChunkSize, 1 + (to - from) / threads);
        ParallelLoop.ParallelState state = new ParallelLoop.ParallelState();
        state.Action = body;
        state.DoneEvents = new AutoResetEvent[threads];
        for (int i = 0; i < threads; i++)
        {
            ParallelLoop.WorkerItem worker = new ParallelLoop.WorkerItem();
            worker.Shared = state;
            worker.Index = i;
            worker.Start2 = from + i * chunkSize;
            worker.End = Math.Min(to, from + (i + 1) * chunkSize);
            worker.Shared.DoneEvents[worker.Index] = new AutoResetEvent(false);
            // An empty chunk still needs a signaled event, or the wait below would block forever.
            if (worker.Start2 >= worker.End)
            {
                worker.Shared.DoneEvents[worker.Index].Set();
            }
            else
            {
                new Thread(new ParameterizedThreadStart(worker.RunWorker))
                {
                    IsBackground = true
                }.Start();
            }
        }
        for (int j = 0; j < threads; j++)
        {
            state.DoneEvents[j].WaitOne();
        }
        if (state.Error != null)
        {
            throw new InvalidOperationException("A loop body threw an exception.", state.Error);
        }
    }

    public struct IndexRange
    {
        /// <summary>
        /// From is inclusive and To is exclusive.
        /// </summary>
        public int From;

        public int To;

        public override string ToString()
        {
            return this.From.ToString() + " - " + this.To.ToString();
        }
    }

    private sealed class ParallelState
    {
        public Action<ParallelLoop.IndexRange> Action;

        public AutoResetEvent[] DoneEvents;

        public Exception Error;
    }

    private sealed class WorkerItem
    {
        public int Start2;

        public int End;

        public int Index;

        public ParallelLoop.ParallelState Shared;

        /// <summary>
        /// An exception thrown by the body is recorded for the caller, and Set always runs.
        /// </summary>
        internal void RunWorker(object state)
        {
            ParallelLoop.IndexRange range = default(ParallelLoop.IndexRange);
            range.From = this.Start2;
            range.To = this.End;
            try
            {
                this.Shared.Action(range);
            }
            catch (Exception ex)
            {
                Interlocked.CompareExchange(ref this.Shared.Error, ex, null);
            }
            finally
            {
                this.Shared.DoneEvents[this.Index].Set();
            }
        }
    }
}

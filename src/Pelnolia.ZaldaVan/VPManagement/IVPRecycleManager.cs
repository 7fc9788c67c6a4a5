/*
 * Memory manager over the .NET garbage collector. It exposes per-generation counters and heap
 * sizes, a collection mode and a background collect loop with an interval. It also offers
 * synchronous and plain collect calls, a memory check and an event for insufficient memory.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    #region Delegate

    /// <summary>
    /// The vp insufficient memory.
    /// </summary>
    /// <param name="systemDemand">
    /// The system demand.
    /// </param>
    /// <param name="systemAvail">
    /// The system avail.
    /// </param>
    public delegate void DVPInsufficientMemory(int systemDemand, int systemAvail);

    #endregion

    [ComVisible(false)]
    public interface IVPRecycleManager
    {
        /// <summary>
        /// GenerationCount is read-only, while CollectUntilGeneration has a setter.
        /// </summary>
        int GenerationCount { get; }

        int CollectUntilGeneration { get; set; }

        /// <summary>
        /// Counters exist for generations 0 to 3.
        /// </summary>
        int CounterGen0 { get; }

        int CounterGen1 { get; }

        int CounterGen2 { get; }

        int CounterGen3 { get; }

        /// <summary>
        /// Allocated memory is offered in both kilobytes and megabytes as long values.
        /// </summary>
        long AllocatedMemorySizeInKByte { get; }

        long AllocatedMemorySizeInMByte { get; }

        long LargeObjectHeapSize { get; }

        long Generation0HeapSize { get; }

        long Generation1HeapSize { get; }

        long Generation2HeapSize { get; }

        /// <summary>
        /// Uses the System GCCollectionMode enum.
        /// </summary>
        GCCollectionMode CollectionMode { get; set; }

        /// <summary>
        /// Read-only flag for the background collect loop.
        /// </summary>
        bool IsRunningAsync { get; }

        /// <summary>
        /// Settable interval in milliseconds, which StartBackgroundCollect also takes.
        /// </summary>
        int IntervalInMsec { get; set; }

        event DVPInsufficientMemory InsufficientMemory;

        /// <summary>
        /// StartBackgroundCollect and StopBackgroundCollect return bool outcomes.
        /// </summary>
        bool StartBackgroundCollect(int intervalInMsec);

        bool StopBackgroundCollect();

        /// <summary>
        /// CollectSynchron and Collect are separate calls.
        /// </summary>
        void CollectSynchron();

        void Collect();

        /// <summary>
        /// The test size is given in megabytes.
        /// </summary>
        bool IsMemoryInsufficent(int testSizeInMb);
    }
}

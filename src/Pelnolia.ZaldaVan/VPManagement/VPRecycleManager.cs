/*
 * Wraps the .NET garbage collector: it reads collection counts and heap sizes, runs collections on
 * demand or from a thread-pool timer, and checks whether a given number of megabytes can still be
 * reserved. Collect, CollectSynchron and the timer all read the shared CollectUntilGeneration and
 * CollectionMode settings. One lock serializes timer start, stop and IsRunningAsync, and Dispose
 * stops the timer. Heap sizes and free memory come from Windows performance counters and read as 0
 * when a counter can't be read.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Threading;
using Pelnolia.ZaldaVan.VPManagement.Logging;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Überwacht die Speicherbereinigung: Zähler und Heap-Größen, Bereinigung auf Anforderung oder im Hintergrund
    /// in einem Intervall, Prüfung auf genügend freien Speicher.
    /// </summary>
    [ComVisible(false)]
    public class VPRecycleManager : IVPRecycleManager, IDisposable
    {
        #region Constants

        /// <summary>
        /// Category of every heap-size counter; the instance is the current process name.
        /// </summary>
        private const string ClrMemoryCategory = ".NET CLR Memory";

        #endregion

        #region Variables

        private readonly object _sync = new object();
        /// <summary>
        /// Non-null exactly between a successful StartBackgroundCollect and the next
        /// StopBackgroundCollect.
        /// </summary>
        private Timer _backgroundTimer;

        #endregion

        #region Events

        public event DVPInsufficientMemory InsufficientMemory;

        #endregion

        #region Constructors

        public VPRecycleManager()
        {
            // By default all generations are collected; with MaxGeneration 2 that is generations 0
            // to 2.
            CollectUntilGeneration = GC.MaxGeneration;
            CollectionMode = GCCollectionMode.Optimized;
        }

        #endregion

        #region Properties

        public int GenerationCount
        {
            // Counts generation 0 as well, so MaxGeneration 2 gives 3.
            get { return GC.MaxGeneration + 1; }
        }

        public int CollectUntilGeneration { get; set; }

        public int CounterGen0
        {
            get { return GC.CollectionCount(0); }
        }

        public int CounterGen1
        {
            get { return GC.CollectionCount(1); }
        }

        public int CounterGen2
        {
            get { return GC.CollectionCount(2); }
        }

        /// <summary>
        /// Bereinigungen des Large Object Heap; er wird mit der Generation 2 bereinigt.
        /// </summary>
        public int CounterGen3
        {
            get { return GC.CollectionCount(GC.MaxGeneration); }
        }

        public long AllocatedMemorySizeInKByte
        {
            // GetTotalMemory(false) doesn't force a collection first. The division truncates:
            // 1,572,864 bytes gives 1536 KB here and 1 MB below.
            get { return GC.GetTotalMemory(false) / 1024; }
        }

        public long AllocatedMemorySizeInMByte
        {
            get { return GC.GetTotalMemory(false) / (1024 * 1024); }
        }

        public long LargeObjectHeapSize
        {
            get { return ReadClrMemoryCounter("Large Object Heap size"); }
        }

        public long Generation0HeapSize
        {
            get { return ReadClrMemoryCounter("Gen 0 heap size"); }
        }

        public long Generation1HeapSize
        {
            get { return ReadClrMemoryCounter("Gen 1 heap size"); }
        }

        public long Generation2HeapSize
        {
            get { return ReadClrMemoryCounter("Gen 2 heap size"); }
        }

        public GCCollectionMode CollectionMode { get; set; }

        public bool IsRunningAsync
        {
            get
            {
                lock (_sync)
                    return _backgroundTimer != null;
            }
        }

        /// <summary>
        /// Only StartBackgroundCollect writes this; setting it later doesn't change a running
        /// timer.
        /// </summary>
        public int IntervalInMsec { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Startet die Bereinigung im Hintergrund im Intervall; falsch, wenn sie schon läuft.
        /// </summary>
        public bool StartBackgroundCollect(int intervalInMsec)
        {
            lock (_sync)
            {
                // A second start or a nonpositive interval is refused; to change the interval,
                // stop first.
                if (_backgroundTimer != null || intervalInMsec <= 0)
                    return false;
                IntervalInMsec = intervalInMsec;
                // Due time and period are both the interval: 5000 runs the first collection after
                // 5 s and then every 5 s on a thread-pool thread. Each tick reads the current
                // generation and mode.
                _backgroundTimer = new Timer(state => Collect(), null, intervalInMsec, intervalInMsec);
                return true;
            }
        }

        /// <summary>
        /// Hält die Bereinigung im Hintergrund an; falsch, wenn sie nicht lief.
        /// </summary>
        public bool StopBackgroundCollect()
        {
            lock (_sync)
            {
                if (_backgroundTimer == null)
                    return false;
                _backgroundTimer.Dispose();
                _backgroundTimer = null;
                return true;
            }
        }

        /// <summary>
        /// Bereinigt blockierend, wartet auf die Finalizer und gibt deren Objekte frei.
        /// </summary>
        public void CollectSynchron()
        {
            // The first pass queues finalizable objects, the wait lets their finalizers run, and
            // the second pass reclaims them; both passes block.
            GC.Collect(CollectUntilGeneration, CollectionMode, true);
            GC.WaitForPendingFinalizers();
            GC.Collect(CollectUntilGeneration, CollectionMode, true);
        }

        /// <summary>
        /// Stößt eine Bereinigung bis zur eingestellten Generation an.
        /// </summary>
        public void Collect()
        {
            // Non-blocking request; in Optimized mode the runtime may decide not to collect at
            // all.
            GC.Collect(CollectUntilGeneration, CollectionMode, false);
        }

        /// <summary>
        /// Prüft, ob <paramref name="testSizeInMb"/> MByte verfügbar sind; wenn nicht, meldet es InsufficientMemory.
        /// </summary>
        public bool IsMemoryInsufficent(int testSizeInMb)
        {
            try
            {
                // The reservation is released at once, so nothing stays held. A size of zero or
                // less makes MemoryFailPoint throw ArgumentOutOfRangeException, which isn't caught
                // here.
                using (new MemoryFailPoint(testSizeInMb))
                    return false;
            }
            catch (InsufficientMemoryException)
            {
                // Passes the requested size and the machine-wide available megabytes, or 0 if that
                // counter can't be read.
                InsufficientMemory?.Invoke(testSizeInMb, (int)ReadCounter("Memory", "Available MBytes", null));
                return true;
            }
        }

        private static long ReadClrMemoryCounter(string counterName)
        {
            return ReadCounter(ClrMemoryCategory, counterName, Process.GetCurrentProcess().ProcessName);
        }

        private static long ReadCounter(string categoryName, string counterName, string instanceName)
        {
            try
            {
                // A null instance opens a single-instance category such as Memory; the counter is
                // opened read-only.
                using (var counter = instanceName == null
                           ? new PerformanceCounter(categoryName, counterName, true)
                           : new PerformanceCounter(categoryName, counterName, instanceName, true))
                    return counter.RawValue;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                // Only these two exceptions are logged and mapped to 0; any other propagates.
                VPLoggingFunctions.Debug(typeof(VPRecycleManager), string.Format("Performance counter '{0}\\{1}' not readable: {2}", categoryName, counterName, ex.Message));
                return 0;
            }
        }

        public void Dispose()
        {
            // A second Dispose does nothing further, because StopBackgroundCollect then returns
            // false.
            StopBackgroundCollect();
        }

        #endregion
    }
}

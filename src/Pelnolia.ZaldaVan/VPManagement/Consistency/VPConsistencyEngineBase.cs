/*
 * Runs a background loop that takes queued consistency members one at a time and checks each on
 * its own task, with at most maxThreads checks running at once through a semaphore. Requests are
 * deduplicated. A member already waiting is not queued again. A member requested while its own
 * check runs is flagged instead, then requeued once that check finishes and a delay has passed.
 * Members can be queued at any time, but nothing is taken from the queue until StartEngine runs.
 * OnInitialize runs once, on the first pass of the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;
using Pelnolia.ZaldaVan.VPManagement.Logging;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public abstract class VPConsistencyEngineBase : IVPConsistencyEngine
    {
        #region Fields (10) 

        private bool _isInitialized;
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Work queue consumed by RunEngine. A member appears in it at most once, because entries
        /// are only added after a successful TryAdd on _consistencyMembersToCheckDictionary.
        /// </summary>
        private readonly BlockingCollection<IVPConsistencyMember> _consistencyMembersToCheck;
        /// <summary>
        /// Mirrors which members are waiting in _consistencyMembersToCheck, because the blocking
        /// queue itself offers no fast contains test.
        /// </summary>
        private readonly ConcurrentDictionary<IVPConsistencyMember, bool> _consistencyMembersToCheckDictionary;
        /// <summary>
        /// Members whose check is in progress: added when taken from the queue, removed in the
        /// check's finally block.
        /// </summary>
        private readonly ConcurrentDictionary<IVPConsistencyMember, bool> _activeConsistencyMembers;
        /// <summary>
        /// Members requested again while their check was running. Each is requeued once after that
        /// check ends, however many requests arrived meanwhile.
        /// </summary>
        private readonly ConcurrentDictionary<IVPConsistencyMember, bool> _consistencyMembersToQueue;
        /// <summary>
        /// Recreated on every StartEngine and limits concurrent checks to _maxThreads.
        /// </summary>
        private SemaphoreSlim _semaphoreSlim;
        /// <summary>
        /// How long a finished check waits before requeueing a member that was requested during
        /// that check.
        /// </summary>
        private readonly TimeSpan _delayForDuplicatesCheck;

        // Protected Fields (1) 

        protected IVPConsistencyEngineContext Context;
        private readonly int _maxThreads;

        #endregion Fields 

        #region Properties (3) 

        public abstract string Name
        {
            get;
        }

        public Guid Id
        {
            get;
            protected set;
        }

        public virtual bool IsRunning
        {
            get;
            protected set;
        }

        #endregion Properties 

        #region Constructors (1) 

        protected VPConsistencyEngineBase(Guid id, IVPConsistencyEngineContext context, int maxThreads, TimeSpan delayForDuplicatesCheck)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            Id = id;
            Context = context;
            _maxThreads = maxThreads;
            _delayForDuplicatesCheck = delayForDuplicatesCheck;
            _consistencyMembersToCheck = new BlockingCollection<IVPConsistencyMember>();
            _consistencyMembersToCheckDictionary = new ConcurrentDictionary<IVPConsistencyMember, bool>();
            _activeConsistencyMembers = new ConcurrentDictionary<IVPConsistencyMember, bool>();
            _consistencyMembersToQueue = new ConcurrentDictionary<IVPConsistencyMember, bool>();
        }

        #endregion Constructors 

        #region Methods (11) 

        // Public Methods (3) 

        public virtual void StartEngine()
        {
            // Each start creates a fresh token source and semaphore, so StopEngine followed by
            // StartEngine begins with full capacity and an uncancelled token.
            IsRunning = true;
            _cancellationTokenSource = new CancellationTokenSource();
            _semaphoreSlim = new SemaphoreSlim(_maxThreads);
            // The loop runs on a long-running task, and the provider passes it a token that is
            // linked with the engine's own token in RunEngine.
            VPThreadProvider.Instance.StartLongRunTaskObserved(RunEngine);
        }

        public virtual void StopEngine()
        {
            // The null-conditional lets StopEngine run on an engine that was never started.
            _cancellationTokenSource?.Cancel();
            IsRunning = false;
        }

        public virtual void QueueConsistencyCheck(IVPConsistencyMember consistencyMember)
        {
            AddConsistencyMember(consistencyMember);
        }


        // Private Methods (8) 

        private void RunEngine(CancellationToken cancellationToken)
        {
            // Unlocked fast-path check; Initialize repeats the test under a lock.
            if (!_isInitialized)
            {
                Initialize();
            }
            // The linked token ends the loop when either StopEngine cancels or the thread provider
            // cancels its own token.
            var enginteToken = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token, cancellationToken);
            IVPConsistencyMember member;
            while(!enginteToken.Token.IsCancellationRequested)
            {
                // Blocks until a member is available, and returns null when the token is cancelled
                // while waiting.
                member = GetNextConsistencyMember(enginteToken.Token);
                if (member != null)
                {
                    try
                    {
                        _semaphoreSlim.Wait(enginteToken.Token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // Hands the member to its own task and returns at once, so the loop can take
                    // the next member while checks run in parallel up to the semaphore limit.
                    CheckConsistency(member, enginteToken.Token);
                }
            }
        }

        private void Initialize()
        {
            lock (this)
            {
                // Tested again inside the lock so OnInitialize runs at most once even if two
                // RunEngine loops start together.
                if (!_isInitialized)
                {
                    OnInitialize();
                    _isInitialized = true;
                }
            }            
        }

        private void CheckConsistency(IVPConsistencyMember consistencyMember, CancellationToken cancellationToken)
        {
            // Captures the current semaphore so the release goes to the instance used for this
            // check, even if a later StartEngine replaces _semaphoreSlim.
            var semaphore = _semaphoreSlim;
            VPThreadProvider.Instance.StartAttachedLongRunTask(() =>
            {
                try
                {
                    // An exception from a subclass check is reported through VPDebugProvider.Fail
                    // and does not end the engine loop.
                    OnCheckConsistency(consistencyMember, cancellationToken);
                }
                catch (Exception e)
                {
                    VPDebugProvider.Fail(e.Message);
                }
                finally
                {
                    VPDebugProvider.WriteLine(string.Format("Consistency check for {0} done!", consistencyMember.Name));
                    // Order matters here. The slot is released and the member is removed from the
                    // active set before CheckMembersToQueue. AddConsistencyMember then sees the
                    // member as inactive and puts it back in the work queue.
                    semaphore.Release();
                    bool removerResult;
                    _activeConsistencyMembers.TryRemove(consistencyMember, out removerResult);
                    CheckMembersToQueue(consistencyMember, cancellationToken);
                }
            });
        }

        private void CheckMembersToQueue(IVPConsistencyMember consistencyMember, CancellationToken cancellationToken)
        {
            if (_consistencyMembersToQueue.ContainsKey(consistencyMember))
            {
                try
                {
                    // Waits for _delayForDuplicatesCheck or until cancellation, whichever comes
                    // first, on the check's own task.
                    cancellationToken.WaitHandle.WaitOne(_delayForDuplicatesCheck);
                }
                catch (OperationCanceledException)
                {
                }
                bool removerResult;
                // The flag is removed before AddConsistencyMember is called, because that method
                // returns at once for any member still flagged.
                _consistencyMembersToQueue.TryRemove(consistencyMember, out removerResult);
                AddConsistencyMember(consistencyMember);
            }
        }

        protected abstract void OnInitialize();
        protected abstract void OnCheckConsistency(IVPConsistencyMember consistencyMember, CancellationToken token);

        private void AddConsistencyMember(IVPConsistencyMember consistencyMember)
        {
            
            // A rerun is already pending, so repeated requests during one check collapse into a
            // single rerun.
            if (_consistencyMembersToQueue.ContainsKey(consistencyMember))
            {
                return;
            }

            // The member is being checked: flag it for a rerun instead of queueing it now.
            if (_activeConsistencyMembers.ContainsKey(consistencyMember))
            {
                _consistencyMembersToQueue.TryAdd(consistencyMember, true);
                // If the member is still active, its finishing check will find the flag and
                // requeue it. If it has already finished, that check may have missed the flag, so
                // this call tries to take the flag back itself. Success means this call queues the
                // member below. Failure means the finishing check took the flag and requeues the
                // member, so this call stops.
                if (_activeConsistencyMembers.ContainsKey(consistencyMember))
                {
                    return;
                }
                bool queuedResult;
                if (!_consistencyMembersToQueue.TryRemove(consistencyMember, out queuedResult))
                {
                    return;
                }
            }

            // Example: two QueueConsistencyCheck calls for member m before the loop takes it. The
            // first TryAdd succeeds and enqueues m, the second fails, so m is checked once.
            if (_consistencyMembersToCheckDictionary.TryAdd(consistencyMember, true))
            {
                _consistencyMembersToCheck.TryAdd(consistencyMember);
            }
        }

        private IVPConsistencyMember GetNextConsistencyMember(CancellationToken cancellationToken)
        {
            try
            {
                IVPConsistencyMember member;
                // A timeout of -1 waits without limit, and cancellation raises
                // OperationCanceledException, which is caught below.
                if (_consistencyMembersToCheck.TryTake(out member, -1, cancellationToken))
                {
                    // The member is marked active before it leaves the waiting dictionary, so a
                    // concurrent AddConsistencyMember always finds it in one of the two.
                    _activeConsistencyMembers.TryAdd(member, true);
                    bool result;
                    _consistencyMembersToCheckDictionary.TryRemove(member, out result);
                    return member;
                }
            }
            catch (OperationCanceledException)
            {
            }
            return null;
        }

        #endregion Methods 

        #region IDisposable

        /// <summary>
        /// Dispose does not stop the engine; it only runs OnDispose.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnDispose()
        {
            try
            {
                Context = null;
            }
            finally
            {
                // The finally makes sure the closing message with the engine Id is logged even if
                // an override's cleanup throws.
                VPLoggingFunctions.Write(this, string.Format("Consistency engine [{0}] task closed..", Id), VPLogCategory.Debug);
            }
            
        }

        #endregion
    }
    
}

/*
 * Runs caller delegates as TPL tasks through one shared instance, with creation options chosen by
 * method name: fairness, long-running, attached to the parent, or a mix. The "Observed" variants
 * pair each task with a CancellationTokenSource, hand that token both to StartNew and to the
 * delegate, and record the pair in Observing. SignalCancelOnRegisteredCancellationToken is the
 * shutdown path. It cancels every registered source, waits up to 30 seconds for the registered
 * tasks, and reports cancellations and faults through ZaldaVanException. It then empties
 * Observing, disposing each source and each finished task. Unobserved tasks never enter Observing,
 * so that method neither cancels nor waits for them.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Exposed as a process-wide instance through Instance, while the protected constructor still
    /// lets subclasses create their own.
    /// </summary>
    [ComVisible(false)]
    public class VPThreadProvider : IVPThreadProvider
    {
        #region Static Methods for Lazy Create Instance
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the factory at most once, even when
        /// the first calls to Instance race, so all callers of Instance share one Observing
        /// dictionary.
        /// </summary>
        private static readonly Lazy<IVPThreadProvider> LazyInstance = new Lazy<IVPThreadProvider>(() => new VPThreadProvider());

        public static IVPThreadProvider Instance => LazyInstance.Value;
        #endregion

        #region Public Properties
        /// <summary>
        /// Maps each registered source to its task; a source can be a key only once. Entries are
        /// removed only by SignalCancelOnRegisteredCancellationToken, so finished tasks stay here
        /// until then.
        /// </summary>
        public ConcurrentDictionary<CancellationTokenSource, Task> Observing { get; private set; }
        #endregion

        #region Constructor and Initialize
        /// <summary>
        /// Each construction gets its own empty dictionary, separate from the one held by Instance.
        /// </summary>
        protected VPThreadProvider()
        {
            Observing = new ConcurrentDictionary<CancellationTokenSource, Task>();
        }
        #endregion

        #region IVPThreadProvider Members
        /// <summary>
        /// The new source is not registered; the caller owns it unless it is later passed to
        /// RegisterCancellationTokenSource, after which the shutdown path disposes it.
        /// </summary>
        public CancellationTokenSource CreateCancellationTokenSource()
        {
            return new CancellationTokenSource();
        }

        /// <summary>
        /// Order matters: cancel first so cooperative tasks can stop, then wait, then remove and
        /// dispose, so no source is disposed while a task may still read its token during the wait.
        /// </summary>
        public bool SignalCancelOnRegisteredCancellationToken()
        {
            // ToArray takes a snapshot, so sources registered during the loop are not cancelled by
            // this pass; sources already cancelled are skipped.
            foreach (var item in Observing.Keys.ToArray().Where(cts => !cts.IsCancellationRequested))
            {
                item.Cancel();
            }
            try
            {
                // Waits at most 30000 ms (30 s). If that time runs out, WaitAll returns false,
                // which is ignored here, and control goes straight to the finally block. If every
                // task ends inside the window and any was cancelled or faulted, one
                // AggregateException carries them all. With no registered tasks the wait returns
                // at once.
                Task.WaitAll(Observing.Values.ToArray(), 30000);
            }
            catch (AggregateException aex)
            {
                // Each inner exception is reported on its own, so one cancelled task and one
                // faulted task produce two reports.
                foreach (var exObj in aex.InnerExceptions)
                {
                    // A cancelled task is reported as a warning with its Id; any other exception,
                    // such as a fault, is reported at the default type with its type name and
                    // message.
                    if (exObj is TaskCanceledException)
                        new ZaldaVanException(((TaskCanceledException)exObj).Task, "::SignalCancelOnRegisteredCancellationToken", string.Format(ZaldaVanLanguageManager.Instance.GetText(100101106, "@A task (Id: {0}) is canceled."), ((TaskCanceledException)exObj).Task.Id)) { Type = EVPErrorTypes.Warning }.Flush();
                    else
                        new ZaldaVanException(exObj.Source, "::SignalCancelOnRegisteredCancellationToken", string.Format(ZaldaVanLanguageManager.Instance.GetText(100101107, "@A task is canceled with exception {0} - {1}."),exObj.GetType().Name, exObj.Message)).Flush();
                }
            }
            finally
            {
                // Runs whether the wait completed, timed out or threw. TryRemove skips a key
                // another thread has already removed, so no entry is disposed twice by concurrent
                // calls.
                foreach (var objKey in Observing.Keys.ToArray())
                {
                    if (Observing.TryRemove(objKey, out var taskObj))
                    {
                        // This also disposes sources that callers passed into the
                        // StartAttached…Observed overloads; reading Token from a disposed source
                        // throws ObjectDisposedException, so callers must not reuse them.
                        objKey?.Dispose();
                        if (taskObj != null)
                        {
                            // Task.Dispose throws InvalidOperationException unless the task is in
                            // a final state, so only Canceled, Faulted and RanToCompletion tasks
                            // are disposed. For example, a task that ignores its token and is
                            // still Running after 30 s gets a warning and is left undisposed,
                            // although its entry is already removed.
                            switch (taskObj.Status)
                            {
                                case TaskStatus.Created:
                                case TaskStatus.Running:
                                case TaskStatus.WaitingForActivation:
                                case TaskStatus.WaitingForChildrenToComplete:
                                case TaskStatus.WaitingToRun:
                                    new ZaldaVanException(taskObj, "::SignalCancelOnRegisteredCancellationToken", string.Format(ZaldaVanLanguageManager.Instance.GetText(100101108, "@A task is continue running with state {0}."), taskObj.Status)) { Type = EVPErrorTypes.Warning }.Flush();
                                    continue;
                                case TaskStatus.Canceled:
                                case TaskStatus.Faulted:
                                case TaskStatus.RanToCompletion:
                                    taskObj.Dispose();
                                    break;
                            }
                        }
                    }
                }
            }

            // The result is true once cleanup finishes, even after a timeout or reported faults.
            return true;
        }

        /// <summary>
        /// A null task or source is ignored without a report. TryAdd fails only when the source is
        /// already a key; the task keeps running but is not tracked under that source. Other
        /// exceptions are reported instead of rethrown.
        /// </summary>
        public void RegisterCancellationTokenSource(Task task, CancellationTokenSource cancellation)
        {
            if (cancellation == null || task == null)
                return;
            try
            {
                if (!Observing.TryAdd(cancellation, task))
                {
                    new ZaldaVanException(task, "::RegisterCancellationTokenSource", string.Format(ZaldaVanLanguageManager.Instance.GetText(100101109, "@Add the task (Id: {0}) to observe list is failed."), task.Id)).Flush();
                }
            }
            catch (Exception ex)
            {
                new ZaldaVanException(ex.Source, "::RegisterCancellationTokenSource", string.Format(ZaldaVanLanguageManager.Instance.GetText(100101110, "@Add the task to observe list is failed with exception {0} - {1}."), ex.GetType().Name, ex.Message)).Flush();
            }
        }

        /// <summary>
        /// A null delegate yields null instead of a task, as in every Start method here, so callers
        /// must check. With no scheduler given, StartNew uses TaskScheduler.Current, so a call from
        /// inside a task on a custom scheduler queues there.
        /// </summary>
        public Task StartTask(ThreadStart methodPointer)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew(() => { StartThreadInstance(methodPointer); }, TaskCreationOptions.PreferFairness);
        }

        /// <summary>
        /// The helper chosen here takes the delegate as object and swallows its exceptions, so a
        /// throwing Func&lt;int,int&gt; gives a task that completes normally with Result 0.
        /// </summary>
        public Task<TR> StartTask<TR, TP>(Func<TP, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew<TR>(() => StartThreadInstance<TR, TP>(methodPointer, param), TaskCreationOptions.PreferFairness);
        }

        /// <summary>
        /// AttachedToParent: when started inside a task that allows children, the parent does not
        /// complete until this task does, and this task's exceptions surface on the parent.
        /// </summary>
        public Task StartAttachedTask(ThreadStart methodPointer)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew(() => { StartThreadInstance(methodPointer); }, TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// Shares the exception-swallowing helper, so a failure yields default(TR) rather than a
        /// faulted task.
        /// </summary>
        public Task<TR> StartAttachedTask<TR, TP>(Func<TP, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            return Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param), TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// The three-argument helper rethrows, so unlike the two-argument overloads a failing
        /// delegate leaves this task Faulted.
        /// </summary>
        public Task<TR> StartAttachedTask<TR, TP1, TP2>(Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew<TR>(() => StartThreadInstance<TR, TP1, TP2>(methodPointer, param1, param2), TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// LongRunning hints that the default scheduler should give the delegate a thread of its
        /// own instead of a thread-pool thread.
        /// </summary>
        public Task StartLongRunTask(ThreadStart methodPointer)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew(() => { StartThreadInstance(methodPointer); }, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Uses the swallowing helper, so exceptions become default(TR).
        /// </summary>
        public Task<TR> StartLongRunTask<TR, TP>(Func<TP, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            return Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param), TaskCreationOptions.LongRunning);
        }

        public Task StartAttachedLongRunTask(ThreadStart methodPointer)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew(() => { StartThreadInstance(methodPointer); }, TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// Also swallows exceptions into default(TR), whereas the next overload rethrows.
        /// </summary>
        public Task<TR> StartAttachedLongRunTask<TR, TP>(Func<TP, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew<TR>(() => StartThreadInstance<TR, TP>(methodPointer, param), TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent);
        }

        public Task<TR> StartAttachedLongRunTask<TR, TP1, TP2>(Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2)
        {
            if (methodPointer == null)
                return null;
            return Task.Factory.StartNew<TR>(() => StartThreadInstance<TR, TP1, TP2>(methodPointer, param1, param2), TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// Passing the token to StartNew means that if it is cancelled before the task starts, the
        /// delegate never runs and the task ends Canceled. If the delegate throws
        /// OperationCanceledException for that token, the task also ends Canceled instead of
        /// Faulted. TaskScheduler.Default is given explicitly, unlike in the unobserved overloads.
        /// </summary>
        public Task StartTaskObserved(Action<CancellationToken> methodPointer)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cts.Token); }, cts.Token, TaskCreationOptions.PreferFairness, TaskScheduler.Default);
            // Registration happens after the start, so a short task may already have finished when
            // it is added; it stays in Observing until shutdown.
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        /// <summary>
        /// Its helper rethrows, so failures show up as Faulted tasks and appear in the shutdown
        /// report.
        /// </summary>
        public Task<TR> StartTaskObserved<TR, TP>(Func<TP, CancellationToken, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param, cts.Token), cts.Token, TaskCreationOptions.PreferFairness, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        /// <summary>
        /// The caller keeps the source. If the same source already backs another registered task,
        /// TryAdd fails and this task goes untracked, yet cancelling that source at shutdown still
        /// cancels this task's token.
        /// </summary>
        public Task StartAttachedTaskObserved(Action<CancellationToken> methodPointer, CancellationTokenSource cancellation)
        {
            if (cancellation == null || methodPointer == null)
                return null;
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cancellation.Token); }, cancellation.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cancellation);
            return task;
        }

        public Task StartAttachedTaskObserved(Action<CancellationToken> methodPointer)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cts.Token); }, cts.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task<TR> StartAttachedTaskObserved<TR, TP>(Func<TP, CancellationToken, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param, cts.Token), cts.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task<TR> StartAttachedTaskObserved<TR, TP1, TP2>(Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task.Factory.StartNew<TR>(() => StartThreadInstance<TR, TP1, TP2>(methodPointer, param1, param2, cts.Token), cts.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task StartLongRunTaskObserved(Action<CancellationToken> methodPointer)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cts.Token); }, cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task<TR> StartLongRunTaskObserved<TR, TP>(Func<TP, CancellationToken, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param, cts.Token), cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        /// <summary>
        /// Same source rules as the attached overload above: a source reused across calls registers
        /// only once.
        /// </summary>
        public Task StartAttachedLongRunTaskObserved(Action<CancellationToken> methodPointer, CancellationTokenSource cancellation)
        {
            if (cancellation == null || methodPointer == null)
                return null;
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cancellation.Token); }, cancellation.Token, TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cancellation);
            return task;
        }

        public Task StartAttachedLongRunTaskObserved(Action<CancellationToken> methodPointer)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task.Factory.StartNew(() => { StartThreadInstance(methodPointer, cts.Token); }, cts.Token, TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task<TR> StartAttachedLongRunTaskObserved<TR, TP>(Func<TP, CancellationToken, TR> methodPointer, TP param)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP>(methodPointer, param, cts.Token), cts.Token, TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }

        public Task<TR> StartAttachedLongRunTaskObserved<TR, TP1, TP2>(Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2)
        {
            if (methodPointer == null)
                return null;
            var cts = CreateCancellationTokenSource();
            var task = Task<TR>.Factory.StartNew(() => StartThreadInstance<TR, TP1, TP2>(methodPointer, param1, param2, cts.Token), cts.Token, TaskCreationOptions.LongRunning | TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
            RegisterCancellationTokenSource(task, cts);
            return task;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A null delegate lets the task complete without running anything. The bare rethrow keeps
        /// the original stack, and the task ends Faulted with the delegate's exception.
        /// </summary>
        private static void StartThreadInstance(ThreadStart innerMethod)
        {
            if (innerMethod == null)
                return;
            try
            {
                innerMethod();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The delegate arrives as object; if it is not a Func&lt;TP, TR&gt;, it is never called
        /// and default(TR) is returned. Any exception it throws is caught and also turns into
        /// default(TR).
        /// </summary>
        private static TR StartThreadInstance<TR, TP>(object innerMethod, TP param)
        {
            if (innerMethod is Func<TP, TR> func)
            {
                try
                {
                    return func(param);
                }
                catch (Exception)
                {
                }
            }
            return default;
        }

        /// <summary>
        /// Same type check as above, but exceptions are rethrown, so the task faults.
        /// </summary>
        private static TR StartThreadInstance<TR, TP1, TP2>(object innerMethod, TP1 param1, TP2 param2)
        {
            if (innerMethod is Func<TP1, TP2, TR> func)
            {
                try
                {
                    return func(param1, param2);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return default;
        }

        /// <summary>
        /// The token is only passed through; stopping early depends on the delegate checking it,
        /// since Cancel only requests cancellation.
        /// </summary>
        private static void StartThreadInstance(Action<CancellationToken> innerMethod, CancellationToken token)
        {
            if (innerMethod == null)
                return;
            try
            {
                innerMethod(token);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A null delegate yields default(TR), so the task completes normally with that value.
        /// </summary>
        private static TR StartThreadInstance<TR, TP>(Func<TP, CancellationToken, TR> innerMethod, TP param, CancellationToken token)
        {
            if (innerMethod == null)
                return default;
            try
            {
                return innerMethod(param, token);
            }
            catch (Exception)
            {
                throw;
            }
            return default;
        }

        /// <summary>
        /// The three-parameter form follows the same null and rethrow rules as the two-parameter
        /// helper above.
        /// </summary>
        private static TR StartThreadInstance<TR, TP1, TP2>(Func<TP1, TP2, CancellationToken, TR> innerMethod, TP1 param1, TP2 param2, CancellationToken token)
        {
            if (innerMethod == null)
                return default;
            try
            {
                return innerMethod(param1, param2, token);
            }
            catch (Exception)
            {
                throw;
            }
            return default;
        }
        #endregion
    }
}

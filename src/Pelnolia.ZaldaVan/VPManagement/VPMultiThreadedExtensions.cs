/*
 * Adds task-starting and cancellation helpers to any IVPMultiThreaded object. Each helper is a
 * single call forwarded to VPThreadProvider.Instance, with its arguments unchanged and the
 * provider's Task returned as is. The extended source is never read, so the helpers behave the
 * same for every implementer, and even for a null reference, because calling an extension method
 * does not dereference it. How tasks are scheduled, attached or cancelled is decided wholly by the
 * thread provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public static class VPMultiThreadedExtensions
    {
        #region IVPThreadProvider properties
        /// <summary>
        /// Evaluated on every access rather than stored, so each helper calls whatever instance
        /// VPThreadProvider.Instance returns at that moment.
        /// </summary>
        private static IVPThreadProvider ThreadProvider => VPThreadProvider.Instance;
        #endregion

        #region Cancellation token
        public static CancellationTokenSource CreateCancellationTokenSource(this IVPMultiThreaded source) => ThreadProvider.CreateCancellationTokenSource();

        /// <summary>
        /// Returns the provider's bool unchanged; this class adds no meaning of its own to the
        /// result.
        /// </summary>
        public static bool SignalCancelOnRegisteredCancellationToken(this IVPMultiThreaded source) => ThreadProvider.SignalCancelOnRegisteredCancellationToken();

        /// <summary>
        /// Hands a task together with a CancellationTokenSource to the provider; neither is created
        /// or checked here.
        /// </summary>
        public static void RegisterCancellationTokenSource(this IVPMultiThreaded source, Task task, CancellationTokenSource cancellation)
        {
            ThreadProvider.RegisterCancellationTokenSource(task, cancellation);
        }
        #endregion

        #region Method invocation
        /// <summary>
        /// Every Start helper forwards to the provider method of the same name. The overloads with
        /// TP parameters pass those values along with the function, and the returned Task&lt;TR&gt;
        /// carries whatever result the provider's task produces.
        /// </summary>
        public static Task StartTask(this IVPMultiThreaded source, ThreadStart methodPointer) => ThreadProvider.StartTask(methodPointer);

        public static Task<TR> StartTask<TR, TP>(this IVPMultiThreaded source, Func<TP, TR> methodPointer, TP param) => ThreadProvider.StartTask(methodPointer, param);

        public static Task StartAttachedTask(this IVPMultiThreaded source, ThreadStart methodPointer) => ThreadProvider.StartAttachedTask(methodPointer);

        public static Task<TR> StartAttachedTask<TR, TP>(this IVPMultiThreaded source, Func<TP, TR> methodPointer, TP param) => ThreadProvider.StartAttachedTask(methodPointer, param);

        public static Task<TR> StartAttachedTask<TR, TP1, TP2>(this IVPMultiThreaded source, Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2) => ThreadProvider.StartAttachedTask(methodPointer, param1, param2);

        public static Task StartLongRunTask(this IVPMultiThreaded source, ThreadStart methodPointer) => ThreadProvider.StartLongRunTask(methodPointer);

        public static Task<TR> StartLongRunTask<TR, TP>(this IVPMultiThreaded source, Func<TP, TR> methodPointer, TP param) => ThreadProvider.StartLongRunTask(methodPointer, param);

        public static Task StartAttachedLongRunTask(this IVPMultiThreaded source, ThreadStart methodPointer) => ThreadProvider.StartAttachedLongRunTask(methodPointer);

        public static Task<TR> StartAttachedLongRunTask<TR, TP>(this IVPMultiThreaded source, Func<TP, TR> methodPointer, TP param) => ThreadProvider.StartAttachedLongRunTask(methodPointer, param);

        public static Task<TR> StartAttachedLongRunTask<TR, TP1, TP2>(this IVPMultiThreaded source, Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2) => ThreadProvider.StartAttachedLongRunTask(methodPointer, param1, param2);
        #endregion

        #region Observation
        /// <summary>
        /// The Observed variants take delegates whose last parameter is a CancellationToken; which
        /// token they receive is up to the provider, since this class only forwards the delegate.
        /// </summary>
        public static Task StartTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer) => ThreadProvider.StartTaskObserved(methodPointer);

        public static Task<TR> StartTaskObserved<TR, TP>(this IVPMultiThreaded source, Func<TP, CancellationToken, TR> methodPointer, TP param) => ThreadProvider.StartTaskObserved(methodPointer, param);

        /// <summary>
        /// This overload passes a caller-supplied CancellationTokenSource to the provider, while
        /// the next one passes none and leaves the choice of source to the provider.
        /// </summary>
        public static Task StartAttachedTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer, CancellationTokenSource cancellation) => ThreadProvider.StartAttachedTaskObserved(methodPointer, cancellation);

        public static Task StartAttachedTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer) => ThreadProvider.StartAttachedTaskObserved(methodPointer);

        public static Task<TR> StartAttachedTaskObserved<TR, TP>(this IVPMultiThreaded source, Func<TP, CancellationToken, TR> methodPointer, TP param) => ThreadProvider.StartAttachedTaskObserved(methodPointer, param);

        public static Task<TR> StartAttachedTaskObserved<TR, TP1, TP2>(this IVPMultiThreaded source, Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2) => ThreadProvider.StartAttachedTaskObserved(methodPointer, param1, param2);

        public static Task StartLongRunTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer) => ThreadProvider.StartLongRunTaskObserved(methodPointer);

        public static Task<TR> StartLongRunTaskObserved<TR, TP>(this IVPMultiThreaded source, Func<TP, CancellationToken, TR> methodPointer, TP param) => ThreadProvider.StartLongRunTaskObserved(methodPointer, param);

        /// <summary>
        /// As with StartAttachedTaskObserved, this overload takes the caller's
        /// CancellationTokenSource, and the next one lets the provider supply it.
        /// </summary>
        public static Task StartAttachedLongRunTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer, CancellationTokenSource cancellation) => ThreadProvider.StartAttachedLongRunTaskObserved(methodPointer, cancellation);

        public static Task StartAttachedLongRunTaskObserved(this IVPMultiThreaded source, Action<CancellationToken> methodPointer) => ThreadProvider.StartAttachedLongRunTaskObserved(methodPointer);

        public static Task<TR> StartAttachedLongRunTaskObserved<TR, TP>(this IVPMultiThreaded source, Func<TP, CancellationToken, TR> methodPointer, TP param) => ThreadProvider.StartAttachedLongRunTaskObserved(methodPointer, param);

        /// <summary>
        /// The delegate's parameter order is param1, then param2, then the CancellationToken, so
        /// the two values are forwarded in that order ahead of the token.
        /// </summary>
        public static Task<TR> StartAttachedLongRunTaskObserved<TR, TP1, TP2>(this IVPMultiThreaded source, Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2) => ThreadProvider.StartAttachedLongRunTaskObserved(methodPointer, param1, param2);
        #endregion
    }
}

/*
 * Factory for Tasks and cancellation sources. The plain, attached, long-run and combined variants
 * each come in ThreadStart form and in forms taking a Func with one or two parameters. The
 * Observed variants pass a CancellationToken as the last argument of the delegate. Some of them
 * also take an explicit CancellationTokenSource, and RegisterCancellationTokenSource pairs a task
 * with its source.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;

    [ComVisible(false)]
    public interface IVPThreadProvider
    {
        CancellationTokenSource CreateCancellationTokenSource();

        /// <summary>
        /// Returns a bool for the cancel signal on the registered token.
        /// </summary>
        bool SignalCancelOnRegisteredCancellationToken();

        /// <summary>
        /// Pairs an existing Task with its CancellationTokenSource.
        /// </summary>
        void RegisterCancellationTokenSource(Task task, CancellationTokenSource cancellation);

        Task StartTask(ThreadStart methodPointer);

        /// <summary>
        /// Typed overloads pass one parameter and return Task of the function's result type.
        /// </summary>
        Task<TR> StartTask<TR, TP>(System.Func<TP, TR> methodPointer, TP param);

        Task StartAttachedTask(ThreadStart methodPointer);

        Task<TR> StartAttachedTask<TR, TP>(System.Func<TP, TR> methodPointer, TP param);

        /// <summary>
        /// Two-parameter overloads exist only for the attached variants.
        /// </summary>
        Task<TR> StartAttachedTask<TR, TP1, TP2>(System.Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2);

        Task StartLongRunTask(ThreadStart methodPointer);

        Task<TR> StartLongRunTask<TR, TP>(System.Func<TP, TR> methodPointer, TP param);

        Task StartAttachedLongRunTask(ThreadStart methodPointer);

        Task<TR> StartAttachedLongRunTask<TR, TP>(System.Func<TP, TR> methodPointer, TP param);

        Task<TR> StartAttachedLongRunTask<TR, TP1, TP2>(System.Func<TP1, TP2, TR> methodPointer, TP1 param1, TP2 param2);

        Task StartTaskObserved(System.Action<CancellationToken> methodPointer);

        /// <summary>
        /// The Func receives the parameter first and the token last.
        /// </summary>
        Task<TR> StartTaskObserved<TR, TP>(System.Func<TP, CancellationToken, TR> methodPointer, TP param);

        /// <summary>
        /// This overload takes the caller's CancellationTokenSource, while the one below takes
        /// none.
        /// </summary>
        Task StartAttachedTaskObserved(System.Action<CancellationToken> methodPointer, CancellationTokenSource cancellation);

        Task StartAttachedTaskObserved(System.Action<CancellationToken> methodPointer);

        Task<TR> StartAttachedTaskObserved<TR, TP>(System.Func<TP, CancellationToken, TR> methodPointer, TP param);

        Task<TR> StartAttachedTaskObserved<TR, TP1, TP2>(System.Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2);

        Task StartLongRunTaskObserved(System.Action<CancellationToken> methodPointer);

        Task<TR> StartLongRunTaskObserved<TR, TP>(System.Func<TP, CancellationToken, TR> methodPointer, TP param);

        /// <summary>
        /// Long-run counterpart that also accepts a caller-supplied source.
        /// </summary>
        Task StartAttachedLongRunTaskObserved(System.Action<CancellationToken> methodPointer, CancellationTokenSource cancellation);

        Task StartAttachedLongRunTaskObserved(System.Action<CancellationToken> methodPointer);

        Task<TR> StartAttachedLongRunTaskObserved<TR, TP>(System.Func<TP, CancellationToken, TR> methodPointer, TP param);

        Task<TR> StartAttachedLongRunTaskObserved<TR, TP1, TP2>(System.Func<TP1, TP2, CancellationToken, TR> methodPointer, TP1 param1, TP2 param2);
    }
}

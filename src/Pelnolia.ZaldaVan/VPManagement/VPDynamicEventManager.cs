/*
 * Keeps delegates in the shared event cache under an owner and a key, and calls them back later
 * through reflection. Every RegisterHandler and UnregisterHandler overload forwards to the same
 * Add or Remove call on VPCacheHolder.EventCache; the typed overloads only let callers pass
 * lambdas or method groups without a cast. InvokeHandler either fetches one delegate for an owner
 * and key, or walks every delegate stored under a key. It calls each with DynamicInvoke and passes
 * any exception to VPDebugProvider.Fail instead of letting it escape. A handler must be registered
 * before an invoke can find it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Caching;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public static class VPDynamicEventManager
    {
        #region RegisterHandler<TResult>
        /// <summary>
        /// Accepts an untyped delegate, so a handler of any signature can be stored; its parameter
        /// list is not checked here, and a mismatch only shows when an InvokeHandler call passes
        /// arguments that DynamicInvoke rejects.
        /// </summary>
        public static void RegisterHandler(IVPGlobalEventCacheOwner owner, object handlerKey, Delegate handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        /// <summary>
        /// The Action and Func overloads below differ only in the delegate type they accept; each
        /// passes the handler, the owner and the key, cast to object, to the same-named Add call on
        /// the event cache.
        /// </summary>
        public static void RegisterHandler(IVPGlobalEventCacheOwner owner, object handlerKey, Action handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4, TParam5> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        /// <summary>
        /// A handler's return value is surfaced only by the generic InvokeHandler&lt;TResult&gt;
        /// overloads; the non-generic InvokeHandler overloads discard it.
        /// </summary>
        public static void RegisterHandler<TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TParam5, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);

        public static void RegisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> handler) => VPCacheHolder.EventCache.Add(handler, owner, (object)handlerKey);
        #endregion

        #region UnregisterHandler
        /// <summary>
        /// Unlike UnregisterHandler, it takes no key or handler, so what gets cleared is decided
        /// solely by the owner passed to ClearDelegates.
        /// </summary>
        public static void UnregisterAll(IVPGlobalEventCacheOwner owner) => VPCacheHolder.EventCache.ClearDelegates(owner);

        /// <summary>
        /// Undoing a registration takes the owner, key and handler that were given to
        /// RegisterHandler; the rule for matching them is applied by the event cache's Remove.
        /// </summary>
        public static void UnregisterHandler(IVPGlobalEventCacheOwner owner, object handlerKey, Delegate handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler(IVPGlobalEventCacheOwner owner, object handlerKey, Action handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);
        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4, TParam5> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6>(IVPGlobalEventCacheOwner owner, object handlerKey, Action<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TParam5, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);

        public static void UnregisterHandler<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> handler) => VPCacheHolder.EventCache.Remove(handler, owner, handlerKey);
        #endregion

        #region InvokeHandler
        /// <summary>
        /// Calls the single delegate stored for this owner and key with no arguments; when Fetch
        /// yields null the null-conditional call skips it, so an unregistered key does nothing. Any
        /// exception is reduced to its Message and passed to VPDebugProvider.Fail, whose body is
        /// empty, so the caller never sees it. This includes a handler's own exception, which
        /// DynamicInvoke wraps in a TargetInvocationException.
        /// </summary>
        public static void InvokeHandler(IVPGlobalEventCacheOwner owner, object handlerKey)
        {
            try
            {
                VPCacheHolder.EventCache.Fetch<Delegate>(owner, handlerKey)?.DynamicInvoke(null);
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
        }

        /// <summary>
        /// The parameters array goes straight to DynamicInvoke, so its length and element types
        /// must match the stored delegate; for example, two values passed to an Action&lt;int&gt;
        /// make DynamicInvoke throw, and the catch absorbs that like a handler failure. A call with
        /// no extra arguments binds to the overload above instead.
        /// </summary>
        public static void InvokeHandler(IVPGlobalEventCacheOwner owner, object handlerKey, params object[] parameters)
        {
            try
            {
                VPCacheHolder.EventCache.Fetch<Delegate>(owner, handlerKey)?.DynamicInvoke(parameters);
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Fetches every delegate stored under this key through the IVPCache interface and calls
        /// each one in turn with no arguments. The try surrounds the whole loop, so if the second
        /// of three handlers throws, the third is never called and the exception goes to Fail. Null
        /// entries in the group are skipped by the null-conditional call.
        /// </summary>
        public static void InvokeHandler(object handlerKey)
        {
            try
            {
                foreach (var item in ((IVPCache)VPCacheHolder.EventCache).FetchGroup<Delegate>(handlerKey))
                {
                    item?.DynamicInvoke(null);
                }
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Hands the same parameters array to every handler in the group, so each one must accept
        /// that argument list; one mismatched handler ends the loop, as in the overload above. A
        /// two-argument call whose first argument is statically an IVPGlobalEventCacheOwner binds
        /// to the owner-and-key overload, not to this one with a single parameter.
        /// </summary>
        public static void InvokeHandler(object handlerKey, params object[] parameters)
        {
            try
            {
                foreach (var item in ((IVPCache)VPCacheHolder.EventCache).FetchGroup<Delegate>(handlerKey))
                {
                    item?.DynamicInvoke(parameters);
                }
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Returns default(TResult) both when no handler is stored and when anything fails. A
        /// failed cast also ends in the catch: a handler returning a boxed int 5, read as TResult
        /// long, throws InvalidCastException on unboxing, and the method returns 0. A null result
        /// with a value-type TResult likewise ends as default, while a reference-type TResult given
        /// a void handler gets null from DynamicInvoke.
        /// </summary>
        public static TResult InvokeHandler<TResult>(IVPGlobalEventCacheOwner owner, object handlerKey)
        {
            try
            {
                var handler = VPCacheHolder.EventCache.Fetch<Delegate>(owner, handlerKey);
                return handler == null ? default(TResult) : (TResult)handler.DynamicInvoke(null);
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
            return default(TResult);
        }

        /// <summary>
        /// Follows the same result rules as the overload above, with parameters forwarded to
        /// DynamicInvoke. An argument mismatch also yields default(TResult), so callers cannot tell
        /// a missing handler, a failed call and a genuine default result apart.
        /// </summary>
        public static TResult InvokeHandler<TResult>(IVPGlobalEventCacheOwner owner, object handlerKey, params object[] parameters)
        {
            try
            {
                var handler = VPCacheHolder.EventCache.Fetch<Delegate>(owner, handlerKey);
                return handler == null ? default(TResult) : (TResult)handler.DynamicInvoke(parameters);
            }
            catch (Exception ex)
            {
                VPDebugProvider.Fail(ex.Message);
            }
            return default(TResult);
        }
        #endregion
    }
}

/*
 * Runs delegates on the WPF application's dispatcher thread when there is one, and otherwise runs
 * them on the calling thread. The BackgroundActionAsync overloads queue the delegate with
 * BeginInvoke and return at once. The BackgroundAction and BackgroundFunc overloads run it
 * synchronously: directly when the caller is already on the dispatcher thread, otherwise through
 * Invoke, and BackgroundFunc hands back the result. With no Application.Current the delegate runs
 * inline; if dispatching throws before the delegate has run and the caller is a foreground thread,
 * it also runs inline, and otherwise the exception is rethrown. WaitToUntilSignalSet polls a
 * VPWaitFor while letting the dispatcher work through its queue, and SetApplicationCursor sets the
 * main window's cursor.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public static class VPApplicationDispatcherContainer
    {
        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundActionAsync(Action action)
        {
            // With no WPF Application object there is no dispatcher to target, so the action runs
            // synchronously on the caller's thread and nothing is queued.
            if (Application.Current == null)
            {
                action();
                return;
            }

            try
            {
                // BeginInvoke only queues the action and returns, so this catch sees failures of
                // queuing alone; an exception thrown by the action itself surfaces later on the
                // dispatcher thread, not here.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, action);
            }
            catch(Exception)
            {
                // The action cannot have run yet at this point, so running it here executes it
                // once. It runs on the caller's thread, not the dispatcher thread.
                if (Thread.CurrentThread.IsBackground == false)
                {
                    action();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundActionAsync(Action action, DispatcherPriority priority)
        {
            if (Application.Current == null)
            {
                action();
                return;
            }

            try
            {
                // Identical to the parameterless overload except that the caller picks the queue
                // priority instead of Background.
                Application.Current.Dispatcher.BeginInvoke(priority, action);
            }
            catch(Exception)
            {
                if (Thread.CurrentThread.IsBackground == false)
                {
                    action();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundActionAsync<T>(Action<T> action, T param)
        {
            if (Application.Current == null)
            {
                action(param);
                return;
            }

            try
            {
                // param goes to BeginInvoke as an argument and is passed to the action when the
                // dispatcher runs it.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, action, param);
            }
            catch (Exception)
            {
                if (Thread.CurrentThread.IsBackground == false)
                {
                    action(param);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundActionAsync<TP1, TP2>(Action<TP1, TP2> action, TP1 p1, TP2 p2)
        {
            if (Application.Current == null)
            {
                action(p1, p2);
                return;
            }

            try
            {
                // p1 and p2 travel as BeginInvoke arguments in the same order the action declares
                // them.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, action, p1, p2);
            }
            catch (Exception)
            {
                if (Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundActionAsync<TP1, TP2, TP3, TP4>(Action<TP1, TP2, TP3, TP4> action, TP1 p1, TP2 p2, TP3 p3, TP4 p4)
        {
            if (Application.Current == null)
            {
                action(p1, p2, p3, p4);
                return;
            }

            try
            {
                // Same queuing and fallback as the one-argument form, with the four arguments
                // forwarded in order.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, action, p1, p2, p3, p4);
            }
            catch (Exception)
            {
                if (Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2, p3, p4);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction(Action action)
        {
            // Defaults to Background priority, which sits below input and rendering work, so a
            // cross-thread call waits until the dispatcher reaches that level.
            BackgroundAction(action, DispatcherPriority.Background);
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction(Action action, DispatcherPriority priority)
        {
            // Records whether the action has started, so the catch can tell a dispatching failure
            // from an exception thrown by the action itself.
            bool invoked = false;
            if (Application.Current == null)
            {
                action();
                return;
            }

            try
            {
                // True when the caller already owns the dispatcher; the action then runs directly
                // and the priority argument has no effect.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action();
                }
                else
                {
                    // Invoke blocks this thread until the lambda has run on the dispatcher thread.
                    // The lambda sets invoked before calling the action, so an exception from the
                    // action reaches the catch with invoked already true.
                    Application.Current.Dispatcher.Invoke(priority, (Action)(() => { invoked = true; action(); }));
                }
            }
            catch (Exception)
            {
                // Example: if Invoke fails before the lambda runs, invoked is false, and a
                // foreground caller runs the action itself. If the action threw, invoked is true
                // and the exception is rethrown, so the action never runs twice.
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<T>(Action<T> action, T param)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(param);
                return;
            }
                        
            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(param);
                }
                else
                {
                    // Unlike the parameterless overload, this one and the higher-arity ones below
                    // always use Background priority.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(param); }));
                }
            }
            catch(Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(param);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2>(Action<TP1, TP2> action, TP1 p1, TP2 p2)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2);
                return;
            }
                        
            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2);
                }
                else
                {
                    // The lambda closes over p1 and p2, so the action receives the values passed
                    // to this call.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2, TP3>(Action<TP1, TP2, TP3> action, TP1 p1, TP2 p2, TP3 p3)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2, p3);
                return;
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2, p3);
                }
                else
                {
                    // The cast to Action selects the Invoke(DispatcherPriority, Delegate) overload
                    // for the capturing lambda.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2, p3); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2, p3);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2, TP3, TP4>(Action<TP1, TP2, TP3, TP4> action, TP1 p1, TP2 p2, TP3 p3, TP4 p4)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2, p3, p4);
                return;
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2, p3, p4);
                }
                else
                {
                    // Blocks this thread until the dispatcher thread has run the lambda.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2, p3, p4); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2, p3, p4);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2, TP3, TP4, TP5>(Action<TP1, TP2, TP3, TP4, TP5> action, TP1 p1, TP2 p2, TP3 p3, TP4 p4, TP5 p5)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2, p3, p4, p5);
                return;
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2, p3, p4, p5);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2, p3, p4, p5); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    // Reached only when the lambda never started, so this is the action's first
                    // and only run.
                    action(p1, p2, p3, p4, p5);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2, TP3, TP4, TP5, TP6>(Action<TP1, TP2, TP3, TP4, TP5, TP6> action, TP1 p1, TP2 p2, TP3 p3, TP4 p4, TP5 p5, TP6 p6)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2, p3, p4, p5, p6);
                return;
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2, p3, p4, p5, p6);
                }
                else
                {
                    // Same pattern with six arguments; a background caller gets the exception
                    // rethrown, with no inline retry.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2, p3, p4, p5, p6); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2, p3, p4, p5, p6);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="action"></param>
        public static void BackgroundAction<TP1, TP2, TP3, TP4, TP5, TP6, TP7>(Action<TP1, TP2, TP3, TP4, TP5, TP6, TP7> action, TP1 p1, TP2 p2, TP3 p3, TP4 p4, TP5 p5, TP6 p6, TP7 p7)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                action(p1, p2, p3, p4, p5, p6, p7);
                return;
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    action(p1, p2, p3, p4, p5, p6, p7);
                }
                else
                {
                    // Seven-argument form of the same synchronous dispatch; the arguments are
                    // captured by the lambda.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() => { invoked = true; action(p1, p2, p3, p4, p5, p6, p7); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    action(p1, p2, p3, p4, p5, p6, p7);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="func"></param>
        public static TR BackgroundFunc<TR>(Func<TR> func)
        {
            // Same invoked tracking as BackgroundAction, but the delegate's result is returned on
            // every path that runs it.
            bool invoked = false;
            if (Application.Current == null)
            {
                return func();
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    return func();
                }
                else
                {
                    // This Invoke overload returns object, so the cast converts the result back to
                    // TR. Example: a Func<int> returning 5 comes back as a boxed 5, and (TR)
                    // unboxes it to the int 5.
                    return (TR)Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Func<TR>)(() => { invoked = true; return func(); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    // invoked is false here, so func has not run before, and its result comes from
                    // this single call on the caller's thread.
                    return func();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="func"></param>
        public static TR BackgroundFunc<TP1, TR>(Func<TP1, TR> func, TP1 p1)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                return func(p1);
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    return func(p1);
                }
                else
                {
                    // Wrapping the call in a parameterless Func<TR> lets the same object-returning
                    // Invoke path serve the one-argument form.
                    return (TR)Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Func<TR>)(() => { invoked = true; return func(p1); }));
                }
            }
            catch(Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    return func(p1);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 가능하면 메인 스레드로
        /// </summary>
        /// <param name="func"></param>
        public static TR BackgroundFunc<TP1, TP2, TR>(Func<TP1, TP2, TR> func, TP1 p1, TP2 p2)
        {
            bool invoked = false;
            if (Application.Current == null)
            {
                return func(p1, p2);
            }

            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    invoked = true;
                    return func(p1, p2);
                }
                else
                {
                    // Two-argument form of the same cast-back pattern; func's exception, if any,
                    // reaches the catch with invoked true.
                    return (TR)Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Func<TR>)(() => { invoked = true; return func(p1, p2); }));
                }
            }
            catch (Exception)
            {
                if (invoked == false && Thread.CurrentThread.IsBackground == false)
                {
                    return func(p1, p2);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the cursor on the main window only, and does nothing without an application or a
        /// main window. The window is a DispatcherObject, so the caller must be on the thread that
        /// owns it.
        /// </summary>
        public static void SetApplicationCursor(Cursor cursor)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (Application.Current.MainWindow == null)
            {
                return;
            }

            Application.Current.MainWindow.Cursor = cursor;
        }

        /// <summary>
        /// Invoke 로 실행하는데, 해당 쓰레드가 완료되기 전에 return 되는 것 방지
        /// </summary>
        /// <param name="waiting"></param>
        public static void WaitToUntilSignalSet(VPWaitFor waiting)
        {
            // The loop ends when waiting is null, when IsDone becomes true, or when the dispatcher
            // begins or has finished shutting down.
            while (waiting != null && waiting.IsDone == false)
            {
                if (Application.Current != null)
                {
                    // Nothing follows the loop, so this break and the return below both end the
                    // method.
                    if (Application.Current.Dispatcher.HasShutdownStarted)
                    {
                        break;
                    }

                    if (Application.Current.Dispatcher.HasShutdownFinished)
                    {
                        return;
                    }

                    // Invoking an empty delegate at Background priority returns only after the
                    // dispatcher reaches this item. Queued work at Background priority or higher
                    // therefore gets processed while the wait continues.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (ThreadStart)(() => {}));
                }

                // Without an Application the loop only sleeps, and relies on another thread to
                // mark waiting as done.
                Thread.Sleep(20);
                // Passes the 20 ms just slept to waiting. Dispatcher Invoke time is not included
                // in this count.
                waiting.AddDuration(20);
            }
        }
    }
}

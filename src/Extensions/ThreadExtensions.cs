/*
 * Runs actions on a TaskFactory and posts any exception to the WPF UI dispatcher to be thrown
 * there. The returned task therefore completes without a fault. Both overloads need
 * Application.Current to exist when an exception or the follow-up is posted.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Zalrilia.PC.Common.Extensions
{
    public static class ThreadExtensions
    {
        /// <summary>
        /// The finally block queues actionBusy on the dispatcher after the action has either
        /// succeeded or failed. A null actionBusy is skipped.
        /// </summary>
        public static Task TryStartNew(this TaskFactory factory, Action action, Action actionBusy)
        {
            return factory.StartNew(
                () => {
                    try
                    {
                        // 执行任务函数
                        action();
                    }
                    catch (Exception e)
                    {
                        // 异步向UI线程抛出异常..
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // Throwing inside the dispatched delegate raises the exception on the
                            // UI thread, where the application's dispatcher exception handling
                            // sees it.
                            throw e;
                        }));
                    }
                    finally
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            if (actionBusy != null)
                            {
                                actionBusy();
                            }
                        }));
                    }
                });
        }
        /// <summary>
        /// No completion callback is queued. Only the message of a failure reaches the UI thread.
        /// </summary>
        public static Task TryStartNew(this TaskFactory factory, Action action)
        {
            return factory.StartNew(
                () => {
                    try
                    {
                        // 执行任务函数
                        action();
                    }
                    catch (Exception e)
                    {
                        // 异步向UI线程抛出异常..
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // The rethrow is a new plain Exception carrying just the message, so
                            // the original type and stack trace are not passed on.
                            throw new Exception(e.Message);
                        }));
                    }
                });
        }
    }
}

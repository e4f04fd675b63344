// Stand-in for RMUtility, the maker's utility library: the view-model base that the program uses.
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;

namespace RMUtility.ViewModel
{
    public class ModelBase : INotifyPropertyChanged
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

        static ModelBase()
        {
            // One background thread runs the queued actions one at a time, in queue order.
            new Thread(() =>
            {
                foreach (var action in Queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public static Dispatcher Dispatcher { get; set; }

        public static void QueueTask(Action action)
        {
            Queue.Add(action);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void InvokeAction(Action action)
        {
            this.InvokeAction<object>(() =>
            {
                action();
                return null;
            });
        }

        public T InvokeAction<T>(Func<T> func)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                return func();
            }

            return (T)dispatcher.Invoke((Delegate)func);
        }
    }

    public class ModelBase<T> : ModelBase
    {
        public ModelBase(T data)
        {
            this.BackingStore = data;
        }

        public T BackingStore { get; }

        public virtual void UpdateBackingStore()
        {
        }
    }
}

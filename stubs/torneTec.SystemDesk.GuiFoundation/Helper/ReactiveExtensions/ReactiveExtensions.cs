// Stand-in for the host program's GUI foundation (observable helpers), written from the component's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace torneTec.SystemDesk.GuiFoundation.Helper.ReactiveExtensions
{
    /// <summary>
    /// A buffer of fixed capacity that keeps the most recent items.
    /// </summary>
    public class CircularBuffer<T> : IEnumerable<T>
    {
        private readonly Queue<T> items = new Queue<T>();
        private readonly object sync = new object();

        public CircularBuffer(int capacity)
        {
            if (capacity < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(capacity));
            }

            Capacity = capacity;
        }

        public int Capacity { get; }

        /// <summary>Adds the item; the oldest item is dropped when the buffer is full.</summary>
        public void Add(T item)
        {
            lock (sync)
            {
                if (items.Count == Capacity)
                {
                    items.Dequeue();
                }

                items.Enqueue(item);
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                items.Clear();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> snapshot;
            lock (sync)
            {
                snapshot = new List<T>(items);
            }

            return snapshot.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Extensions for observables.
    /// </summary>
    public static class ObservableBufferExtensions
    {
        /// <summary>
        /// Puts every item of the source into the buffer and, once the source has been quiet for
        /// the given time, emits the items that came in meanwhile as one list.
        /// </summary>
        public static IObservable<IList<T>> ThrottledBufferedObservable<T>(this IObservable<T> source, TimeSpan throttle, CircularBuffer<T> buffer)
        {
            return new ThrottledBuffered<T>(source, throttle, buffer);
        }

        private sealed class ThrottledBuffered<T> : IObservable<IList<T>>
        {
            private readonly IObservable<T> source;
            private readonly TimeSpan throttle;
            private readonly CircularBuffer<T> buffer;

            public ThrottledBuffered(IObservable<T> source, TimeSpan throttle, CircularBuffer<T> buffer)
            {
                this.source = source;
                this.throttle = throttle;
                this.buffer = buffer;
            }

            public IDisposable Subscribe(IObserver<IList<T>> observer)
            {
                return new Subscription(this, observer);
            }

            private sealed class Subscription : IObserver<T>, IDisposable
            {
                private readonly object sync = new object();
                private readonly ThrottledBuffered<T> owner;
                private readonly IObserver<IList<T>> observer;
                private readonly List<T> pending = new List<T>();
                private readonly Timer timer;
                private IDisposable sourceSubscription;

                public Subscription(ThrottledBuffered<T> owner, IObserver<IList<T>> observer)
                {
                    this.owner = owner;
                    this.observer = observer;
                    timer = new Timer(_ => Flush(), null, Timeout.Infinite, Timeout.Infinite);
                    sourceSubscription = owner.source.Subscribe(this);
                }

                public void OnNext(T value)
                {
                    lock (sync)
                    {
                        owner.buffer?.Add(value);
                        pending.Add(value);
                        timer.Change(owner.throttle, Timeout.InfiniteTimeSpan);
                    }
                }

                public void OnError(Exception error) => observer.OnError(error);

                public void OnCompleted()
                {
                    Flush();
                    observer.OnCompleted();
                }

                public void Dispose()
                {
                    timer.Dispose();
                    sourceSubscription?.Dispose();
                    sourceSubscription = null;
                }

                private void Flush()
                {
                    List<T> items;
                    lock (sync)
                    {
                        if (pending.Count == 0)
                        {
                            return;
                        }

                        items = new List<T>(pending);
                        pending.Clear();
                    }

                    observer.OnNext(items);
                }
            }
        }
    }
}

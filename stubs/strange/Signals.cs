// Stand-in for StrangeIoC's signals (strange.extensions.signal.*): typed multicast events with persistent and one-shot
// listeners, plus an untyped base listener used by the command binder.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api {
    public interface IBaseSignal {
        void Dispatch(object[] args);
        void AddListener(Action<IBaseSignal, object[]> callback);
        void AddOnce(Action<IBaseSignal, object[]> callback);
        void RemoveListener(Action<IBaseSignal, object[]> callback);
        List<Type> GetTypes();
    }
}

namespace strange.extensions.signal.impl {
    using strange.extensions.signal.api;

    /// <summary>Ordered listener list without duplicates; dispatch works on a snapshot so listeners may add/remove while it runs.</summary>
    internal sealed class Listeners<TDelegate> where TDelegate : Delegate {
        private readonly List<TDelegate> always = new List<TDelegate>();
        private readonly List<TDelegate> once = new List<TDelegate>();

        public int Count { get { return always.Count + once.Count; } }
        public void Add(TDelegate d) { if (d != null && !always.Contains(d)) always.Add(d); }
        public void AddOnce(TDelegate d) { if (d != null && !once.Contains(d)) once.Add(d); }
        public void Remove(TDelegate d) { always.Remove(d); once.Remove(d); }
        public void Clear() { always.Clear(); once.Clear(); }

        public void Invoke(Action<TDelegate> call) {
            TDelegate[] persistent = always.ToArray();
            TDelegate[] single = once.ToArray();
            once.Clear();
            foreach (TDelegate d in persistent) call(d);
            foreach (TDelegate d in single) call(d);
        }
    }

    public class BaseSignal : IBaseSignal {
        private readonly Listeners<Action<IBaseSignal, object[]>> baseListeners = new Listeners<Action<IBaseSignal, object[]>>();

        /// <summary>Runs the untyped listeners (command bindings) with the dispatch arguments.</summary>
        public virtual void Dispatch(object[] args) { baseListeners.Invoke(l => l(this, args)); }
        public void AddListener(Action<IBaseSignal, object[]> callback) { baseListeners.Add(callback); }
        public void AddOnce(Action<IBaseSignal, object[]> callback) { baseListeners.AddOnce(callback); }
        public void RemoveListener(Action<IBaseSignal, object[]> callback) { baseListeners.Remove(callback); }
        /// <summary>The argument types of Dispatch, in order.</summary>
        public virtual List<Type> GetTypes() { return new List<Type>(); }
    }

    public class Signal : BaseSignal {
        private readonly Listeners<Action> listeners = new Listeners<Action>();
        public int numListeners { get { return listeners.Count; } }
        public void AddListener(Action callback) { listeners.Add(callback); }
        public void AddOnce(Action callback) { listeners.AddOnce(callback); }
        public void RemoveListener(Action callback) { listeners.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Dispatch() {
            listeners.Invoke(l => l());
            base.Dispatch(new object[0]);
        }
    }

    public class Signal<T> : BaseSignal {
        private readonly Listeners<Action<T>> listeners = new Listeners<Action<T>>();
        public int numListeners { get { return listeners.Count; } }
        public void AddListener(Action<T> callback) { listeners.Add(callback); }
        public void AddOnce(Action<T> callback) { listeners.AddOnce(callback); }
        public void RemoveListener(Action<T> callback) { listeners.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public override List<Type> GetTypes() { return new List<Type> { typeof(T) }; }
        public void Dispatch(T a) {
            listeners.Invoke(l => l(a));
            base.Dispatch(new object[] { a });
        }
    }

    public class Signal<T, U> : BaseSignal {
        private readonly Listeners<Action<T, U>> listeners = new Listeners<Action<T, U>>();
        public int numListeners { get { return listeners.Count; } }
        public void AddListener(Action<T, U> callback) { listeners.Add(callback); }
        public void AddOnce(Action<T, U> callback) { listeners.AddOnce(callback); }
        public void RemoveListener(Action<T, U> callback) { listeners.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U) }; }
        public void Dispatch(T a, U b) {
            listeners.Invoke(l => l(a, b));
            base.Dispatch(new object[] { a, b });
        }
    }

    public class Signal<T, U, V> : BaseSignal {
        private readonly Listeners<Action<T, U, V>> listeners = new Listeners<Action<T, U, V>>();
        public int numListeners { get { return listeners.Count; } }
        public void AddListener(Action<T, U, V> callback) { listeners.Add(callback); }
        public void AddOnce(Action<T, U, V> callback) { listeners.AddOnce(callback); }
        public void RemoveListener(Action<T, U, V> callback) { listeners.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V) }; }
        public void Dispatch(T a, U b, V c) {
            listeners.Invoke(l => l(a, b, c));
            base.Dispatch(new object[] { a, b, c });
        }
    }

    public class Signal<T, U, V, W> : BaseSignal {
        private readonly Listeners<Action<T, U, V, W>> listeners = new Listeners<Action<T, U, V, W>>();
        public int numListeners { get { return listeners.Count; } }
        public void AddListener(Action<T, U, V, W> callback) { listeners.Add(callback); }
        public void AddOnce(Action<T, U, V, W> callback) { listeners.AddOnce(callback); }
        public void RemoveListener(Action<T, U, V, W> callback) { listeners.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) }; }
        public void Dispatch(T a, U b, V c, W d) {
            listeners.Invoke(l => l(a, b, c, d));
            base.Dispatch(new object[] { a, b, c, d });
        }
    }
}

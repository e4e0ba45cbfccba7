// Stand-in for StrangeIoC's mediation (strange.extensions.mediation.*): View components register with their context,
// which adds, injects and registers the bound Mediator components and removes them again with the view.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.framework.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.api {
    public enum MediationEvent { AWAKE, DESTROYED }

    public interface IView {
        bool autoRegisterWithContext { get; set; }
        bool registeredWithContext { get; set; }
    }

    public interface IMediator {
        GameObject contextView { get; set; }
        void PreRegister();
        void OnRegister();
        void OnRemove();
    }

    public interface IMediationBinding : IBinding {
        IMediationBinding To<T>();
        IMediationBinding To(Type mediatorType);
        /// <summary>Injects the view into mediators under this type instead of its own.</summary>
        IMediationBinding ToAbstraction<T>();
    }

    public interface IMediationBinder : IBinder {
        IMediationBinding Bind<T>();
        IMediationBinding Bind(Type viewType);
        IMediationBinding GetBinding<T>();
        IMediationBinding GetBinding(Type viewType);
        void Unbind<T>();
        void Trigger(MediationEvent evt, IView view);
    }
}

namespace strange.extensions.mediation.impl {
    using strange.extensions.mediation.api;

    public class View : MonoBehaviour, IView {
        internal IContext registeredContext;
        private bool autoRegister = true;

        public bool autoRegisterWithContext { get { return autoRegister; } set { autoRegister = value; } }
        public bool registeredWithContext { get; set; }

        /// <summary>Registers with a context found now (parent ContextView or a context mediating this type).</summary>
        protected virtual void Awake() {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, true, false);
        }

        /// <summary>Last try to register, falling back to the most recent context.</summary>
        protected virtual void Start() {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, true, true);
        }

        protected virtual void OnDestroy() { bubbleToContext(this, false, false); }

        protected virtual void bubbleToContext(MonoBehaviour view, bool toAdd, bool finalTry) {
            if (!toAdd) {
                if (registeredWithContext && registeredContext != null) registeredContext.RemoveView(view);
                registeredWithContext = false;
                registeredContext = null;
                return;
            }
            IContext context = Context.FindContextFor(view, finalTry);
            if (context == null) return;
            registeredContext = context;
            registeredWithContext = true;
            context.AddView(view);
        }
    }

    public class Mediator : MonoBehaviour, IMediator {
        public GameObject contextView { get; set; }
        /// <summary>Called after injection, before OnRegister.</summary>
        public virtual void PreRegister() { }
        /// <summary>Called once the mediator is injected (its view included).</summary>
        public virtual void OnRegister() { }
        /// <summary>Called when the view leaves its context, right before the mediator is destroyed.</summary>
        public virtual void OnRemove() { }
    }

    public class MediationBinding : IMediationBinding {
        internal readonly List<Type> mediators = new List<Type>();
        internal Type abstraction;
        public object key { get; private set; }
        public object name { get { return null; } }
        internal MediationBinding(Type key) { this.key = key; }
        public IMediationBinding To<T>() { return To(typeof(T)); }
        public IMediationBinding To(Type mediatorType) { if (!mediators.Contains(mediatorType)) mediators.Add(mediatorType); return this; }
        public IMediationBinding ToAbstraction<T>() { abstraction = typeof(T); return this; }
    }

    public class MediationBinder : IMediationBinder {
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
        private readonly Dictionary<IView, List<Component>> live = new Dictionary<IView, List<Component>>();

        public InjectionBinder injectionBinder { get; set; }
        public GameObject contextView { get; set; }

        public IMediationBinding Bind<T>() { return Bind(typeof(T)); }
        public IMediationBinding Bind(Type viewType) {
            if (!bindings.TryGetValue(viewType, out MediationBinding b)) bindings[viewType] = b = new MediationBinding(viewType);
            return b;
        }

        public IMediationBinding GetBinding<T>() { return GetBinding(typeof(T)); }
        public IMediationBinding GetBinding(Type viewType) { return Find(viewType); }

        public void Unbind<T>() { Unbind(typeof(T), null); }
        public void Unbind(object key, object name) { bindings.Remove((Type)key); }

        /// <summary>The binding for the view type, its nearest bound base type, or else an interface it implements.</summary>
        private MediationBinding Find(Type viewType) {
            for (Type t = viewType; t != null; t = t.BaseType)
                if (bindings.TryGetValue(t, out MediationBinding b)) return b;
            foreach (Type i in viewType.GetInterfaces())
                if (bindings.TryGetValue(i, out MediationBinding b)) return b;
            return null;
        }

        public bool HasBinding(Type viewType) { return Find(viewType) != null; }

        public void Trigger(MediationEvent evt, IView view) {
            if (evt == MediationEvent.AWAKE) Register(view); else Remove(view);
        }

        /// <summary>Injects the view, then adds each bound mediator to its GameObject, injects it (the view under its
        /// bound type, abstraction and own type), and calls PreRegister and OnRegister.</summary>
        private void Register(IView view) {
            if (live.ContainsKey(view)) return;
            Component viewComponent = (Component)view;
            injectionBinder.Inject(view);
            MediationBinding binding = Find(view.GetType());
            List<Component> created = new List<Component>();
            live[view] = created;
            if (binding == null) return;
            List<(Type, object)> extras = new List<(Type, object)> { ((Type)binding.key, view), (view.GetType(), view) };
            if (binding.abstraction != null) extras.Insert(0, (binding.abstraction, view));
            foreach (Type mediatorType in binding.mediators) {
                Component mediator = viewComponent.gameObject.AddComponent(mediatorType);
                created.Add(mediator);
                if (mediator is IMediator m) m.contextView = contextView;
                injectionBinder.Inject(mediator, extras);
                if (mediator is IMediator registered) {
                    registered.PreRegister();
                    registered.OnRegister();
                }
            }
        }

        private void Remove(IView view) {
            if (!live.TryGetValue(view, out List<Component> mediators)) return;
            live.Remove(view);
            foreach (Component mediator in mediators) {
                if (ReferenceEquals(mediator, null)) continue;
                if (mediator is IMediator m) m.OnRemove();   // also when already destroyed with its GameObject
                UnityEngine.Object.Destroy(mediator);
            }
        }
    }
}

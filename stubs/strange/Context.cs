// Stand-in for StrangeIoC's contexts (strange.extensions.context.*, implicitBind): Context/MVCSContext own the binders of
// one scene, ContextView is the MonoBehaviour holding a context. The first context created is the cross-context root.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.framework.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.implicitBind.api;
using strange.extensions.implicitBind.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api {
    public enum ContextKeys { CONTEXT, CONTEXT_VIEW }

    public interface IContext {
        IContext Start();
        void Launch();
        void OnRemove();
        IContext AddContext(IContext context);
        IContext RemoveContext(IContext context);
        void AddView(object view);
        void RemoveView(object view);
        object GetContextView();
    }

    public interface IContextView {
        IContext context { get; set; }
    }
}

namespace strange.extensions.implicitBind.api {
    public interface IImplicitBinder {
        /// <summary>Binds the [Implements]/[ImplementedBy] types found in these namespaces (and their sub-namespaces).</summary>
        void ScanForAnnotatedClasses(params string[] usingNamespaces);
    }
}

namespace strange.extensions.implicitBind.impl {
    public class ImplicitBinder : IImplicitBinder {
        public IInjectionBinder injectionBinder { get; set; }

        public void ScanForAnnotatedClasses(params string[] usingNamespaces) {
            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)) {
                Type[] all;
                try { all = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                types.AddRange(all.Where(t => t.Namespace != null
                    && usingNamespaces.Any(ns => t.Namespace == ns || t.Namespace.StartsWith(ns + "."))));
            }
            foreach (Type type in types.Where(t => t.IsClass && !t.IsAbstract))
                foreach (Implements attr in type.GetCustomAttributes<Implements>(false)) {
                    IInjectionBinding b = injectionBinder.Bind(attr.defaultInterface ?? type).To(type).ToSingleton();
                    if (attr.name != null) b.ToName(attr.name);
                    if (attr.crossContext) b.CrossContext();
                }
            foreach (Type type in types.Where(t => t.IsInterface)) {
                ImplementedBy attr = type.GetCustomAttribute<ImplementedBy>(false);
                if (attr != null && injectionBinder.GetBinding(type) == null) injectionBinder.Bind(type).To(attr.defaultType).ToSingleton();
            }
        }
    }
}

namespace strange.extensions.context.impl {
    /// <summary>
    /// Base context. Lifecycle: constructor (addCoreComponents) → Start(): instantiateCoreComponents, mapBindings,
    /// postBindings, then Launch when autoStartup. Removal: OnRemove.
    /// </summary>
    public class Context : IContext {
        /// <summary>The first context created (the cross-context root); cleared when it is removed.</summary>
        public static IContext firstContext;
        internal static readonly List<Context> liveContexts = new List<Context>();

        protected bool autoStartup;
        private bool started;

        public object contextView { get; set; }

        public Context() : this(null, true) { }
        public Context(object view) : this(view, true) { }
        public Context(object view, bool autoStartup) {
            this.autoStartup = autoStartup;
            if (firstContext == null) firstContext = this;
            liveContexts.Add(this);
            contextView = view is Component c ? c.gameObject : view;
            addCoreComponents();
        }

        protected virtual void addCoreComponents() { }
        protected virtual void instantiateCoreComponents() { }
        protected virtual void mapBindings() { }
        protected virtual void postBindings() { }

        public virtual IContext Start() {
            if (started) return this;
            started = true;
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            if (autoStartup) Launch();
            return this;
        }

        public virtual void Launch() { }

        public virtual IContext AddContext(IContext context) { return this; }

        /// <summary>Removing the root only forgets it (its owner calls OnRemove itself); other contexts get OnRemove.</summary>
        public virtual IContext RemoveContext(IContext context) {
            if (context == firstContext) firstContext = null;
            else context.OnRemove();
            return this;
        }

        public virtual void OnRemove() {
            liveContexts.Remove(this);
            if (firstContext == this) firstContext = null;
        }

        public virtual void AddView(object view) { }
        public virtual void RemoveView(object view) { }
        public object GetContextView() { return contextView; }

        /// <summary>True when this context has a mediator binding for the view type.</summary>
        internal virtual bool Mediates(Type viewType) { return false; }

        /// <summary>
        /// The context a view belongs to: the context of the nearest ContextView up its parents; else the newest
        /// context mediating its type; on the final try (View.Start) the newest context.
        /// </summary>
        public static IContext FindContextFor(Component view, bool finalTry) {
            for (Transform t = view.transform; t != null; t = t.parent) {
                ContextView holder = t.GetComponent<ContextView>();
                if (holder == null) continue;
                if (holder.context != null) return holder.context;
                if (!finalTry) return null;
                break;
            }
            for (int i = liveContexts.Count - 1; i >= 0; i--)
                if (liveContexts[i].Mediates(view.GetType())) return liveContexts[i];
            return finalTry ? liveContexts.LastOrDefault() : null;
        }
    }

    /// <summary>Context with injection, signal-command, mediation and implicit binders.</summary>
    public class MVCSContext : Context {
        private InjectionBinder injection;
        private CommandBinder commands;
        private MediationBinder mediation;
        private readonly List<IView> waitingViews = new List<IView>();
        private bool mapped;

        public IInjectionBinder injectionBinder { get { return injection; } }
        public ICommandBinder commandBinder { get { return commands; } }
        public IMediationBinder mediationBinder { get { return mediation; } }
        public IImplicitBinder implicitBinder { get; private set; }
        public new GameObject contextView { get { return base.contextView as GameObject; } set { base.contextView = value; } }

        public MVCSContext() : base(null, true) { }
        public MVCSContext(MonoBehaviour view) : base(view, true) { }
        public MVCSContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) { }

        /// <summary>Creates the binders; a non-root context resolves misses from the root context's binder.</summary>
        protected override void addCoreComponents() {
            injection = new InjectionBinder();
            if (firstContext is MVCSContext root && root != this) injection.crossContextBinder = root.injection;
            commands = new SignalCommandBinder { injectionBinder = injection };
            mediation = new MediationBinder { injectionBinder = injection };
            implicitBinder = new ImplicitBinder { injectionBinder = injection };
        }

        /// <summary>Binds the context's own parts so they can be injected (IInjectionBinder, ICommandBinder, ...).</summary>
        protected override void instantiateCoreComponents() {
            GameObject view = contextView;
            commands.contextView = view;
            mediation.contextView = view;
            injection.Bind<IInjectionBinder>().ToValue(injection);
            injection.Bind<IInstanceProvider>().ToValue(injection);
            injection.Bind<ICommandBinder>().ToValue(commands);
            injection.Bind<IMediationBinder>().ToValue(mediation);
            injection.Bind<IImplicitBinder>().ToValue(implicitBinder);
            injection.Bind<IContext>().ToValue(this);
            injection.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
            if (view != null) injection.Bind<GameObject>().ToValue(view).ToName(ContextKeys.CONTEXT_VIEW);
        }

        /// <summary>Ends mapping: command bindings get hooked to their signals and views that arrived early are mediated.</summary>
        protected override void postBindings() {
            mapped = true;
            commands.OnMappingDone();
            foreach (IView view in waitingViews.ToList()) {
                waitingViews.Remove(view);
                Context other = Mediates(view.GetType()) ? null
                    : liveContexts.AsEnumerable().Reverse().FirstOrDefault(c => c != this && c.Mediates(view.GetType()));
                if (other != null && view is View v) { v.registeredContext = other; other.AddView(view); }
                else mediation.Trigger(MediationEvent.AWAKE, view);
            }
        }

        internal override bool Mediates(Type viewType) { return mapped && mediation.HasBinding(viewType); }

        public override void AddView(object view) {
            if (!(view is IView v)) return;
            // As StrangeIoC's injectViewAndChildren: child views that are not awake yet (inactive) and that this context
            // mediates are mediated with the view, so their mediators are injected before they are first enabled.
            if (view is View parent)
                foreach (View child in parent.GetComponentsInChildren<View>(true))
                    if (!child.registeredWithContext && !child.gameObject.activeInHierarchy && Mediates(child.GetType())) {
                        child.registeredWithContext = true;
                        child.registeredContext = this;
                        AddView(child);
                    }
            if (mapped) mediation.Trigger(MediationEvent.AWAKE, v);
            else if (!waitingViews.Contains(v)) waitingViews.Add(v);
        }

        public override void RemoveView(object view) {
            if (!(view is IView v)) return;
            waitingViews.Remove(v);
            mediation.Trigger(MediationEvent.DESTROYED, v);
        }

        /// <summary>Drops this context's command bindings (signal listeners); injection bindings stay readable.</summary>
        public override void OnRemove() {
            commands.UnbindAll();
            base.OnRemove();
        }
    }

    /// <summary>The MonoBehaviour that holds a context; destroying it removes the context.</summary>
    public class ContextView : MonoBehaviour, IContextView {
        public IContext context { get; set; }

        protected virtual void OnDestroy() {
            if (context == null) return;
            if (Context.firstContext != null) Context.firstContext.RemoveContext(context);
            else context.OnRemove();
        }
    }
}

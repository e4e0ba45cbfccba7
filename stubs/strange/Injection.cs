// Stand-in for StrangeIoC's injector (strange.extensions.injector.*): type/name keyed bindings (factory, singleton,
// value, cross-context), constructor + [Inject] member injection and [PostConstruct] calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using strange.framework.api;
using strange.extensions.injector.impl;

namespace strange.framework.api {
    public interface IInstanceProvider {
        T GetInstance<T>();
        object GetInstance(Type key);
    }
}

namespace strange.extensions.injector.api {

    public interface IInjector {
        /// <summary>Fills the [Inject] members of target and calls its [PostConstruct] methods.</summary>
        object Inject(object target);
        /// <summary>Creates an instance of the type (constructor arguments from the binder) and injects it.</summary>
        object Instantiate(Type type);
    }

    public interface IInjectionBinder : IInstanceProvider, IBinder {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding<T>(object name);
        IInjectionBinding GetBinding(Type key, object name = null);
        T GetInstance<T>(object name);
        object GetInstance(Type key, object name);
        void Unbind<T>();
        void Unbind<T>(object name);
        void Unbind(Type key);
    }

    public enum InjectionBindingType { DEFAULT, VALUE, SINGLETON }

    public interface IInjectionBinding : IBinding {
        InjectionBindingType type { get; }
        bool isCrossContext { get; }
        object value { get; }
        /// <summary>Adds another key served by this same binding (one singleton for all keys).</summary>
        IInjectionBinding Bind<T>();
        IInjectionBinding To<T>();
        IInjectionBinding To(object typeOrValue);
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToName(object name);
        IInjectionBinding CrossContext();
    }

    public class InjectionException : Exception {
        public InjectionException(string message) : base(message) { }
        public InjectionException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace strange.extensions.injector {
    using strange.extensions.injector.api;

    /// <summary>Reflected [Inject] members and [PostConstruct] methods of a type (cached).</summary>
    internal sealed class InjectionInfo {
        private static readonly Dictionary<Type, InjectionInfo> cache = new Dictionary<Type, InjectionInfo>();
        public readonly List<(MemberInfo member, Type type, object name)> members = new List<(MemberInfo, Type, object)>();
        public readonly List<MethodInfo> postConstructs = new List<MethodInfo>();
        public bool IsEmpty { get { return members.Count == 0 && postConstructs.Count == 0; } }

        public static InjectionInfo Of(Type type) {
            lock (cache) {
                if (!cache.TryGetValue(type, out InjectionInfo info)) cache[type] = info = new InjectionInfo(type);
                return info;
            }
        }

        private InjectionInfo(Type type) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            HashSet<string> seen = new HashSet<string>();
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Add(t);
            foreach (Type t in chain) {   // most derived first, so overrides/hiding members win
                foreach (PropertyInfo p in t.GetProperties(flags)) {
                    Inject attr = p.GetCustomAttribute<Inject>(true);
                    if (attr != null && seen.Add(p.Name)) members.Add((p, p.PropertyType, attr.name));
                }
                foreach (FieldInfo f in t.GetFields(flags)) {
                    Inject attr = f.GetCustomAttribute<Inject>(true);
                    if (attr != null && seen.Add(f.Name)) members.Add((f, f.FieldType, attr.name));
                }
            }
            HashSet<string> methods = new HashSet<string>();
            foreach (Type t in chain)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.GetCustomAttribute<PostConstruct>(true) != null && m.GetParameters().Length == 0 && methods.Add(m.Name))
                        postConstructs.Add(m);
            postConstructs.Reverse();   // base class methods first
            postConstructs.Sort((a, b) => a.GetCustomAttribute<PostConstruct>(true).priority.CompareTo(b.GetCustomAttribute<PostConstruct>(true).priority));
        }

        public void Set(object target, MemberInfo member, object value) {
            if (member is PropertyInfo p) {
                MethodInfo setter = p.GetSetMethod(true);
                if (setter == null) throw new InjectionException("[Inject] property " + p.DeclaringType.Name + "." + p.Name + " has no setter");
                setter.Invoke(target, new[] { value });
            }
            else ((FieldInfo)member).SetValue(target, value);
        }
    }
}

namespace strange.extensions.injector.impl {
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding {
        private readonly InjectionBinder owner;
        internal readonly List<Type> keys = new List<Type>();
        private Type concrete;
        private object instance;
        private bool valueInjected;

        public object key { get { return keys[0]; } }
        public object name { get; private set; }
        public InjectionBindingType type { get; private set; }
        public bool isCrossContext { get; private set; }
        public object value { get { return type == InjectionBindingType.DEFAULT ? concrete : instance; } }

        internal InjectionBinding(InjectionBinder owner, Type key) {
            this.owner = owner;
            keys.Add(key);
        }

        public IInjectionBinding Bind<T>() {
            if (!keys.Contains(typeof(T))) keys.Add(typeof(T));
            owner.Register(this);
            return this;
        }

        public IInjectionBinding To<T>() { return To(typeof(T)); }

        public IInjectionBinding To(object typeOrValue) {
            if (typeOrValue is Type t) {
                concrete = t;
                return this;
            }
            return ToValue(typeOrValue);
        }

        public IInjectionBinding ToValue(object value) {
            type = InjectionBindingType.VALUE;
            instance = value;
            valueInjected = false;
            return this;
        }

        public IInjectionBinding ToSingleton() {
            if (type != InjectionBindingType.VALUE) type = InjectionBindingType.SINGLETON;
            return this;
        }

        public IInjectionBinding ToName(object name) {
            owner.Deregister(this);
            this.name = name;
            owner.Register(this);
            return this;
        }

        public IInjectionBinding CrossContext() {
            isCrossContext = true;
            owner.Register(this);
            return this;
        }

        internal object Resolve(InjectionBinder requester) {
            switch (type) {
                case InjectionBindingType.VALUE:
                    if (!valueInjected) {
                        valueInjected = true;
                        if (instance != null && !InjectionInfo.Of(instance.GetType()).IsEmpty) owner.Inject(instance);
                    }
                    return instance;
                case InjectionBindingType.SINGLETON:
                    if (instance == null) {
                        instance = owner.Construct(concrete ?? keys[0]);
                        owner.Inject(instance);   // stored first, so dependency cycles between singletons resolve
                    }
                    return instance;
                default:
                    return requester.Instantiate(concrete ?? keys[0]);
            }
        }
    }

    /// <summary>
    /// Bindings of one context. Lookups that miss fall back to crossContextBinder (the first context's binder), which
    /// also receives every binding marked CrossContext(). A new Bind of a key replaces the old binding.
    /// </summary>
    public class InjectionBinder : IInjectionBinder, IInjector {
        private readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();

        public InjectionBinder crossContextBinder { get; set; }
        public IInjector injector { get { return this; } }

        public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }

        public IInjectionBinding Bind(Type key) {
            InjectionBinding binding = new InjectionBinding(this, key);
            Register(binding);
            return binding;
        }

        private IEnumerable<InjectionBinder> Targets(InjectionBinding binding) {
            yield return this;
            if (binding.isCrossContext && crossContextBinder != null && crossContextBinder != this) yield return crossContextBinder;
        }

        internal void Register(InjectionBinding binding) {
            foreach (InjectionBinder b in Targets(binding))
                foreach (Type key in binding.keys) b.bindings[(key, binding.name)] = binding;
        }

        internal void Deregister(InjectionBinding binding) {
            foreach (InjectionBinder b in Targets(binding))
                foreach (Type key in binding.keys)
                    if (b.bindings.TryGetValue((key, binding.name), out InjectionBinding cur) && cur == binding) b.bindings.Remove((key, binding.name));
        }

        public IInjectionBinding GetBinding<T>() { return GetBinding(typeof(T), null); }
        public IInjectionBinding GetBinding<T>(object name) { return GetBinding(typeof(T), name); }
        public IInjectionBinding GetBinding(Type key, object name = null) { return Find(key, name); }

        private InjectionBinding Find(Type key, object name) {
            if (bindings.TryGetValue((key, name), out InjectionBinding b)) return b;
            return crossContextBinder != null && crossContextBinder != this ? crossContextBinder.Find(key, name) : null;
        }

        public T GetInstance<T>() { return GetInstance<T>(null); }
        public T GetInstance<T>(object name) { object o = GetInstance(typeof(T), name); return o == null ? default(T) : (T)o; }
        public object GetInstance(Type key) { return GetInstance(key, null); }

        /// <summary>Resolves the binding for key/name; null when nothing is bound (here or cross-context).</summary>
        public object GetInstance(Type key, object name) {
            InjectionBinding b = Find(key, name);
            // When nothing is bound, this stub returns null (and GetInstance<T> returns
            // default(T)); StrangeIoC's GetInstance throws an InjectionException for a missing
            // binding.
            return b == null ? null : b.Resolve(this);
        }

        public void Unbind<T>() { Unbind(typeof(T), null); }
        public void Unbind<T>(object name) { Unbind(typeof(T), name); }
        public void Unbind(Type key) { Unbind(key, null); }
        public void Unbind(object key, object name) {
            if (bindings.TryGetValue(((Type)key, name), out InjectionBinding b)) Deregister(b);
        }

        /// <summary>Creates the object without injecting it: the [Construct] constructor, else a parameterless one,
        /// else the one with most parameters (arguments resolved by type).</summary>
        internal object Construct(Type type) {
            if (type.IsAbstract || type.IsInterface)
                throw new InjectionException("Cannot instantiate " + type.FullName + ": it is abstract and no concrete type is bound to it");
            ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Without [Construct], this stub takes a parameterless constructor, or else the one
            // with the most parameters; StrangeIoC by default picks the constructor with the
            // fewest parameters.
            ConstructorInfo ctor = ctors.FirstOrDefault(c => c.GetCustomAttribute<Construct>() != null)
                ?? ctors.FirstOrDefault(c => c.GetParameters().Length == 0)
                ?? ctors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null) return Activator.CreateInstance(type);
            object[] args = ctor.GetParameters().Select(p => GetInstance(p.ParameterType, null)).ToArray();
            try { return ctor.Invoke(args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public object Instantiate(Type type) { return Inject(Construct(type)); }

        public object Inject(object target) { return Inject(target, null); }

        /// <summary>
        /// Sets every [Inject] member. Extras (signal arguments, the view of a mediator) win over bindings when their key
        /// is exactly the member type; an extra whose value fits the member type is used when no binding exists.
        /// </summary>
        public object Inject(object target, IList<(Type key, object value)> extras) {
            if (target == null) return null;
            InjectionInfo info = InjectionInfo.Of(target.GetType());
            foreach ((MemberInfo member, Type type, object name) in info.members) {
                object value = null;
                bool found = false;
                if (extras != null && name == null) {
                    foreach ((Type k, object v) in extras) if (k == type) { value = v; found = true; break; }
                }
                if (!found) {
                    InjectionBinding b = Find(type, name);
                    if (b != null) { value = b.Resolve(this); found = true; }
                }
                if (!found && extras != null && name == null) {
                    foreach ((Type k, object v) in extras) if (v != null && type.IsInstanceOfType(v)) { value = v; found = true; break; }
                }
                if (!found)
                    throw new InjectionException(target.GetType().Name + "." + member.Name + ": nothing is bound to " + type.FullName
                        + (name != null ? " named " + name : ""));
                try { info.Set(target, member, value); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            foreach (MethodInfo m in info.postConstructs) {
                try { m.Invoke(target, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            return target;
        }
    }
}

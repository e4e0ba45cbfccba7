// Stand-in for the StrangeIoC framework (strange.framework.*, the injection attributes and the
// dispatcher api namespaces): the shared binding vocabulary the other strange stand-ins build on.
using System;

namespace strange.framework.api {
    /// <summary>Something bound under a key (a type) and an optional name.</summary>
    public interface IBinding {
        object key { get; }
        object name { get; }
    }

    /// <summary>Anything that hands out bindings by key.</summary>
    public interface IBinder {
        void Unbind(object key, object name);
    }

    public enum BindingConstraintType { ONE, MANY, POOL }
}

namespace strange.extensions.dispatcher.api {
    public interface IDispatcher {
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api {
    public interface IEvent {
        object type { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher { }
}

/// <summary>Marks a property or field to be filled by the injection binder (optionally from a named binding).</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class Inject : Attribute {
    public object name { get; private set; }
    public Inject() { }
    public Inject(object name) { this.name = name; }
}

/// <summary>Method called once all [Inject] members of the object are set.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : Attribute {
    public int priority { get; private set; }
    public PostConstruct() { }
    public PostConstruct(int priority) { this.priority = priority; }
}

/// <summary>Marks the constructor the injector should use when a class has several.</summary>
[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false, Inherited = true)]
public class Construct : Attribute { }

/// <summary>Class picked up by implicitBinder.ScanForAnnotatedClasses: bound as a singleton to the given interface (or to itself).</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class Implements : Attribute {
    public Type defaultInterface { get; private set; }
    public object name { get; private set; }
    public bool crossContext { get; private set; }
    public Implements() { }
    public Implements(Type defaultInterface) { this.defaultInterface = defaultInterface; }
    public Implements(Type defaultInterface, object name) : this(defaultInterface) { this.name = name; }
    public Implements(Type defaultInterface, bool crossContext) : this(defaultInterface) { this.crossContext = crossContext; }
}

/// <summary>Interface picked up by implicitBinder.ScanForAnnotatedClasses: bound as a singleton to the given class.</summary>
[AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
public class ImplementedBy : Attribute {
    public Type defaultType { get; private set; }
    public ImplementedBy(Type defaultType) { this.defaultType = defaultType; }
}

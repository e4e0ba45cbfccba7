// Stand-in for StrangeIoC's signal command binding (strange.extensions.command.*): signals mapped to commands that are
// created, injected (with the dispatch arguments) and executed, in parallel or in sequence, with Retain/Release/Fail.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.api;
using UnityEngine;

namespace strange.extensions.command.api {
    /// <summary>
    /// Maps signal types to command lists: Bind hooks a listener onto the signal instance taken
    /// from the injection binder, at once or after OnMappingDone. Each dispatch starts a CommandRun
    /// that constructs, injects and executes the bound commands, passing each dispatch argument
    /// under the signal's parameter type at that position. In sequence mode the run stops at a
    /// cancelled or failed command and waits on a retained Command until its Release; in parallel
    /// mode every command runs without waiting.
    /// </summary>
    public interface ICommand {
        void Execute();
        void Retain();
        void Release();
        void Fail();
        void Cancel();
        bool retain { get; }
        bool cancelled { get; }
        bool IsClean { get; set; }
        int sequenceId { get; set; }
        object data { get; set; }
    }

    public interface ICommandBinding : IBinding {
        ICommandBinding To<T>();
        ICommandBinding To(Type commandType);
        ICommandBinding InSequence();
        ICommandBinding InParallel();
        ICommandBinding Once();
        bool isSequence { get; }
        bool isOneOff { get; }
        IList<Type> commands { get; }
    }

    public interface ICommandBinder : IBinder {
        ICommandBinding Bind<T>();
        ICommandBinding Bind(Type signalType);
        ICommandBinding GetBinding<T>();
        ICommandBinding GetBinding(Type signalType);
        void Unbind<T>();
        void Unbind(Type signalType);
        /// <summary>Runs the commands bound to the signal type as if it had been dispatched with these arguments.</summary>
        void ReactTo(Type signalType, object[] args);
    }
}

namespace strange.extensions.command.impl {
    using strange.extensions.command.api;

    public class Command : ICommand {
        internal Action<Command> onRelease;   // set by the binder while a sequence waits on this command
        internal Action<Command> onFail;

        public IInjectionBinder injectionBinder { get; set; }
        public ICommandBinder commandBinder { get; set; }
        public GameObject contextView { get; set; }
        public object data { get; set; }
        public bool retain { get; private set; }
        public bool cancelled { get; private set; }
        public bool failed { get; private set; }
        public bool IsClean { get; set; }
        public int sequenceId { get; set; }

        public virtual void Execute() { }

        /// <summary>Keeps the command (and a sequence it runs in) waiting after Execute until Release or Fail.</summary>
        public void Retain() { retain = true; }

        public void Release() {
            retain = false;
            Action<Command> callback = onRelease;
            onRelease = onFail = null;
            if (callback != null) callback(this);
        }

        /// <summary>Marks the command failed; a sequence it belongs to stops here.</summary>
        public void Fail() {
            failed = true;
            retain = false;
            Action<Command> callback = onFail;
            onRelease = onFail = null;
            if (callback != null) callback(this);
        }

        public void Cancel() { cancelled = true; }

        public virtual void Restore() {
            retain = cancelled = failed = false;
            IsClean = true;
        }
    }

    public class CommandBinding : ICommandBinding {
        private readonly List<Type> list = new List<Type>();
        internal IBaseSignal signal;
        internal Action<IBaseSignal, object[]> listener;

        public object key { get; private set; }
        public object name { get { return null; } }
        public bool isSequence { get; private set; }
        public bool isOneOff { get; private set; }
        public IList<Type> commands { get { return list; } }

        internal CommandBinding(Type key) { this.key = key; }

        public ICommandBinding To<T>() { return To(typeof(T)); }
        public ICommandBinding To(Type commandType) { list.Add(commandType); return this; }
        public ICommandBinding InSequence() { isSequence = true; return this; }
        public ICommandBinding InParallel() { isSequence = false; return this; }
        public ICommandBinding Once() { isOneOff = true; return this; }
    }

    /// <summary>
    /// Maps signal types to commands. Bindings made while the context is still mapping are hooked onto the signal
    /// instances once mapping is done (so later injection bindings of the signal are honoured); later ones at once.
    /// </summary>
    public class CommandBinder : ICommandBinder {
        private readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();
        private readonly List<CommandBinding> pending = new List<CommandBinding>();
        private bool ready;

        public InjectionBinder injectionBinder { get; set; }
        public GameObject contextView { get; set; }

        public ICommandBinding Bind<T>() { return Bind(typeof(T)); }

        public ICommandBinding Bind(Type signalType) {
            if (bindings.TryGetValue(signalType, out CommandBinding existing)) return existing;
            CommandBinding binding = new CommandBinding(signalType);
            binding.listener = (signal, args) => Fire(binding, signal, args);
            bindings[signalType] = binding;
            if (ready) Attach(binding); else pending.Add(binding);
            return binding;
        }

        /// <summary>The binding of the signal type; one is created when there is none yet.</summary>
        public ICommandBinding GetBinding<T>() { return GetBinding(typeof(T)); }
        /// <summary>
        /// Unlike StrangeIoC, whose binders give null for a key with no binding, this stub's
        /// GetBinding creates and registers a binding, so a null check on its result never finds an
        /// unbound signal.
        /// </summary>
        public ICommandBinding GetBinding(Type signalType) { return Bind(signalType); }

        public void Unbind<T>() { Unbind(typeof(T)); }
        public void Unbind(Type signalType) { Unbind(signalType, null); }
        public void Unbind(object key, object name) {
            if (!bindings.TryGetValue((Type)key, out CommandBinding b)) return;
            bindings.Remove((Type)key);
            pending.Remove(b);
            if (b.signal != null) b.signal.RemoveListener(b.listener);
        }

        /// <summary>Drops every binding (called when the context is removed).</summary>
        public void UnbindAll() { foreach (Type t in bindings.Keys.ToList()) Unbind(t); }

        /// <summary>Ends the mapping phase: pending bindings are hooked onto their signals.</summary>
        public void OnMappingDone() {
            ready = true;
            foreach (CommandBinding b in pending.ToList()) Attach(b);
            pending.Clear();
        }

        private void Attach(CommandBinding binding) {
            Type t = (Type)binding.key;
            if (!typeof(IBaseSignal).IsAssignableFrom(t)) return;
            if (injectionBinder.GetBinding(t) == null) injectionBinder.Bind(t).ToSingleton();
            binding.signal = (IBaseSignal)injectionBinder.GetInstance(t);
            binding.signal.AddListener(binding.listener);
        }

        public void ReactTo(Type signalType, object[] args) {
            if (bindings.TryGetValue(signalType, out CommandBinding b)) Fire(b, b.signal, args);
        }

        private void Fire(CommandBinding binding, IBaseSignal signal, object[] args) {
            if (binding.isOneOff) Unbind(binding.key, null);
            List<(Type, object)> extras = new List<(Type, object)>();
            List<Type> types = signal != null ? signal.GetTypes() : new List<Type>();
            for (int i = 0; i < args.Length; i++) extras.Add((i < types.Count ? types[i] : args[i]?.GetType() ?? typeof(object), args[i]));
            new CommandRun(this, binding.commands.ToList(), extras, binding.isSequence).Next();
        }

        internal ICommand Create(Type commandType, List<(Type, object)> extras, int sequenceId) {
            ICommand command = (ICommand)injectionBinder.Construct(commandType);
            if (command is Command c) {
                c.injectionBinder = injectionBinder;
                c.commandBinder = this;
                c.contextView = contextView;
            }
            command.sequenceId = sequenceId;
            injectionBinder.Inject(command, extras);
            return command;
        }

        private sealed class CommandRun {
            private readonly CommandBinder binder;
            private readonly List<Type> commands;
            private readonly List<(Type, object)> extras;
            private readonly bool sequence;
            private int index;

            public CommandRun(CommandBinder binder, List<Type> commands, List<(Type, object)> extras, bool sequence) {
                this.binder = binder; this.commands = commands; this.extras = extras; this.sequence = sequence;
            }

            public void Next() {
                while (index < commands.Count) {
                    int id = index++;
                    ICommand command = binder.Create(commands[id], extras, id);
                    command.Execute();
                    if (!sequence) continue;
                    Command c = command as Command;
                    if (command.cancelled || (c != null && c.failed)) return;
                    if (command.retain && c != null) {
                        c.onRelease = _ => Next();
                        c.onFail = _ => { };
                        return;
                    }
                }
            }
        }
    }

    /// <summary>Name kept for callers that refer to the signal flavour of the command binder.</summary>
    public class SignalCommandBinder : CommandBinder { }
}

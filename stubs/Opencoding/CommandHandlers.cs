// Stand-in for the Opencoding debug console SDK (Opencoding.Console / Opencoding.CommandHandlerSystem): a working command
// registry. Methods marked [CommandHandler] on registered types or objects are found by name, and a typed line
// "name arg1 arg2" runs them, converting each argument to the parameter type. No on-screen console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Opencoding.CommandHandlerSystem {
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CommandHandlerAttribute : Attribute {
        /// <summary>Command name; the method name when left empty.</summary>
        public string Name { get; set; }
        public string Description { get; set; }
        public CommandHandlerAttribute() { }
        public CommandHandlerAttribute(string name) { Name = name; }
    }

    public static class CommandHandlers {
        private sealed class Handler {
            public string Name, Description;
            public MethodInfo Method;
            public object Target;   // null for static methods
            public Type Owner;
        }

        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers the static [CommandHandler] methods of a type (private ones included).</summary>
        public static void RegisterCommandHandlers(Type type) { Register(type, null); }

        /// <summary>Registers the instance and static [CommandHandler] methods of an object.</summary>
        public static void RegisterCommandHandlers(object target) {
            if (target == null) return;
            if (target is Type t) { Register(t, null); return; }
            Register(target.GetType(), target);
        }

        public static void UnregisterCommandHandlers(Type type) { Remove(h => h.Owner == type && h.Target == null); }
        public static void UnregisterCommandHandlers(object target) {
            if (target == null) return;
            if (target is Type t) { UnregisterCommandHandlers(t); return; }
            Remove(h => ReferenceEquals(h.Target, target) || (h.Target == null && h.Owner == target.GetType()));
        }

        /// <summary>Names of all registered commands, sorted.</summary>
        public static IList<string> CommandNames { get { return handlers.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase).ToList(); } }

        public static string GetDescription(string name) { return handlers.TryGetValue(name, out Handler h) ? h.Description : null; }

        /// <summary>
        /// Runs a typed command line, e.g. "AddHC 500" or "SetLanguage \"en\"". Missing trailing arguments take the
        /// parameter defaults. Returns what the method returned (null for void); throws ArgumentException when the
        /// command is unknown or an argument cannot be converted.
        /// </summary>
        public static object Execute(string line) {
            List<string> parts = Split(line ?? "");
            if (parts.Count == 0) throw new ArgumentException("Empty command line.");
            if (!handlers.TryGetValue(parts[0], out Handler h)) throw new ArgumentException("Unknown command: " + parts[0]);
            ParameterInfo[] ps = h.Method.GetParameters();
            if (parts.Count - 1 > ps.Length) throw new ArgumentException(h.Name + " takes at most " + ps.Length + " argument(s).");
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) {
                if (i + 1 < parts.Count) args[i] = Convert(parts[i + 1], ps[i].ParameterType, h.Name);
                else if (ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
                else throw new ArgumentException(h.Name + " needs argument '" + ps[i].Name + "' (" + ps[i].ParameterType.Name + ").");
            }
            try {
                return h.Method.Invoke(h.Target, args);
            } catch (TargetInvocationException e) when (e.InnerException != null) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static void Register(Type type, object target) {
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            BindingFlags f = Flags | BindingFlags.Static | (target != null ? BindingFlags.Instance : 0);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {   // most derived first; it wins
                foreach (MethodInfo m in t.GetMethods(f)) {
                    CommandHandlerAttribute a = m.GetCustomAttribute<CommandHandlerAttribute>(false);
                    if (a == null || m.ContainsGenericParameters) continue;
                    string name = string.IsNullOrEmpty(a.Name) ? m.Name : a.Name;
                    if (!seen.Add(name)) continue;
                    handlers[name] = new Handler { Name = name, Description = a.Description, Method = m, Target = m.IsStatic ? null : target, Owner = type };
                }
            }
        }

        private static void Remove(Func<Handler, bool> match) {
            foreach (string key in handlers.Where(kv => match(kv.Value)).Select(kv => kv.Key).ToList()) handlers.Remove(key);
        }

        private static object Convert(string text, Type type, string command) {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            try {
                if (target == typeof(string)) return text;
                if (target.IsEnum) return Enum.Parse(target, text, true);
                if (target == typeof(bool)) {
                    if (text == "1") return true;
                    if (text == "0") return false;
                    return bool.Parse(text);
                }
                return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            } catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) {
                throw new ArgumentException(command + ": cannot read '" + text + "' as " + target.Name + ".", e);
            }
        }

        // Splits on whitespace; double quotes group words ("a b") and may be empty ("").
        private static List<string> Split(string line) {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line) {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(c) && !quoted) {
                    if (any) { parts.Add(current.ToString()); current.Clear(); any = false; }
                    continue;
                }
                current.Append(c); any = true;
            }
            if (any) parts.Add(current.ToString());
            return parts;
        }
    }
}

namespace Opencoding.Console {
    using Opencoding.CommandHandlerSystem;

    public static class DebugConsole {
        /// <summary>Whether the console overlay is open; while true the game ignores touch gestures. A host may set it.</summary>
        public static bool IsVisible { get; set; }

        /// <summary>Runs a command line through the registry; see CommandHandlers.Execute.</summary>
        public static object Execute(string line) { return CommandHandlers.Execute(line); }
    }
}

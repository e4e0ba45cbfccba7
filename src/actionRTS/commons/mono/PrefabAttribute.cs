using System;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// Names the Resources prefab a MonoSingleton is created from when none is in the scene.
    /// Persistent instances survive scene loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class PrefabAttribute : Attribute
    {
        public PrefabAttribute(string name, bool persistent = false)
        {
            Name = name;
            Persistent = persistent;
        }

        public string Name { get; private set; }

        public bool Persistent { get; private set; }
    }
}

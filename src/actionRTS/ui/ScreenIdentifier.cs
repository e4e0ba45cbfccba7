using System;
using com.elroria.actionRTS.commons.ui.constants;

namespace com.elroria.actionRTS.ui
{
    /// <summary>
    /// Names one screen: the asset it is made from (also its prefab name) and an instance name, so
    /// the same screen asset can be open more than once. Two identifiers are equal when both parts
    /// are equal.
    /// </summary>
    public sealed class ScreenIdentifier : IEquatable<ScreenIdentifier>
    {
        public const string DefaultInstance = "Default";

        /// <summary>The dialog names, as ScreenIdentifier.Dialog.X.</summary>
        public sealed class Dialog : DialogConstants
        {
        }

        /// <summary>The panel names, as ScreenIdentifier.Panel.X.</summary>
        public sealed class Panel : PanelConstants
        {
        }

        public ScreenIdentifier(string assetId) : this(assetId, DefaultInstance)
        {
        }

        public ScreenIdentifier(string assetId, string instanceId)
        {
            AssetId = assetId ?? string.Empty;
            InstanceId = instanceId ?? DefaultInstance;
        }

        /// <summary>Name of the screen's asset (prefab).</summary>
        public string AssetId { get; private set; }

        public string InstanceId { get; private set; }

        public bool Equals(ScreenIdentifier other)
        {
            return !ReferenceEquals(other, null) && AssetId == other.AssetId && InstanceId == other.InstanceId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ScreenIdentifier);
        }

        public override int GetHashCode()
        {
            return AssetId.GetHashCode() * 31 + InstanceId.GetHashCode();
        }

        public static bool operator ==(ScreenIdentifier a, ScreenIdentifier b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ScreenIdentifier a, ScreenIdentifier b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return AssetId + "/" + InstanceId;
        }
    }
}

using System.Threading;

namespace com.elroria.actionRTS.ui.vos
{
    /// <summary>
    /// What a dialog or panel is opened with: its identifier, its contents and a unique instance
    /// number. The view made for it keeps a reference to this object.
    /// </summary>
    public abstract class AScreenVO
    {
        private static int lastInstanceIdentifier;

        protected AScreenVO(ScreenIdentifier id, IScreenPropertiesVO properties)
        {
            Id = id;
            Properties = properties;
            InstanceIdentifier = Interlocked.Increment(ref lastInstanceIdentifier);
        }

        public ScreenIdentifier Id { get; private set; }

        public IScreenPropertiesVO Properties { get; protected set; }

        /// <summary>Unique per opened screen, also when several share an identifier.</summary>
        public int InstanceIdentifier { get; private set; }

        /// <summary>Set once the screen's view exists.</summary>
        public view.views.ScreenView View { get; set; }

        public T GetProperties<T>()
        {
            return Properties is T ? (T)Properties : default(T);
        }

        public override string ToString()
        {
            return GetType().Name + "(" + Id + " #" + InstanceIdentifier + ")";
        }
    }
}

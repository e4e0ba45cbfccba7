using System;
using com.elroria.actionRTS.ui.enums;

namespace com.elroria.actionRTS.ui.vos
{
    /// <summary>
    /// A panel to open (or an open one): identifier, contents, the layer it is placed on and an
    /// optional callback for when it is shown.
    /// </summary>
    public class OpenPanelVO : AScreenVO
    {
        public OpenPanelVO(ScreenIdentifier id) : this(id, null, PanelLayerType.HUD)
        {
        }

        public OpenPanelVO(ScreenIdentifier id, PanelLayerType layer) : this(id, null, layer)
        {
        }

        public OpenPanelVO(ScreenIdentifier id, PanelLayerType layer, IScreenPropertiesVO properties) : this(id, properties, layer)
        {
        }

        public OpenPanelVO(ScreenIdentifier id, IScreenPropertiesVO properties) : this(id, properties, PanelLayerType.HUD)
        {
        }

        public OpenPanelVO(ScreenIdentifier id, IScreenPropertiesVO properties, PanelLayerType layer) : this(id, properties, layer, null)
        {
        }

        /// <param name="onOpened">Called with the panel's identifier once its view is shown.</param>
        public OpenPanelVO(ScreenIdentifier id, IScreenPropertiesVO properties, PanelLayerType layer, Action<ScreenIdentifier> onOpened) : base(id, properties)
        {
            Layer = layer;
            OnOpened = onOpened;
        }

        public PanelLayerType Layer { get; private set; }

        public Action<ScreenIdentifier> OnOpened { get; private set; }

        /// <summary>Takes over the contents of another VO for the same panel.</summary>
        public void ReplaceContents(OpenPanelVO other)
        {
            Properties = other.Properties;
        }
    }
}

using System;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// A definition for an asset and its variation, including the priority
    /// </summary>
    [Serializable]
    public class AssetVariationDefinition
    {
        /// <summary>
        /// The base id. Variation ids are built from it with suffixes.
        /// </summary>
        public string AssetId;
        public string Variation;
        public VariationPriorityType Priority;
    }
}

using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// Helper component which destroys it's gameObject after a desired AAssetProviderComponent derivation is done loading
    /// the asset . Mainly used for asset providing components that do not destroy themselves after providing the asset.
    /// </summary>
    public class DestroyWhenAssetIsProvided : MonoBehaviour
    {
    }
}

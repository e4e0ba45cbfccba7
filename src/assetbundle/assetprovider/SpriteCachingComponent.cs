using UnityEngine;
using com.elroria.ggLog;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// Helper component which requests sprites on start of the component if set (requestOnStart)
    /// can be added to any gameobject and cached sprites can be accessed via the provided @loadedAssets list.
    /// </summary>
    public class SpriteCachingComponent : AssetCachingComponent<Sprite>
    {
    }
}

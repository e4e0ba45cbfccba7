/*
 * Looks up sprites by asset name. A name-to-sprite dictionary is built from Sprites on first use,
 * and Default is returned with a logged warning when a name is missing or empty.
 */
using System;
using System.Collections.Generic;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.commons.collections
{
    [Serializable]
    public class SpriteList
    {
        [SerializeField]
        public Sprite Default;

        [SerializeField]
        public List<Sprite> Sprites;

        /// <summary>
        /// Built once and never rebuilt, so later changes to Sprites are not seen.
        /// </summary>
        private Dictionary<string, Sprite> spritesCache;

        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (TryGetSprite(name, out sprite))
            {
                return sprite;
            }

            GGLog.LogWarning("Sprite list does not have a sprite with name: " + name, LogMessageType.Assets);
            return Default;
        }

        public bool TryGetSprite(string name, out Sprite sprite)
        {
            CacheSprites();
            sprite = null;
            // A null or empty name fails without a lookup and leaves sprite null.
            return (!string.IsNullOrEmpty(name)) && spritesCache.TryGetValue(name, out sprite);
        }

        private void CacheSprites()
        {
            if (spritesCache != null)
            {
                return;
            }

            spritesCache = new Dictionary<string, Sprite>();
            for (var i = 0; i < Sprites.Count; i++)
            {
                var sprite = Sprites[i];
                if (sprite != null)
                {
                    // Null entries are skipped; with duplicate names the later sprite wins.
                    spritesCache[sprite.name] = sprite;
                }
            }
        }
    }
}

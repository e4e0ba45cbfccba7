namespace com.elroria.actionRTS.audio.enums
{
    /// <summary>
    /// Enum containing audio layers.
    /// </summary>
    public enum AudioLayerEnum
    {
        /// <summary>
        /// None is 0, the default. Music is 1 and SFX is 2.
        /// </summary>
        None,
        Music,
        SFX
    
    }
}

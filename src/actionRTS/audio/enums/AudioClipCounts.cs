using System;

namespace com.elroria.actionRTS.audio.enums
{
    /// <summary>
    /// Number of asset variations per clip, indexed by the AudioClipEnum value. Every clip ships
    /// with one variation.
    /// </summary>
    public static class AudioClipCounts
    {
        public static readonly int[] ClipCount = CreateCounts();

        private static int[] CreateCounts()
        {
            int[] counts = new int[Enum.GetValues(typeof(AudioClipEnum)).Length];
            for (int i = 0; i < counts.Length; i++)
            {
                counts[i] = 1;
            }
            counts[(int)AudioClipEnum.None] = 0;
            return counts;
        }
    }
}

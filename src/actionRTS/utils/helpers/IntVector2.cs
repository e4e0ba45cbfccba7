namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// A pair of whole numbers, e.g. a screen size in pixels.
    /// </summary>
    public struct IntVector2
    {
        public int X;
        public int Y;

        public IntVector2(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return X + "x" + Y;
        }
    }
}

using System;

namespace TuneSDK
{
    /// <summary>
    /// Plain serializable fields; renaming them breaks matching by field name.
    /// </summary>
    [Serializable]
    public class Variation
    {	
        /** Variation ID **/
        public string id;
        /** Variation name **/
        public string name;
        /** Variation letter **/
        public string letter;
    }
}

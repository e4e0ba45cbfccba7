/*
 * Dictionaries flattened into parallel keys and values arrays, one pair per index, for power hook
 * and in-app message experiment details.
 */
using System;

namespace TuneSDK
{
    [Serializable]
    public class TuneSerializablePowerHookDictionaryIos
    {	
        public string[] keys;
        public TunePowerHookExperimentDetailsIos[] values;
    }

    [Serializable]
    public class TuneSerializableInAppMessageDictionaryIos
    {
        public string[] keys;
        public TuneInAppMessageExperimentDetailsIos[] values;
    }
}

/*
 * Serializable iOS experiment detail records; the power hook kind adds an is_running text field.
 */
using System;

namespace TuneSDK
{
    [Serializable]
    public class TunePowerHookExperimentDetailsIos : TuneExperimentDetailsIos
    {	
        public String is_running; 
    }

    [Serializable]
    public class TuneInAppMessageExperimentDetailsIos : TuneExperimentDetailsIos
    {	
    }
}

/*
 * Wraps in-app message experiment details from an Android Java object or an iOS record, passing
 * each straight to the base constructor.
 */
using UnityEngine;

namespace TuneSDK
{
    public class TuneInAppMessageExperimentDetails : TuneExperimentDetails
    {
        public TuneInAppMessageExperimentDetails (AndroidJavaObject experimentDetails) : base (experimentDetails)
        {
        }

        public TuneInAppMessageExperimentDetails (TuneInAppMessageExperimentDetailsIos experimentDetails) : base (experimentDetails)
        {
        }
    }
}

/*
 * Holds a teaching's ID, the game events that trigger it and the precondition validators that
 * decide whether it may be shown.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.controller.preconditions;

namespace com.elroria.actionRTS.teachings.model
{
    public class TeachingModel
    {

        public int ID { get; set; }
        public List<TeachingGameEvent> Triggers = new List<TeachingGameEvent>();
        public List<IPreConditionValidator> Validators = new List<IPreConditionValidator>();

        public bool IsValid()
        {
            // A null or empty validator list makes the teaching invalid. Otherwise every validator
            // must pass, and checking stops at the first one that fails.
            if (Validators == null || Validators.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < Validators.Count; i++)
            {
                if (!Validators[i].Validate())
                {
                    return false;
                }
            }
            return true;
        }
    }
}

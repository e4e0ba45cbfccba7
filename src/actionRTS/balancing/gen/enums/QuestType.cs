/*
 * Quest categories: Economy 0, Military 1, Social 2, RetentionChestPve 3.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum QuestType
    {
        Economy,
        Military,
        Social,
        RetentionChestPve,
    }
}

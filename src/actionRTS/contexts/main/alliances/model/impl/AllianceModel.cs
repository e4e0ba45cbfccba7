/*
 * Mutable state of the player's current alliance as kept by AllianceService: id, name,
 * description, member count, the player's rank and permission flags derived from it.
 * MaxNumberOfMembers is read from AllianceEntity and stays 0 until an entity is assigned.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.contexts.main.alliances.model.impl
{
    public class AllianceModel : IAllianceModel
    {
        public AllianceEntity AllianceEntity { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }

        public int MaxNumberOfMembers
        {
            get { return AllianceEntity != null ? AllianceEntity.MaxNumberOfMembers : 0; }
        }

        public int MemberCount { get; set; }
        public string Name { get; set; }
        public AllianceMemberPermission Permissions { get; set; }
        public int Rank { get; set; }

        /// <summary>
        /// Shows only description, id and name; rank, member count and permissions are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Description: {0}, Id: {1}, Name: {2}", Description, Id, Name);
        }
    }
}

/*
 * Moves an entity under a new parent token, comparing the new token with the current one to decide
 * what happens to the old parent. When the new token orders at or above the current one, the old
 * parent is reset, disposed and dropped from the model; otherwise the entity is only detached from
 * it. The new parent is then created or fetched as an own entity. When the new token orders at or
 * below the old one, buffs are then brought to the entity.
 */
using System;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.vos;

namespace com.elroria.gameEntity.controller
{
	public class GameEntityChangeParentEntityCommand : strange.extensions.command.impl.Command
	{
		public GameEntityChangeParentEntityCommand() {}
		
		#region Injections
		[Inject]
		public GameEntityModel GameEntityModel { get; set; }
		[Inject]
		public IGameEntityToken NewParentEntityToken { get; set; }
		[Inject]
		public AGameEntity GameEntity { get; set; }		
		#endregion
		
		public override void Execute()
		{
			AGameEntity entity = GameEntity;
			IGameEntityToken currentParentToken = GameEntity.ParentEntityToken;
			AGameEntity currentParentEntity = GameEntityModel.GetGameEntity(currentParentToken);
			IGameEntityToken newParentToken = NewParentEntityToken;
			
			int compareResult = NewParentEntityToken.CompareTo(currentParentToken);
			bool isNewParentEntityGreater = compareResult > 0;
			bool isNewParentEntityEqual = compareResult == 0;
			bool isNewParentEntitySmaller = compareResult < 0;
			
			if ((isNewParentEntityGreater || isNewParentEntityEqual) && currentParentEntity != null) 
			{
				currentParentEntity.Reset();
				currentParentEntity.Dispose();
				GameEntityModel.RemoveGameEntity(currentParentToken);
			}
			else if (currentParentEntity != null) 
			{
				currentParentEntity.RemoveChildGameEntity(entity);
			}
			
			AGameEntity newParentEntity = CreateParentEntity(newParentToken);
			entity.SetParent(newParentEntity);

			
			// With no old parent, the entity pulls buffs from its ancestors itself; otherwise the
			// new parent pushes its buffs down to its children.
			if (isNewParentEntitySmaller || isNewParentEntityEqual) 
			{
				if (currentParentEntity == null)
				{
					entity.BuffSystem.LookupForBuffsInParentEntities();
				} 
				else
				{
					newParentEntity.CascadeBuffsToChildEntities ();
				}
			}
		}
		
		private AGameEntity CreateParentEntity(IGameEntityToken newParentToken) 
		{
			bool _;
			return GameEntityModel.CreateOrGetGameEntity(BuildCreationVO(newParentToken), out _);
		}
		
		private GameEntityCreationVO BuildCreationVO(IGameEntityToken newParentToken) 
		{
			return new GameEntityCreationVO {
				Token = newParentToken,
				IsOwnEntity = true
			};
		}
	}
}

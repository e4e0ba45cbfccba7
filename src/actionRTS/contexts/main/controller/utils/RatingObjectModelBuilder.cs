/*
 * Builds a RatingObjectModel from the balancing record with the given id. When no record exists it
 * logs a balancing error and returns null. The model takes the record's height, starts uncollected
 * and always occupies a single 1x1 grid cell.
 */
using System.Reflection;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.utils
{
	public static class RatingObjectModelBuilder
	{
		public static RatingObjectModel CreateModel(int balancingId, BalancingModel balancingModel)
		{
			IRatingobjectItemNodeVO objectVO = balancingModel.GetItemVO<IRatingobjectItemNodeVO>(balancingId);

			if (objectVO == null)
			{
				// Callers must handle the null result, and the log message names the declaring
				// class through reflection.
				GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + balancingId + " not found", LogMessageType.Balancing);
				return null;
			}
			
			RatingObjectModel ratingObjModel = new RatingObjectModel(new ServerEntityKey(0, 0, 0), balancingId);
			ratingObjModel.Height = objectVO.Height;
			ratingObjModel.IsCollected = false;
			ratingObjModel.Size = new GridSize
			{
				Rows = 1,
				Columns = 1
			};

			return ratingObjModel;
		}
	}
}

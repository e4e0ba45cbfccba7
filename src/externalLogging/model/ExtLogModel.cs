/*
 * Shared singleton state: the last external log sent and its realtimeSinceStartup timestamp.
 */
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using com.elroria.externalLogging.vos;
using UnityEngine;

namespace com.elroria.externalLogging.model
{
	public class ExtLogModel
	{
        public ExtLogVO lastSentVo;

        public float lastSentTimeStamp;
	}
}

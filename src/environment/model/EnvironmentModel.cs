/*
 * Holds the detected environment type and a lookup of environment definitions by type. A lookup
 * for an unregistered type logs an error and rethrows the KeyNotFoundException.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.data;
using com.elroria.ggLog;
using strange.extensions.injector;
using System;
using System.Collections.Generic;

namespace com.elroria.environment.model {

	public class EnvironmentModel : IEnvironmentModel {
		
		private EnvironmentType detectedEnvironment;
		private Dictionary<EnvironmentType, IEnvironment> environments;
		
		public void RegisterEnvironment(EnvironmentType environmentType, IEnvironment environmentDefinition) {
			
			// The dictionary is created on first registration. Before any registration it is null,
			// so a lookup throws NullReferenceException, which the catch below does not handle.
			if (environments == null) {
				environments = new Dictionary<EnvironmentType, IEnvironment>();
			}
			// The indexer assignment lets a second registration of the same type replace the first
			// instead of throwing.
			environments[environmentType] = environmentDefinition;
		}
		
		public EnvironmentType DetectedEnvironment {
			get {
				return detectedEnvironment;
			}
			set {
				detectedEnvironment = value;
			}			
		}
		
		public IEnvironment GetEnvironmentByType(EnvironmentType environmentType) {
			IEnvironment environment;
			try {
				environment = environments[environmentType];
			} catch (KeyNotFoundException) {
				GGLog.Log(UnityEngine.LogType.Error, "Environment " + environmentType + " unknown. Was it registered?", LogMessageType.Network);
				throw;
			}			
			
			return environment;
		}
	}
}

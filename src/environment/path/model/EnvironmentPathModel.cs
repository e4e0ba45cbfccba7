using com.elroria.environment.environments;
using com.elroria.environment.path.data;
using com.elroria.environment.path.factory;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace com.elroria.environment.path.model {
	
	/// <summary>
	/// Generates the file server paths defined in each <code>IEnvironmentData</code> the appropriate value for the current path-placeholders and environment.
	/// </summary>
	public class EnvironmentPathModel : IEnvironmentPathModel {
				
		/// <summary>
		/// Both dependencies are filled in by injection; ConvertPatternToPath used before injection
		/// dereferences null.
		/// </summary>
		[Inject] public IPathFactory PathFactory { get; set; }
		[Inject] public IEnvironmentData EnvironmentData { get; set; }
		
		/// <summary>
		/// Gets or sets the appropriate environment configuration by passing an <code>IEnvironment</code> object.
		/// </summary>
		/// <value>
		/// The environment.
		/// </value>
		public IEnvironment Environment { get; set; }
				
		public EnvironmentPathModel() {
		}
		
		/// <summary>
		/// Replaces path-placeholders in a given string with the current path values.
		/// </summary>
		/// <param name="pathPattern">A string containing path-placeholders.</param>
		/// <returns>A string containing the individual path.</returns>
		public string ConvertPatternToPath(string pathPattern) {
			// Uses the shared EnvironmentData, so the result depends on the values present at the
			// time of the call.
			return PathFactory.Build(pathPattern, EnvironmentData);
		}
	}
}

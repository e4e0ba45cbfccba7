using System;

namespace Core.Attributes
{
	/// <summary>
	/// Gives a module class the name it is installed under when the installer passes none;
	/// without it the class name is used.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class CoreModuleAttribute : Attribute
	{
		public CoreModuleAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public static object NameOf(Type moduleType)
		{
			CoreModuleAttribute attribute = (CoreModuleAttribute)GetCustomAttribute(moduleType, typeof(CoreModuleAttribute));
			return attribute != null ? attribute.Name : moduleType.Name;
		}
	}
}

/*
 * Binds the locale initialized signal to three commands run in order: read language, read country,
 * compose locale code. It then dispatches that signal at once so the sequence runs now.
 */
using com.elroria.assetbundle.locale.signal;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.locale.controller.unityEditor
{
	public class UnityEditorLocaleInitCommand : Command
	{
		private ICommandBinding initializationBinding;

		public UnityEditorLocaleInitCommand()
		{
		}

		public override void Execute()
		{

			// Once() releases the binding after its first dispatch, so a later dispatch does not
			// run the sequence again.
			initializationBinding = commandBinder.Bind<LocaleInitializedSignal>().InSequence().Once();
			initializationBinding.To<ReadLanguageUnityEditorCommand>();
			initializationBinding.To<ReadCountryUnityEditorCommand>();
			initializationBinding.To<ComposeLocaleCodeCommand>();
			
			injectionBinder.GetInstance<LocaleInitializedSignal>().Dispatch();
		}
	}
}

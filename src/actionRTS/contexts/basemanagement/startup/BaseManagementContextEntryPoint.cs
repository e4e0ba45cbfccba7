/*
 * Unity entry point of the base-management context. Awake builds the context and makes this
 * component reachable through the static Instance. Start starts the context, and OnDestroy clears
 * Instance so it does not point at a destroyed object.
 */
using strange.extensions.context.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.startup
{
	public class BaseManagementContextEntryPoint : ContextView
	{
		private BaseManagementContext baseManagementContext;

		public static BaseManagementContextEntryPoint Instance { get; private set; }

		public void Awake()
		{
			Instance = this;

			// The context is created in Awake but only started in Start, so other objects' Awake
			// calls run before startup begins.
			baseManagementContext = new BaseManagementContext(this, true);
			context = baseManagementContext;
		}

		public void Start()
		{
			context.Start();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Instance = null;
		}
	}
}

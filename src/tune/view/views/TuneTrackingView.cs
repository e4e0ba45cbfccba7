/*
 * Empty Strange view whose game object Unity requires to also carry a TuneListener.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using TuneSDK;

namespace com.elroria.tune.view.views
{
	[RequireComponent( typeof( TuneListener ) )]
	public class TuneTrackingView : View
	{
	}
}

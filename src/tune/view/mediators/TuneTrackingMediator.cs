/*
 * Strange mediator that forces its game object's name to TuneListener, warning when it has to
 * rename, and listens once each for the disable and measure-session signals. Disabling destroys
 * the game object. Measuring calls Tune.MeasureSession and marks the mediator initialized, and
 * from then on every resume from pause measures again.
 */
using UnityEngine;
using com.elroria.tune.signals;
using TuneSDK;

namespace com.elroria.tune.view.mediators {
	public class TuneTrackingMediator : strange.extensions.mediation.impl.Mediator {

		private const string GameObjectName = "TuneListener";

		private bool isInitialized = false;

		[Inject]
		public TuneMeasureSessionSignal TuneMeasureSessionSignal { get; set; }
		[Inject]
		public TuneDisableSignal TuneDisableSignal { get; set; }
		
		private void Awake()
		{
			if( name != GameObjectName )
			{
				ggLog.GGLog.LogWarning("Tune: Name of the Tune MAT game object must be 'TuneListener' but it currently is '" + name + "'", ggLog.LogMessageType.Tracking);
				name = GameObjectName;
			}
		}

		override public void OnRegister() {
			// AddOnce drops each listener after its first dispatch, so later dispatches of either
			// signal do nothing here; repeat measurements come only from OnApplicationPause.
			TuneDisableSignal.AddOnce( OnTuneDisabled );
			TuneMeasureSessionSignal.AddOnce( OnMeasureSession );
		}

		override public void OnRemove() {
			TuneDisableSignal.RemoveListener( OnTuneDisabled );
			TuneMeasureSessionSignal.RemoveListener( OnMeasureSession );
		}

		/// <summary>
		/// Destroy the Tune-game object
		/// </summary>
		private void OnTuneDisabled()
		{
			Destroy( gameObject );
		}

		private void OnMeasureSession()
		{
			isInitialized = true;
			Tune.MeasureSession();
			ggLog.GGLog.Log("Tune: Measuring session", ggLog.LogMessageType.Tracking);
		}

		private void OnApplicationPause( bool isPaused )
		{
			if( !isPaused && isInitialized )
			{
				OnMeasureSession();
			}
		}
	}
}

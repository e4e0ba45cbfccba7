using com.elroria.ggLog;
using com.elroria.network.worldassignment.view.views;
using com.elroria.network.worldassignment.vos;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.network.worldassignment.services.impl
{
	/// <summary>
	/// Runs one web request at a time and queues the rest in arrival order.
	/// </summary>
	public class WebServiceRequestService : IWebServiceRequestService
	{
		public static readonly string WebServiceObjectName = "PELSALIAWebServiceRequest";
		private GameObject currentRequestObject;
		private PELSALIAWebServiceRequestVO currentRequestVo;
		/// <summary>
		/// The caller's callback of the current request; the VO's own is pointed at this service.
		/// </summary>
		private System.Action<PELSALIAWebServiceResponseVO> currentCallback;
		private Queue<PELSALIAWebServiceRequestVO> requestQueue;

		/// <summary>
		/// Is the service currently busy processing a request?
		/// </summary>
		private bool IsBusy
		{
			// A live request object is the only busy marker.
			get { return currentRequestObject != null; }
		}

		/// <summary>
		/// Create internal Queue for sequencial request handling
		/// </summary>
		public void Init()
		{
			currentRequestObject = null;
			requestQueue = new Queue<PELSALIAWebServiceRequestVO>();
		}

		/// <summary>
		/// Request a web service. Request vo contains url, timeouts and callback
		/// </summary>
		/// <param name="vo"></param>
		public void SendRequest(PELSALIAWebServiceRequestVO vo)
		{
			// If busy, queue request
			if(IsBusy)
			{
				// Queued requests are sent later by OnRequestFinished, one per finished request.
				requestQueue.Enqueue(vo);
				return;
			}

			currentRequestVo = vo;
			currentCallback = vo.FinishedCallback;

			// Create webservice request game object
			vo.FinishedCallback = OnRequestFinished;
			// Each request gets its own game object, which hosts its coroutines and is destroyed
			// afterwards.
			currentRequestObject = new GameObject(WebServiceObjectName);
			currentRequestObject.AddComponent<PELSALIAWebServiceRequest>();
			PELSALIAWebServiceRequest requestScript = currentRequestObject.GetComponent<PELSALIAWebServiceRequest>();
			requestScript.Init(vo);
			requestScript.StartRequest();
		}

		/// <summary>
		/// Request has finished, either succeeded or failed. Examine response VO.
		/// </summary>
		/// <param name="vo">Response VO containing information about success/failure and web service result</param>
		private void OnRequestFinished(PELSALIAWebServiceResponseVO vo)
		{
			if(IsBusy)
			{
				// Destroy web service request game object
				Object.Destroy(currentRequestObject);
				// Cleared before the callback so that the service no longer counts as busy.
				currentRequestObject = null;

				// Callback to signal response
				System.Action<PELSALIAWebServiceResponseVO> callback = currentCallback;
				currentCallback = null;
				currentRequestVo = null;
				if(callback != null)
				{
					callback(vo);
				}
			}

			// If requests are queued, take next and send request
			if(requestQueue.Count > 0)
			{
				SendRequest(requestQueue.Dequeue());
			}
		}
	}
}

using com.elroria.ggLog;
using com.elroria.network.worldassignment.utils;
using com.elroria.network.worldassignment.vos;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.network.worldassignment.view.views
{
	/// <summary>
	/// Sends one request with a timeout and retries, reporting exactly through the VO callback.
	/// </summary>
	public class PELSALIAWebServiceRequest : MonoBehaviour
	{
		private PELSALIAWebServiceRequestVO requestVO;

		//Coroutines
		private IEnumerator requestEnumerator;	
		private IEnumerator timeOutEnumerator;

		//Request-related
		private WWW www;
		private bool wwwIsDisposed;
		private float requestStartTime;
		private float requestDuration;
		private float timeoutInSeconds;
		/// <summary>
		/// Counts retries left; total attempts are NumberOfRetries plus one.
		/// </summary>
		private uint retryCount;

		/// <summary>
		/// Initialize the web service request.
		/// </summary>
		/// <param name="requestVO">Vo container request information (Url, callback, etc)</param>
		public void Init(PELSALIAWebServiceRequestVO requestVO)
		{
			this.requestVO = requestVO;
			timeoutInSeconds = requestVO.TimeOutInSeconds;
			retryCount = requestVO.NumberOfRetries;
		}

		/// <summary>
		/// Start to send actual request and monitor timeout.
		/// </summary>
		public void StartRequest()
		{
			requestEnumerator = SendRequest();
			timeOutEnumerator = CheckForTimeout(timeoutInSeconds);
			// The timeout coroutine waits before touching www, and the request coroutine assigns
			// www in its first step, so www exists when the timeout fires.
			StartCoroutine(timeOutEnumerator);
			StartCoroutine(requestEnumerator);
		}
		
		/// <summary>
		/// Timeout handling
		/// </summary>
		/// <param name="numSeconds">Timeout in seconds</param>
		/// <returns></returns>
		private IEnumerator CheckForTimeout(float numSeconds)
		{
			yield return new WaitForSeconds(numSeconds);
			TimeOutReached();
		}

		/// <summary>
		/// Timout has been reached. Cancel request and retry.
		/// </summary>
		private void TimeOutReached()
		{
			//Force-stop request
			www.Dispose();
			// SendRequest reads this flag to tell a timeout apart from a normal finish.
			wwwIsDisposed = true;
		}

		/// <summary>
		/// Retry web request until retries left (count set in Vo).
		/// </summary>
		private void RetryRequest()
		{
			// Zero retries left ends the request with a failure instead of another attempt.
			if(retryCount == 0)
			{
				FailedCallback(WebServiceResponseStatus.ErrorMaxTriesReached, "Max retries (" + requestVO.NumberOfRetries + ") reached!");
				return;
			}

			retryCount--;
			// Each retry waits slightly longer: a 5 s timeout becomes 5.05 s, then 5.1 s.
			timeoutInSeconds += 0.05f;
			wwwIsDisposed = false;
			StartRequest();
		}

		//----------------------------------------------
		// Request handling
		//----------------------------------------------

		/// <summary>
		/// Initiate the request via unity WWW class and await response.
		/// </summary>
		/// <returns></returns>
		private IEnumerator SendRequest()
		{
			// Uses real time, so the measured duration is unaffected by time scale.
			requestStartTime = Time.realtimeSinceStartup;
			www = new WWW(requestVO.Url);
			yield return www;
			requestDuration = Time.realtimeSinceStartup - requestStartTime;
			
			//Request aborted
			if(wwwIsDisposed)
			{
				GGLog.Log("WWW request was disposed after: " + requestDuration + " seconds (exceeded timeout: " + timeoutInSeconds + ")", LogMessageType.Network);
				RetryRequest();
			}
			else
			{
				ResponseReceived();
			}
		}

		/// <summary>
		/// Web service has returned something. Stop any remaining coroutines and check/report response.
		/// </summary>
		private void ResponseReceived()
		{
			StopCoroutine(timeOutEnumerator);

			// An empty or null error string counts as a successful transfer.
			bool noErrors = string.IsNullOrEmpty(www.error);
			if(noErrors)
			{
				PELSALIAWebServiceResponseParser parser = new PELSALIAWebServiceResponseParser();
				List<ServerInstanceVO> servers = parser.ParseServerNetworkConfiguration(www.text);
				// Null from the parser means the payload could not be parsed.
				if(servers == null)
				{
					FailedCallback(WebServiceResponseStatus.ErrorParsingFailed);
				}
				else
				{
					// A parsable but empty server list is reported as its own failure.
					if(servers.Count == 0)
					{
						FailedCallback(WebServiceResponseStatus.ErrorEmptyServerList);
					}
					else
					{
						SuccessCallback(WebServiceResponseStatus.Success, servers, 
						                "WebService succeeded! after: " + requestDuration + " s (timeout: " + timeoutInSeconds + " s), payload: " + www.text);
					}
				}
				Dispose();
			}
			else
			{
				//WWW had an error
				FailedCallback(WebServiceResponseStatus.ErrorWebServiceRequestFailed, "WWW-Error: " + www.error);
			}
		}

		//----------------------------------------------
		// Callback
		//----------------------------------------------
		
		/// <summary>
		/// Invoke callback for successful servers list response.
		/// </summary>
		/// <param name="status">Response status, either failed or succeeded.</param>
		/// <param name="servers">List of received servers.</param>
		/// <param name="successText">Success description.</param>
		private void SuccessCallback(WebServiceResponseStatus status, List<ServerInstanceVO> servers, string successText)
		{
			requestVO.FinishedCallback(new PELSALIAWebServiceResponseVO
				{
					Status = status,
					ServerList = servers,
					ErrorText = successText
				}
			);
		}

		/// <summary>
		/// Invoke callback for failed servers list response.
		/// </summary>
		/// <param name="status">Response status, either failed or succeeded.</param>
		/// <param name="errorText">Error description.</param>
		private void FailedCallback(WebServiceResponseStatus status, string errorText = "")
		{
			requestVO.FinishedCallback(new PELSALIAWebServiceResponseVO
				{
					Status = status,
					ErrorText = "WebService failed (" + requestVO.Url + ")! " + errorText
				}
			);
		}

		/// <summary>
		/// Dispose remaining coroutine/object resources.
		/// </summary>
		public void Dispose()
		{
			www.Dispose();
			www = null;
			requestEnumerator = null;
			timeOutEnumerator = null;
		}
	}
}

/*
 * Drives the client's connection to a game server as a state machine held in _state. Connect
 * queues callbacks and starts SelectServer, which asks for a server over signals; a valid answer
 * is saved and the socket is opened. Zone selection, version check and login or registration then
 * each run as a request signal plus a one-shot confirm listener, and most handlers check State
 * first so late replies from an earlier phase are ignored. Failures share one connectionAttempts
 * counter against MAX_ATTEMPTS, retrying after DEFAULT_INTERVAL_TIME through RoutineRunner, and
 * success or give-up paths hand the state to queued callbacks through TriggerCallbacks.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.views;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.services;
using com.elroria.externalLogging.signals;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageInterception.signals;
using com.elroria.network.model;
using com.elroria.network.signals;
using com.elroria.network.vos;
using com.elroria.network.worldassignment.signals;
using com.elroria.network.worldassignment.vos;
using Core;
using Core.Attributes;
using Core.Net;
using Extensions.External.DallaBex.messageHandling.signals;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using strange.extensions.command.api;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.elroria.dallaBex
{
	public class DallaBex : IDallaBex
	{
		/// <summary>
		/// A step gives up once connectionAttempts reaches 3 after an increment, so counts 1 and 2
		/// retry and 3 stops. The counter is shared by server selection, connecting, zone
		/// selection, version check and login, and only Connect with resetAttempts true sets it
		/// back to 0.
		/// </summary>
		private const int MAX_ATTEMPTS = 3;
		private DallaBexState _state;
		private ISocketService _socketService;
		/// <summary>
		/// Zone of the selected server, sent with every zone selection request including retries.
		/// </summary>
		private string _zone;
		/// <summary>
		/// Callbacks waiting for the outcome of a connection; TriggerCallbacks calls each one with
		/// the current State and then clears the list.
		/// </summary>
		private List<ConnectDelegate> _connectCallbacks = new List<ConnectDelegate>();
		private int connectionAttempts;
		/// <summary>
		/// Delay passed to RoutineRunner.Invoke before each retry.
		/// </summary>
		public const float DEFAULT_INTERVAL_TIME = 1.0f;
		
		[Inject]
		public ServerMessageReceivedSignal ServerMessageReceivedSignal { get; set; }

		[Inject]
		public InterceptNetworkDisconnectionSignal InterceptNetworkDisconnectionSignal { get; set; }

		[Inject]
		public IServerConfigurationModel ServerConfiguration { get; set; }
		
		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		[Inject]
		public IPlayerDAO PlayerDao { get; set; }

        [Inject]
		public IWorldAssignmentDAO WorldAssignmentDAO { get; set; }
		
		[Inject]
		public NetworkZoneSelectionSignal NetworkZoneSelectionSignal { get; set; }

		[Inject]
		public NetworkZoneSelectionConfirmSignal NetworkZoneSelectionConfirmSignal { get; set; }
		
		[Inject]
		public NetworkVersionCheckSignal NetworkVersionCheckSignal { get; set; }

		[Inject]
		public NetworkVersionCheckConfirmSignal NetworkVersionCheckConfirmSignal { get; set; }
		
		[Inject]
		public NetworkRegisterPlayerSignal NetworkRegisterPlayerSignal { get; set; }

		[Inject]
		public NetworkRegisterPlayerConfirmSignal NetworkRegisterPlayerConfirmSignal { get; set; }
		
		[Inject]
		public NetworkLoginSignal NetworkLoginSignal { get; set; }

		[Inject]
		public NetworkLoginConfirmSignal NetworkLoginConfirmSignal { get; set; }
		
		[Inject]
		public SelectServerSignal SelectServerSignal { get; set; }

		[Inject]
		public SelectServerResponseSignal SelectServerResponseSignal { get; set; }
		
		[Inject]
		public IRoutineRunner RoutineRunner { get; set; }
		
		[Inject]
		public LoadSceneSignal LoadSceneSignal { get; set; }
		
		[Inject]
		public ClientConnectedSignal ClientConnectedSignal { get; set; }

		[Inject]
		public ClientConnectionFailedSignal ClientConnectionFailedSignal { get; set; }

		[Inject]
		public ClientDisconnectedSignal ClientDisconnectedSignal { get; set; }

		[Inject]
		public ClientRegisteredSignal ClientRegisteredSignal { get; set; }

		[Inject]
		public ClientRegistrationFailSignal ClientRegistrationFailSignal { get; set; }
		
		[Inject]
		public ClientLoggedInSignal ClientLoggedInSignal { get; set; }

		[Inject]
		public ClientLoggingInFailSignal ClientLoggingInFailSignal { get; set; }

		[Inject]
		public ClientReconnectionFailedSignal ClientReconnectionFailedSignal { get; set; }

		[Inject]
		public LogVersionCheckSignal LogVersionCheckSignal { get; set; }
		
		public DallaBexState State { get { return _state; } private set { _state = value; } }

		/// <summary>
		/// Fetches the socket service from Modularity and attaches the five event handlers.
		/// Returning early for the same instance keeps repeated calls from attaching the handlers
		/// twice, and a missing service leaves State Unitialized so Connect stops.
		/// </summary>
		public void Init()
		{
			var socketService = Modularity.GetService<ISocketService>();
			if (_socketService == socketService) return;
			_socketService = socketService;

			if (_socketService != null)
			{
				_socketService.OnConnectedHandler += OnConnectingSuccess;
				_socketService.OnConnectionFailedHandler += OnConnectingFailed;
				_socketService.OnMessageReceivedHandler += OnMessageReceived;
				_socketService.OnConnectionLostHandler += OnConnectionLost;
				_socketService.OnDisconnectedHandler += OnDisconnectedHandler;

				// A state other than Unitialized is kept, so re-initializing with a new service
				// does not reset a phase in progress.
				if (State == DallaBexState.Unitialized)
				{
					State = DallaBexState.Disconnected;
				}
			}
			else
			{
				GGLog.LogError("Could not initialize Network Module: SocketService not initialized!", LogMessageType.Network);
				State = DallaBexState.Unitialized;
			}
		}


		public bool IsConnected()
		{
			return _socketService != null && _socketService.status == NetworkStatus.CONNECTED;
		}
		

		public bool IsLoggedIn()
		{
			return State == DallaBexState.LoggedIn;
		}
		
		/// <summary>
		/// Entry point for callers. It initializes on demand, answers at once with the state when
		/// logged in or disconnecting, and otherwise queues the callback; only from Disconnected
		/// does it start a new attempt, since any other state means an attempt is running and will
		/// call TriggerCallbacks.
		/// </summary>
		public void Connect(ConnectDelegate callback, bool resetAttempts = true)
		{
			if (State == DallaBexState.Unitialized || _socketService == null)
			{
				Init();
				if (State == DallaBexState.Unitialized || _socketService == null)
					return;
			}
			if (State == DallaBexState.LoggedIn || State == DallaBexState.Disconnecting)
			{
				if (callback != null) callback(State);
				return;
			}

			else if (State != DallaBexState.Disconnected)
			{
				if (callback != null) _connectCallbacks.Add(callback);
				return;
			}

			if (callback != null) _connectCallbacks.Add(callback);
			// OnConnectionLost passes false so its automatic reconnects keep counting toward
			// MAX_ATTEMPTS instead of starting over.
			if (resetAttempts) connectionAttempts = 0;

			SelectServer();
		}
		
		/// <summary>
		/// Delayed retries land here as well, so the state guard drops a retry when another attempt
		/// has already begun.
		/// </summary>
		public void SelectServer()
		{
			if(State == DallaBexState.Disconnected)
			{
				State = DallaBexState.SelectingServer;
				SelectServerResponseSignal.AddListener(this.OnServerReceived);
				SelectServerSignal.Dispatch();
			}
			else
			{
				// Calls in any other state are only reported to the external log.
				var vo = new ExtLogVO("3000", "3006", "Tried to select server in incorrect DallaBex state: " + State);
				GGLog.LogToSplunk(vo);
			}
		}

		public void OnServerReceived(ServerInstanceVO serverInstance)
		{
			// The listener is removed first so each request gets one answer handled; a reply
			// outside SelectingServer is only logged.
			SelectServerResponseSignal.RemoveListener(this.OnServerReceived);
			if (State == DallaBexState.SelectingServer)
			{
				// An answer whose IsInitialized is false counts as a failed attempt.
				if(serverInstance.IsInitialized)
				{
					ServerConfiguration.CurrentServerInstance = serverInstance;
					// The chosen server is stored as the world assignment record with Id 1 before
					// the socket connects.
					var worldAssignmentLocalData = new WorldAssignmentLocalData()
					{
						Id = 1,
						ServerName = serverInstance.Name,
						ServerAddress = serverInstance.Address,
						ServerInstance = serverInstance.Instance,
						ServerZone = serverInstance.Zone,
						ServerZoneId = serverInstance.ZoneId,
						ServerPort = serverInstance.Port
					};	
					WorldAssignmentDAO.SaveWorldAssignment(worldAssignmentLocalData);
					// Calls the private overload, which opens the socket or, if it is already
					// connected, goes straight to zone selection.
					Connect(serverInstance);
				}
				else
				{
					connectionAttempts++;
					if (connectionAttempts < MAX_ATTEMPTS)
					{
						
						// State returns to Disconnected so the delayed SelectServer passes its
						// guard; on the third failed answer INVALID_ENDPOINT is reported instead.
						State = DallaBexState.Disconnected;
						RoutineRunner.Invoke(this.SelectServer, DEFAULT_INTERVAL_TIME);
					}
					else
					{
						State = DallaBexState.Disconnected;
						ClientConnectionFailedSignal.Dispatch(new Core.Net.ConnectionError(SocketConnectionErrors.INVALID_ENDPOINT, "WorldAssignment failed!"));
						TriggerCallbacks();
					}
				}
			}
			else
			{
				var vo = new ExtLogVO("3000", "3006", "Received Webservice response in wrong DallaBex state: " + State);
				GGLog.LogToSplunk(vo);
			}
		}

		/// <summary>
		/// Closes a connected socket, then detaches the handlers and drops the service through
		/// Dispose whenever one is held, so the next Connect has to run Init again.
		/// </summary>
		public void Disconnect()
		{
			if (_socketService != null)
			{
				if (_socketService.status == NetworkStatus.CONNECTED)
				{
					GGLog.Log("Disconnecting from Server", LogMessageType.Network);
					// Disconnecting makes Connect answer callbacks at once instead of starting a
					// new attempt.
					State = DallaBexState.Disconnecting;
					_socketService.Disconnect(true);
				}
				else if (_socketService.status == NetworkStatus.DISCONNECTED)
				{
					GGLog.Log("Already disconnected!", LogMessageType.Network);
				}
				else GGLog.LogWarning("Trying to disconnect from invalid state: " + _socketService.status, LogMessageType.Network);

				Dispose();
			}
		}
		
		/// <summary>
		/// Wraps the command ID and serialized bytes in a BinaryServerCommand and sends it with no
		/// state check; it expects Init to have set a socket service.
		/// </summary>
		public void Request(int cmd, byte[] bytes)
		{
			_socketService.Send(new BinaryServerCommand(cmd, bytes));
		}

		private void Connect(ServerInstanceVO config)
		{
			_zone = config.Zone;
			// The GAME_SERVER setting may point the socket at another host and port; the zone
			// and the stored server stay as selected.
			config = ServerAddressSettings.Apply(config);
			// Connecting is the state in which OnConnectingSuccess and OnConnectingFailed act; an
			// already connected socket skips straight to zone selection.
			if (_socketService.status != NetworkStatus.CONNECTED)
			{
				State = DallaBexState.Connecting;
				GGLog.Log("Connecting to " + config, LogMessageType.Network);
				_socketService.Connect(config.Address, config.Port);
			}
			else
			{
				State = DallaBexState.RequestingZoneSelection;
				DoZoneSelection();
			}
		}

		/// <summary>
		/// Detaches the handlers Init attached and clears the field, which lets the next Init
		/// attach again even to the same service instance.
		/// </summary>
		private void Dispose()
		{
			if (_socketService != null)
			{
				_socketService.OnConnectedHandler -= OnConnectingSuccess;
				_socketService.OnConnectionLostHandler -= OnConnectionLost;
				_socketService.OnConnectionFailedHandler -= OnConnectingFailed;
				_socketService.OnMessageReceivedHandler -= OnMessageReceived;
				_socketService.OnDisconnectedHandler -= OnDisconnectedHandler;

				_socketService = null;
			}
		}

		/// <summary>
		/// Hands the current State to every queued callback and empties the queue. A give-up with
		/// nothing queued, such as after automatic reconnects started with a null callback,
		/// dispatches ClientReconnectionFailedSignal instead.
		/// </summary>
		private void TriggerCallbacks()
		{
			if (State == DallaBexState.Disconnected && _connectCallbacks.Count == 0)
			{
				ClientReconnectionFailedSignal.Dispatch();
				return; 
			}
			
			for (int i = 0; i < _connectCallbacks.Count; i++)
			{
				_connectCallbacks[i](State);
			}
			_connectCallbacks.Clear();
		}
		
		/// <summary>
		/// During login, command 9 is read as a login error response and fed straight to
		/// OnLoginConfirm; the confirm listener is removed first so the normal path cannot handle
		/// that login a second time. Other messages go out on ServerMessageReceivedSignal while the
		/// socket reports CONNECTED.
		/// </summary>
		private void OnMessageReceived(BinaryServerCommand cmd)
		{
			if (State == DallaBexState.LoggingInUser && cmd.CommandID == 9)
			{

				NetworkLoginConfirmSignal.RemoveListener(OnLoginConfirm);
				
				ResponseLoginErrorNetwork loginErrorNetwork = ResponseLoginErrorNetwork.Deserialize(cmd.Payload);
				NetworkLoginConfirmVO vo = new NetworkLoginConfirmVO();
				vo.localStatus = ServerCommandStatus.ResponseReceived;
				vo.serverErrorResponse = loginErrorNetwork;
				OnLoginConfirm(vo);
				return;
			}
		
			if (State == DallaBexState.CheckingClientVersion) // For version check we have to ignore invalid state
			{
				ServerMessageReceivedSignal.Dispatch(cmd.CommandID, cmd.Payload);
				return;
			}
				
			if (_socketService.status == NetworkStatus.CONNECTED)
			{
				ServerMessageReceivedSignal.Dispatch(cmd.CommandID, cmd.Payload);
			}
			else GGLog.LogWarning("Message " + cmd.CommandID + " received with incorrect state " + State, LogMessageType.Network);
		}

		/// <summary>
		/// Only updates State; no callbacks or signals are fired here.
		/// </summary>
		private void OnDisconnectedHandler()
		{
			GGLog.Log("Disconnected", LogMessageType.Network);
			State = DallaBexState.Disconnected;
		}
		
		/// <summary>
		/// After a version failure the server closing the socket is expected, so only the reason is
		/// reported and State stays InvalidClientVersion. Any other loss sets Disconnected; a
		/// logged-in client then reloads the reset scene, while a client still connecting
		/// reconnects until MAX_ATTEMPTS.
		/// </summary>
		private void OnConnectionLost()
		{
			if (State == DallaBexState.InvalidClientVersion)
			{
				GGLog.Log("Server kicked us out", LogMessageType.Network);
				ClientDisconnectedSignal.Dispatch(DisconnectReason.VersionCheckFailed);
			}
			else
			{
				GGLog.Log("Connection lost", LogMessageType.Network);
				ClientDisconnectedSignal.Dispatch(DisconnectReason.Unknown);
				var oldState = State;
				State = DallaBexState.Disconnected;

				InterceptNetworkDisconnectionSignal.Dispatch();

				if (oldState == DallaBexState.LoggedIn)
				{
					// The scene name is the enum value's text plus "Scene", so Reset gives
					// "ResetScene".
					String sceneName = SceneEnum.Reset + "Scene";
					SceneManager.LoadScene(sceneName);
				}
				else
				{
					connectionAttempts++;
					if (connectionAttempts < MAX_ATTEMPTS)
					{
						// A null callback with resetAttempts false keeps the counter, and
						// callbacks already queued stay queued for the reconnect's outcome.
						Connect(null, false);
					}
					else
					{
						State = DallaBexState.Disconnected;
						TriggerCallbacks();
					}
				}
			}
		}

		/// <summary>
		/// Ignored unless a socket connect is in progress. A retry reuses CurrentServerInstance
		/// after the delay, and the third failure passes the socket's error on.
		/// </summary>
		private void OnConnectingFailed(ConnectionError error)
		{
			if (State != DallaBexState.Connecting) return;
			GGLog.Log("Connection failed", LogMessageType.Network);

			connectionAttempts++;
			if (connectionAttempts < MAX_ATTEMPTS)
			{
				RoutineRunner.Invoke(TryConnectAgain, DEFAULT_INTERVAL_TIME);
			}
			else
			{
				State = DallaBexState.Disconnected;
				ClientConnectionFailedSignal.Dispatch(error);
				TriggerCallbacks();
			}
		}

		private void TryConnectAgain()
		{
			GGLog.Log("Trying again...", LogMessageType.Network);
			ServerInstanceVO config = ServerConfiguration.CurrentServerInstance ;
			Connect(config);
		}

		private void OnConnectingSuccess()
		{
			// Ignored outside Connecting so a stray connect event cannot start zone selection.
			if (State != DallaBexState.Connecting) return;

			ClientConnectedSignal.Dispatch();

			GGLog.Log("Connection Established, Requesting Zone", LogMessageType.Network);
			State = DallaBexState.RequestingZoneSelection;
			DoZoneSelection();
		}

		private void DoZoneSelection()
		{
			// The listener is added before dispatch so a reply delivered during the dispatch is
			// still caught.
			NetworkZoneSelectionConfirmSignal.AddListener(OnZoneSelectionCallback);
			NetworkZoneSelectionSignal.Dispatch(_zone);
		}

		/// <summary>
		/// The listener is removed on every reply; a failure increments the counter and waits
		/// before ZoneSelectionError decides to retry or give up.
		/// </summary>
		private void OnZoneSelectionCallback(ServerCommandStatus status)
		{
			NetworkZoneSelectionConfirmSignal.RemoveListener(OnZoneSelectionCallback);
			if (State != DallaBexState.RequestingZoneSelection) return;

			if (status == ServerCommandStatus.ResponseReceived)
			{
				GGLog.Log(LogType.Log, "ServerMessageReceivedCommand got command: " + 999 + " [Zone Selection]", LogMessageType.Network);
				DoVersionCheck();
			}
			else
			{
				connectionAttempts++;
				GGLog.Log("Zone Selection Error: " + status, LogMessageType.Network);
				RoutineRunner.Invoke(ZoneSelectionError, DEFAULT_INTERVAL_TIME);
			}
		}

		private void ZoneSelectionError()
		{
			// State is checked again because another path may have changed it during the delay.
			if (State != DallaBexState.RequestingZoneSelection) return;

			if (connectionAttempts < MAX_ATTEMPTS)
			{
				GGLog.Log("Trying again...", LogMessageType.Network);
				DoZoneSelection();
			}
			else
			{
				State = DallaBexState.Disconnected;
				TriggerCallbacks();
			}
		}

		/// <summary>
		/// Requires RequestingZoneSelection; the retry path in OnVersionCheckConfirm sets that
		/// state so the delayed call passes without repeating zone selection.
		/// </summary>
		private void DoVersionCheck()
		{
			if (State != DallaBexState.RequestingZoneSelection) return;
			State = DallaBexState.CheckingClientVersion;

			NetworkVersionCheckConfirmSignal.AddListener(OnVersionCheckConfirm);
			NetworkVersionCheckSignal.Dispatch();
		}

		/// <summary>
		/// Three outcomes: an OK response continues to login, a response with another code is
		/// final, and a missing response counts as a retryable failure.
		/// </summary>
		private void OnVersionCheckConfirm(ServerCommandStatus status, ResponseVersionCheckNetwork response)
		{
			NetworkVersionCheckConfirmSignal.RemoveListener(OnVersionCheckConfirm);
			if (State != DallaBexState.CheckingClientVersion) return;

			if (status == ServerCommandStatus.ResponseReceived && response != null && response.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK) 
			{
                GGLog.Log("VersionCheck is OK\nServer version is: " + response.ServerVersion, LogMessageType.Network);

				DoLoginOrRegister();
			}
			else if (response != null)
			{
				LogVersionCheckSignal.Dispatch(response);
				GGLog.Log("Version Check Error: " + response.StatusCode.Value, LogMessageType.Network);
                // Too new or too old versions offer a button that reloads the reset scene; other
                // codes offer one that opens the response's StoreUpdateUrl. Without a
                // LoadingPanelView instance no warning is shown and only the state changes.
                if (response.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.XML_VERSION_TOO_NEW ||
                    response.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.XML_VERSION_TOO_OLD)
                {
					LoadingPanelView instance = LoadingPanelView.Instance;
					if (instance != null)
					{
						instance.ShowWarning("generic_loading_error2", "generic_button_reconnect", 
							delegate
							{
								LoadSceneSignal.Dispatch(
									SceneEnum.Reset, 
									new Dictionary<string, object>(), 
									false);
							}
						);
					}
				}
				else
				{
					GGLog.Log("Will send user to: " + response.StoreUpdateUrl, LogMessageType.Network);

					LoadingPanelView instance = LoadingPanelView.Instance;
					if (instance != null)
					{
						instance.ShowWarning("generic_loading_error3", "generic_button_okay", 
							delegate
							{
								Application.OpenURL(response.StoreUpdateUrl);
							}
						);
					}
				}

				// Version check error, no need to try to reccoonect
				State = DallaBexState.InvalidClientVersion;
				// InvalidClientVersion also makes OnConnectionLost treat the following socket
				// close as a kick instead of a case for reconnecting.
				TriggerCallbacks();

			}
			else
			{
				GGLog.Log("Version Check Error: " + status, LogMessageType.Network);
				
				connectionAttempts++;
				if (connectionAttempts < MAX_ATTEMPTS)
				{
					GGLog.Log ("Trying again...", LogMessageType.Network);
					State = DallaBexState.RequestingZoneSelection;
					RoutineRunner.Invoke (DoVersionCheck, DEFAULT_INTERVAL_TIME);
				}
				else
				{
					State = DallaBexState.Disconnected;
					TriggerCallbacks();
				}
			}
		}

		/// <summary>
		/// A stored PlayerId above zero means log in, otherwise register. RegisterSuccess and the
		/// retry paths re-enter here, so each pass picks again from freshly read login info.
		/// </summary>
		private void DoLoginOrRegister()
		{
			if (State != DallaBexState.CheckingClientVersion) return;

			PlayerLocalData login = PlayerDao.GetPlayerLoginInfo();

			if (login.PlayerId > 0)
			{
				State = DallaBexState.LoggingInUser;
				NetworkLoginConfirmSignal.AddListener(OnLoginConfirm);
				NetworkLoginSignal.Dispatch();
			}
			else
			{
				State = DallaBexState.RegisteringUser;
				NetworkRegisterPlayerConfirmSignal.AddListener(OnRegisterConfirm);
				NetworkRegisterPlayerSignal.Dispatch();
			}
		}

		private void OnRegisterConfirm(NetworkRegisterPlayerConfirmVO vo)
		{
			NetworkRegisterPlayerConfirmSignal.RemoveListener(OnRegisterConfirm);
			if (State != DallaBexState.RegisteringUser) return;

			// A ResponseReceived status with a null serverResponse goes to the else branch that
			// handles nulls.
			if (vo.localStatus == ServerCommandStatus.ResponseReceived && vo.serverResponse != null && vo.serverResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				GGLog.Log(LogType.Log, "Player Registered with ID: " + vo.serverResponse.PlayerId, LogMessageType.Network);

				ClientRegisteredSignal.Dispatch(vo);
				RegisterSuccess();
			}
			else
			{
				// A failed registration waits the retry delay; RegisterError then runs
				// DoLoginOrRegister again while attempts remain.
				connectionAttempts++;
                if (vo.serverResponse != null)
                {
                    GGLog.Log("Registration Error: " + vo.serverResponse.StatusCode.Value, LogMessageType.Network);
                }
                else
                {
                    GGLog.Log("Registration Error: " + vo.localStatus, LogMessageType.Network);
                }
				ClientRegistrationFailSignal.Dispatch(vo);

				RoutineRunner.Invoke(RegisterError, DEFAULT_INTERVAL_TIME);
			}
		}

		private void RegisterSuccess()
		{
			if (State != DallaBexState.RegisteringUser) return;
			
			// CheckingClientVersion is set only because DoLoginOrRegister requires it.
			State = DallaBexState.CheckingClientVersion;
			DoLoginOrRegister();
		}

		private void RegisterError()
		{
			if (State != DallaBexState.RegisteringUser) return;
			if (connectionAttempts < MAX_ATTEMPTS)
			{
				GGLog.Log ("Trying again...", LogMessageType.Network);
				State = DallaBexState.CheckingClientVersion;
				DoLoginOrRegister();
			}
			else
			{
				State = DallaBexState.Disconnected;
				TriggerCallbacks();
			}
		}

		private void OnLoginConfirm(NetworkLoginConfirmVO vo)
		{
			NetworkLoginConfirmSignal.RemoveListener(OnLoginConfirm);
			// Also reached from OnMessageReceived with serverErrorResponse set and serverResponse
			// null, which fails the OK test and is logged by the middle branch.
			if (State != DallaBexState.LoggingInUser) return;

			if (vo.localStatus == ServerCommandStatus.ResponseReceived && vo.serverResponse != null && vo.serverResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				GGLog.Log(LogType.Log, "User Logged In", LogMessageType.Network);

				ClientLoggedInSignal.Dispatch(vo);
				LoginSuccess();
			}
			else
			{
				connectionAttempts++;
                if (vo.serverResponse != null)
                {
                    GGLog.Log("Login Error: "+ vo.serverResponse.StatusCode.Value, LogMessageType.Network);
                }
                else if (vo.serverErrorResponse != null)
                {
                    GGLog.Log("Login Error: "+ vo.serverErrorResponse.StatusCode.Value, LogMessageType.Network);

                }
                else
                {
                    GGLog.Log("Login Error: "+ vo.localStatus, LogMessageType.Network);
                }
				
				ClientLoggingInFailSignal.Dispatch(vo);
				RoutineRunner.Invoke(LoginError, DEFAULT_INTERVAL_TIME);
			}
		}

		private void LoginSuccess()
		{
			if (State != DallaBexState.LoggingInUser) return;
			// LoggedIn is the success end: queued callbacks receive it and later Connect calls
			// answer at once.
			State = DallaBexState.LoggedIn;

			TriggerCallbacks();
		}

		private void LoginError()
		{
			if (State != DallaBexState.LoggingInUser) return;

			// Retries re-read the stored login info through DoLoginOrRegister, so a retry may
			// register instead of logging in.
			if (connectionAttempts < MAX_ATTEMPTS)
			{
				GGLog.Log("Trying again...", LogMessageType.Network);
				State = DallaBexState.CheckingClientVersion;
				DoLoginOrRegister();
			}
			else
			{
				State = DallaBexState.Disconnected;
				TriggerCallbacks();
			}
		}
	}
}

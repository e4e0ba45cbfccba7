/*
 * Tracks the battle's turn state and applies each change's side effects in the CurrentGameState
 * setter: input mode, active camera, the map's turn start, the commit callback, or stopping all
 * animations. The cycle runs from Uninitialized to PlayerTurn via StartGame, then to PlayerAction
 * via StartPlayerAction. When the action timer runs out in Update, it moves to
 * CommitingBattleAction, and from there back to PlayerTurn or on to GameOver. Init must run before
 * the first change, because the setter uses the stored input manager.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    [Prefab("Managers/GameStateManager", true)]
    public class GameStateManager : MonoSingleton<GameStateManager>
    {
        public enum GameState
        {
            Uninitialized,
            PlayerTurn,
            PlayerAction,
            CommitingBattleAction,
            GameOver,
            PlayerRetreat
        }

        /// <summary>
        /// Defaults to an empty delegate so it can be invoked before Init.
        /// </summary>
        private System.Action onCommitingBattleAction = delegate { };

        private float playerActionDuration;
        private float playerActionElapsedTime;

        private IInputManager inputManager;

        private GameState currentGameState;
        public GameState CurrentGameState
        {
            get
            {
                return currentGameState;
            }
            private set
            {
                currentGameState = value;
                // Side effects run on every assignment, even a repeat of the same state, so
                // calling StartPlayerAction during PlayerAction resets input and the action camera
                // again.
                if (CurrentGameState == GameState.PlayerTurn)
                {
                    inputManager.State = InputManagerState.PlayerDefault;
                    MonoSingleton<CameraManager>.Instance.SetCombatCamera();
                    MonoSingleton<MapManager>.Instance.OnStartPlayerTurn();
                }
                if (CurrentGameState == GameState.PlayerAction)
                {
                    inputManager.State = InputManagerState.CameraOnly;

                    MonoSingleton<CameraManager>.Instance.SetActionCamera();
                }
                if (CurrentGameState == GameState.PlayerRetreat)
                {
                    onCommitingBattleAction();
                }
                if (CurrentGameState == GameState.CommitingBattleAction)
                {
                    onCommitingBattleAction();
                }
                if (CurrentGameState == GameState.GameOver)
                {
                    MonoSingleton<AnimationManager>.Instance.Stop();
                }
            }
        }

        public void Init(IInputManager inputManager, System.Action onCommitingBattleAction)
        {
            this.inputManager = inputManager;
            this.onCommitingBattleAction = onCommitingBattleAction;
        }

        public void StartPlayerTurn()
        {
            if (CurrentGameState != GameState.CommitingBattleAction)
                return;

            CurrentGameState = GameState.PlayerTurn;
        }

        public void GameOver()
        {
            if (CurrentGameState != GameState.CommitingBattleAction)
                return;

            CurrentGameState = GameState.GameOver;
        }

        public bool StartPlayerAction(float duration)
        {
            // PlayerRetreat, GameOver and Uninitialized are refused and leave the state unchanged.
            if (CurrentGameState != GameState.PlayerTurn
                && CurrentGameState != GameState.PlayerAction
                && CurrentGameState != GameState.CommitingBattleAction)
            {
                return false;
            }

            playerActionDuration = duration;
            playerActionElapsedTime = 0;
            CurrentGameState = GameState.PlayerAction;
            return true;
        }

        public override void Update()
        {
            base.Update();

            if (CurrentGameState == GameState.PlayerAction)
            {
                playerActionElapsedTime += Time.deltaTime;

                // A zero duration, as AnimationManager passes when there is nothing to animate,
                // commits on the next frame.
                if (playerActionElapsedTime >= playerActionDuration)
                {
                    CheckGameState();
                }
            }
        }

        public void StartGame()
        {
            if (CurrentGameState != GameState.Uninitialized)
                return;

            CurrentGameState = GameState.PlayerTurn;
        }

        public void Retreat()
        {
            // Allowed from any state, and fires the commit callback at once. StartPlayerAction
            // then refuses PlayerRetreat, so the state stays PlayerRetreat.
            CurrentGameState = GameState.PlayerRetreat;
            StartPlayerAction(0);
        }

        /// <summary>
        /// Checks if there is any action left and executes it. If not, return back to player's turn.
        /// </summary>
        private void CheckGameState()
        {
            if (CurrentGameState == GameState.Uninitialized || CurrentGameState == GameState.CommitingBattleAction)
                return;

            CurrentGameState = GameState.CommitingBattleAction;
        }
    }
}

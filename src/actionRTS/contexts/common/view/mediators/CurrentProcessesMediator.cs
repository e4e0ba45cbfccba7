/*
 * Watches a set of timed processes and keeps the process panel and dialog in step with them. On
 * register the mediator subscribes to the confirm signals and asks for the current processes. Each
 * reply stops any earlier watcher coroutine and starts a new one over the returned list. The
 * coroutine dispatches a finish signal for each process that reports itself finished, then sleeps
 * until the soonest unfinished one should be done. Start, finish and change confirmations refresh
 * the panel and dialog and ask for the list again, which restarts the watcher through the same
 * reply.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.network.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.common.view.signals;

namespace com.elroria.actionRTS.contexts.common.view.mediators
{
    /// <summary>
    /// The injected view has no members of its own, so this mediator is the MonoBehaviour that
    /// hosts the watcher coroutine.
    /// </summary>
    public class CurrentProcessesMediator : Mediator
    {
        [Inject]
        public CurrentProcessesView View { get; set; }

        [Inject]
        public GetCurrentProcessesSignal GetCurrentProcessesSignal { get; set; }

        [Inject]
        public GetCurrentProcessesConfirmSignal GetCurrentProcessesConfirmSignal { get; set; }

        [Inject]
        public UpdateCurrentProcessesPanelSignal UpdateCurrentProcessesPanelSignal { get; set; }

        [Inject]
        public UpdateCurrentProcessesDialogSignal UpdateCurrentProcessesDialogSignal { get; set; }

        [Inject]
        public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public StartRepairUnitConfirmSignal StartRepairUnitConfirmSignal { get; set; }

        [Inject]
        public FinishRepairUnitConfirmSignal FinishRepairUnitConfirmSignal { get; set; }

        [Inject]
        public RepairAllUnitsConfirmSignal RepairAllUnitsConfirmSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionSignal FinishBuildingConstructionSignal { get; set; }

        [Inject]
        public FinishRepairUnitSignal FinishRepairUnitSignal { get; set; }

        [Inject]
        public FinishItemUpgradeSignal FinishItemUpgradeSignal { get; set; }

        [Inject]
        public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

        [Inject]
        public ProcessesChangedSignal ProcessesChangedSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            // Listeners are added before the request at the end of this method, so the reply is
            // caught even if it is dispatched immediately.
            GetCurrentProcessesConfirmSignal.AddListener(OnGetCurrentProcessesConfirm);
            StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
            StartRepairUnitConfirmSignal.AddListener(OnStartRepairUnitConfirm);
            FinishRepairUnitConfirmSignal.AddListener(OnFinishRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.AddListener(OnRepairAllUnitsConfirm);
            FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
            ProcessesChangedSignal.AddListener(OnProcessesChanged);

            GetCurrentProcessesSignal.Dispatch();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Mirrors every AddListener in OnRegister, so a removed mediator stops reacting to
            // these signals.
            GetCurrentProcessesConfirmSignal.RemoveListener(OnGetCurrentProcessesConfirm);
            StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
            StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
            FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
            StartRepairUnitConfirmSignal.RemoveListener(OnStartRepairUnitConfirm);
            FinishRepairUnitConfirmSignal.RemoveListener(OnFinishRepairUnitConfirm);
            RepairAllUnitsConfirmSignal.RemoveListener(OnRepairAllUnitsConfirm);
            FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
            ProcessesChangedSignal.RemoveListener(OnProcessesChanged);
        }

        private void OnGetCurrentProcessesConfirm(CurrentProcessesVO vo)
        {
            // Only one watcher runs at a time; without this, a stale list could keep dispatching
            // finish signals alongside the new one.
            StopAllCoroutines();

            // A null reply, or one with no list, leaves no watcher running, because the call above
            // has already stopped it.
            if (vo != null && vo.Processes != null)
            {
                StartCoroutine(StartCheckingProcesses(vo.Processes));
            }
        }

        private IEnumerator StartCheckingProcesses(List<ProcessVO> processes)
        {
            // An empty or null list ends the coroutine at once, without waiting.
            if (processes == null || processes.Count <= 0)
            {
                yield break;
            }
            
            // The copy keeps the caller's list from being reordered or emptied by the buffer swaps
            // below.
            List<ProcessVO> runningProcesses = new List<ProcessVO>(processes);
            List<ProcessVO> unfinishedProcesses = new List<ProcessVO>();

            // Each pass checks every remaining process and then waits for the shortest remaining
            // time. For example, with 5 s and 12 s left it waits 5 s, then reads the second
            // process again (about 7 s left) and waits on it alone.
            while (runningProcesses.Count > 0)
            {
                // A value of -1 means no unfinished process has been seen yet in this pass.
                float minRemainingTime = -1.0f;

                for (int i = 0; i < runningProcesses.Count; i++)
                {
                    ProcessVO process = runningProcesses[i];

                    // A finished process is not carried into the next pass, so each watcher run
                    // dispatches its finish signal only once.
                    if (process.IsFinished)
                    {
                        switch (process.Type)
                        {
                            // Construction and upgrade both finish through the construction
                            // signal, keyed by the process's UnitEntityKey.
                            case ProcessType.BuildingConstruction:
                            case ProcessType.BuildingUpgrade:
                                FinishBuildingConstructionSignal.Dispatch(new FinishBuildingConstructionVO { ItemId = process.UnitEntityKey, IsInstant = false });
                                break;
                            // These types leave the watch list without dispatching anything.
                            case ProcessType.BuildingDeconstruction:
                                break;
                            case ProcessType.Research:
                                break;
                            case ProcessType.SupportToolUpgrade:
                                break;
                            case ProcessType.UnitRepair:
                                //  Process finished : call signals again to trigger the signal events
                                FinishRepairUnitSignal.Dispatch(new FinishRepairUnitVO { UnitEntityKey = process.UnitEntityKey, IsInstant = false });
                                break;
                            case ProcessType.ItemUpgrade:
                                FinishItemUpgradeSignal.Dispatch(process.UnitEntityKey, false);
                                break;
                        }
                    }
                    else
                    {
                        //  Update the minimum remaining time
                        if (minRemainingTime < 0.0f || minRemainingTime > process.RemainingTime)
                        {
                            // Keeps the smallest RemainingTime; for example, 30, 8 and 15 leave 8.
                            minRemainingTime = process.RemainingTime;
                        }

                        //  Process not finished : store it for the next iteration
                        unfinishedProcesses.Add(process);
                    }
                }

                //  Prepare for the next iteration
                List<ProcessVO> temp = runningProcesses;
                // The two lists swap roles, so no new list is allocated per pass.
                runningProcesses = unfinishedProcesses;
                unfinishedProcesses = temp;
                // Empties the old running list, which now serves as the buffer that collects
                // unfinished processes in the next pass.
                unfinishedProcesses.Clear();

                //  Wait the minimum remaining time
                yield return new WaitForSeconds(minRemainingTime);
            }
        }

        /// <summary>
        /// Only a successful start triggers a refresh.
        /// </summary>
        private void OnStartBuildingConstructionConfirm(StartBuildingConstructionConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                UpdateCurrentProcessesPanelSignal.Dispatch();
                UpdateCurrentProcessesDialogSignal.Dispatch();
                GetCurrentProcessesSignal.Dispatch();
            }
        }

        /// <summary>
        /// Refreshes whatever the status is.
        /// </summary>
        private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }

        /// <summary>
        /// The renewed request replaces the watcher, so the finished building drops out of it.
        /// </summary>
        private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo)
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }

        private void OnStartRepairUnitConfirm(ServerCommandStatus status, StartRepairUnitConfirmVO vo)
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }

        private void OnFinishRepairUnitConfirm(ServerCommandStatus status, FinishRepairUnitConfirmVO vo)
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }

        private void OnRepairAllUnitsConfirm(ServerCommandStatus status, RepairAllUnitsConfirmVO vo)
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }

        /// <summary>
        /// The status is not checked; every confirmation refreshes.
        /// </summary>
        private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus)
        {
            OnProcessesChanged();
        }

        /// <summary>
        /// Panel and dialog are refreshed first, then a new process list is requested to restart
        /// the watcher.
        /// </summary>
        private void OnProcessesChanged()
        {
            UpdateCurrentProcessesPanelSignal.Dispatch();
            UpdateCurrentProcessesDialogSignal.Dispatch();
            GetCurrentProcessesSignal.Dispatch();
        }
    }
}

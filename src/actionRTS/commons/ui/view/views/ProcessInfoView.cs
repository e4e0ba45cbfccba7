/*
 * Shows one process from a ProcessVO: its name, a progress bar and an instant finish button that
 * hands this view back to the callback given to Init. The owner later writes the instant finish
 * price through UpdateInstantFinishCost, which colours it by whether the player's hard currency
 * covers it. The ProcessType, UnitEntityKey and RemainingTime getters read the stored VO, so they
 * need Init to have run first.
 */
using System;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// One running process (construction, repair, upgrade) with its remaining time and an instant
    /// finish button priced in hard currency.
    /// </summary>
    public class ProcessInfoView : MonoBehaviour
    {
        public TextLocalizer ProcessName;
        public TimeProgressBarView ProgressBar;
        public Button InstantFinishButton;
        public Text InstantFinishCost;
        public Color AffordableCostColor = Color.white;
        public Color MissingCostColor = Color.red;

        private ProcessVO process;
        private Action<ProcessInfoView> onInstantFinish;

        public ProcessType ProcessType
        {
            get { return process.Type; }
        }

        public ServerEntityKey UnitEntityKey
        {
            get { return process.UnitEntityKey; }
        }

        /// <summary>Seconds left until the process ends (never below 0).</summary>
        public float RemainingTime
        {
            // FinishingTimeInFuture is read as an absolute time on the realtimeSinceStartup clock;
            // e.g. finishing at 300 with now 250 gives 50, and after 300 it gives 0.
            get { return Mathf.Max(0f, process.FinishingTimeInFuture - Time.realtimeSinceStartup); }
        }

        public void Init(ProcessVO processVO, Action<ProcessInfoView> instantFinishCallback)
        {
            process = processVO;
            onInstantFinish = instantFinishCallback;
            ProcessName.Text = processVO.Name;
            ProgressBar.Init(processVO.FinishingTimeInFuture, processVO.TotalTime);
            // Entries are pooled and Init runs again on reuse, so old listeners are removed to
            // keep one tap from firing once per earlier Init.
            InstantFinishButton.onClick.RemoveAllListeners();
            InstantFinishButton.onClick.AddListener(() =>
            {
                // The stored callback is read at tap time, so the latest Init's callback is the
                // one used.
                if (onInstantFinish != null)
                {
                    onInstantFinish(this);
                }
            });
        }

        public void UpdateInstantFinishCost(long cost, long availableHardCurrency)
        {
            InstantFinishCost.text = cost.ToString();
            // An exact balance counts as affordable: cost 50 with 50 available uses the affordable
            // colour, with 49 the missing colour.
            InstantFinishCost.color = cost <= availableHardCurrency ? AffordableCostColor : MissingCostColor;
        }
    }
}

/*
 * Binds the HUD process button to a properties value: the count of running processes is always
 * written, while the name and progress bar of the current process are filled and shown only when
 * there is one. The click action is wired through SetCallback.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// HUD button showing the process that ends next and how many are running; tapping it opens
    /// the process list.
    /// </summary>
    public class CurrentProcessesPanelView : PanelScreenView
    {
        public Button Button;
        public GameObject Content;
        public TextLocalizer CurrentProcessName;
        public TimeProgressBarView CurrentProcessProgress;
        public Text ProcessesAmount;

        public void SetCallback(Action onButtonClick)
        {
            Button.onClick.AddListener(() => onButtonClick());
        }

        public void SetProperties(CurrentProcessesPanelPropertiesVO properties)
        {
            ProcessVO current = properties.CurrentProcess;
            // With no current process the content is hidden and its old name and progress stay as
            // they were, but the count still updates, e.g. to 0.
            Content.SetActive(current != null);
            ProcessesAmount.text = properties.CurrentProcessesAmount.ToString();
            if (current != null)
            {
                CurrentProcessName.Text = current.Name;
                // The bar gets the absolute finish time and the total length; ProcessInfoView
                // compares the same finish time with Time.realtimeSinceStartup.
                CurrentProcessProgress.Init(current.FinishingTimeInFuture, current.TotalTime);
            }
        }
    }
}

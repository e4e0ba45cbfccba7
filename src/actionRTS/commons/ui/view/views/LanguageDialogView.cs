/*
 * Lists the available languages by cloning a row template into a scroll view. The current default
 * language is marked, and every other row is wired to the language click callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class LanguageDialogView : DialogScreenView
    {
        [SerializeField]
        protected Button CloseButton;

        [SerializeField]
        protected LanguageCategoryView LanguageCategoryView;

        [SerializeField]
        protected ScrollRect ScrollView;

        private UnityAction<string, string> OnLanguageClick;

        protected override void Awake()
        {
            base.Awake();
            // The template lives inside the dialog itself, so it is hidden here and only its
            // clones are shown.
            LanguageCategoryView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Must run before SetProperties, because rows built while OnLanguageClick is null get no
        /// callback.
        /// </summary>
        public void SetCallbacks(UnityAction onClose, UnityAction<string, string> onLanguageClick)
        {
            CloseButton.onClick.AddListener(onClose);
            OnLanguageClick = onLanguageClick;
        }

        public void SetProperties(LanguageDialogPropertiesVO properties)
        {
            // Nothing is removed beforehand, so each call appends another full set of rows.
            for (int j = 0; j < properties.LanguageList.Count; j++)
            {
                LanguageVO language = properties.LanguageList[j];
                LanguageCategoryView item = Instantiate(LanguageCategoryView);
                item.Init(language.Name, language.Code, language.CodeISO);
                if (language.isDefault)
                {
                    // The default row is only highlighted and gets no click callback, so picking
                    // the current language does nothing.
                    item.SetDefault();
                }
                else if (OnLanguageClick != null)
                {
                    item.SetCallback(OnLanguageClick);
                }
                item.transform.SetParent(ScrollView.content, false);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive( true );
            }
        }
    }
}

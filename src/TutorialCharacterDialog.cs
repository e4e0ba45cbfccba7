/*
 * Holds the inspector references for one tutorial character dialog, which the tutorial panel
 * shows, positions and fills with text.
 */
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCharacterDialog : MonoBehaviour {

    #region Public Properties

    public GameObject Dialog;
    public GameObject Character;
    public float AnimationTime;
    public TextLocalizer Message;
    public Button ButtonOk;
    public CanvasGroup FooterButtons;

    #endregion
}

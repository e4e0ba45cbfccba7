/*
 * A localizable UI text: its GameObject and Text component, a refresh method, and loading from or
 * exporting to a localize VO.
 */
using com.elroria.actionRTS.localization.vos;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.localization.view.views
{
	public interface ILocalizer
	{
		void UpdateText ();
		/// <summary>
		/// The lowercase name matches Unity's Component.gameObject, so a MonoBehaviour implementer
		/// satisfies it through the inherited property.
		/// </summary>
		GameObject gameObject { get; }
		Text TextObject { get; set; }
		void LoadFromVO (ILocalizeVO vo);
		ILocalizeVO GetAsVO ();
	}
}

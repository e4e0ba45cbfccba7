using System.Collections;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using Hashtable = System.Collections.Hashtable;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.localization.view.views
{
	/// <summary>
	/// Handle the logic of the text and text formatting in the view.
	/// </summary>
	public class TextLocalizer : View, ILocalizer 
	{
		/// <summary>
		/// The text field.
		/// </summary>
		[SerializeField]
		private Text TextField;

		/// <summary>
		/// Gets or sets the replacements.
		/// </summary>
		/// <value>The replacements.</value>
		public Hashtable Replacements { get; set; }

		/// <summary>
		/// The text identifier.
		/// </summary>
		[SerializeField]
		private string TextId;

		/// <summary>
		/// Gets or sets the text identifier.
		/// </summary>
		/// <value>The text.</value>
		public string Text {
			get { return TextId; }
			set 
			{
				TextId = value;
				UpdateText ();
			}
		}

		/// <summary>
		/// Gets or sets the text object.
		/// </summary>
		/// <value>The text object.</value>
		public Text TextObject {
			get { return TextField; }
			set { TextField = value; }
		}

		/// <summary>
		/// Updates the text.
		/// </summary>
		public void UpdateText () 
		{
			// Both checks skip a missing TextField, unlike the other localizers, which assume one
			// is assigned.
			if (!Localize.IsInitialized || string.IsNullOrEmpty(TextId))
			{
				if (TextField != null)
				{
					TextField.text = string.Empty;
				}
				return;
			}
			if (TextField != null)
			{
				// The key is lowercased before lookup, so keys in the translation data must be
				// lowercase.
				TextField.text = Localize.Text (TextId.ToLower (), this.Replacements);
			}
		}

		/// <summary>
		/// Adds the replacement.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void AddReplacement(string key, string value)
		{
			if (Replacements == null)
			{
				Replacements = new Hashtable();
			}

			// An existing key is overwritten. The table may be the same object a VO handed over in
			// LoadFromVO, so the VO sees the change too.
			Replacements[key] = value;
			UpdateText();
		}

		/// <summary>
		/// Loads from the VO.
		/// </summary>
		/// <param name="vo">Vo.</param>
		public void LoadFromVO(ILocalizeVO vo)
		{
			TextLocalizeVO textVO = (TextLocalizeVO)vo;

			// The explicit cast already throws for a wrong type. A null VO passes the cast and is
			// ignored here, so the current text is kept.
			if (textVO != null)
			{
				TextId = textVO.TextId;
				Replacements = textVO.Replacements;
				UpdateText();
			}
		}

		/// <summary>
		/// Gets as VO.
		/// </summary>
		public ILocalizeVO GetAsVO()
		{
			return new TextLocalizeVO
			{
				TextId = TextId,
				Replacements = Replacements
			};
		}

		protected void Reset()
		{
			TextField = GetComponent<Text>();
		}

		GameObject ILocalizer.gameObject
		{
			get { return gameObject; }
		}
	}
}

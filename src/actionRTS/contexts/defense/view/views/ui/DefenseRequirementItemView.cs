using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.defense.view.views.ui
{
    /// <summary>
    /// One requirement row of the defense panel: "placed / required" for a storage type, with a
    /// check mark once the requirement is met.
    /// </summary>
    public class DefenseRequirementItemView : MonoBehaviour
    {
        [SerializeField]
        protected Text AmountText;

        [SerializeField]
        protected GameObject FulfilledMarker;

        [SerializeField]
        protected GameObject[] TypeIcons;

        public DefenseStorageItemType Type { get; private set; }

        public bool IsFulfilled { get; private set; }

        public void SetProperties(IDefenseRequirementItemModel requirement)
        {
            Type = requirement.Type;
            IsFulfilled = requirement.IsFulfilled;

            if (AmountText != null)
            {
                AmountText.text = requirement.CurrentAmount + "/" + requirement.RequiredAmount;
            }

            if (FulfilledMarker != null)
            {
                FulfilledMarker.SetActive(IsFulfilled);
            }

            // Icons are ordered like DefenseStorageItemType; only the row's own type shows.
            if (TypeIcons != null)
            {
                for (int i = 0; i < TypeIcons.Length; i++)
                {
                    if (TypeIcons[i] != null)
                    {
                        TypeIcons[i].SetActive(i == (int)requirement.Type);
                    }
                }
            }
        }
    }
}

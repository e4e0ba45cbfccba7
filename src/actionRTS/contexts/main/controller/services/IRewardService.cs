/*
 * Declares reward VO creation from an XML id and amount, with icon and image configurations passed
 * in through Init.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.services {

    public interface IRewardService {

        /// <summary>
        /// type is RewardType.Default when omitted.
        /// </summary>
        RewardVO CreateReward(int xmlId, double amount, RewardType type = RewardType.Default);

        void Init(IconsConfiguration iconsConfiguration, ImagesConfiguration imagesConfiguration);
    }
}

/*
 * Declares loading tips, set up with a tip count and returning tip strings.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface ILoadingTipService {
        void Init(uint numberOfTips);
        string GetTip();
        string TextIdPrefix { get; }
    }
}

/*
 * Plain data for one saga map reward: property ID, amount, reward type and two flags. The
 * constructor takes its arguments in the order ID, amount, type, first-time-three-stars flag,
 * scalable flag.
 */
using com.elroria.actionRTS.balancing.gen.enums;
namespace com.elroria.actionRTS.contexts.main.model.sagaMap
{

    public class SagaMapRewardModel
    {
        public int PropertyId;
        public long Amount;
        public RewardType Type;
        public bool FirstTimeThreeStarsOnly;

        public bool Scalable;

        public SagaMapRewardModel(int pid, long amt, RewardType typ, bool firstTimeThreeStars, bool scalable)
        {
            this.Type = typ;
            this.Amount = amt;
            this.PropertyId = pid;
            this.FirstTimeThreeStarsOnly = firstTimeThreeStars;
            this.Scalable = scalable;
        }
        
    }

}

/*
 * Keeps a status action and a pair of status conditions, one for the current block and one for the
 * next, and writes them into a block's result values on request. Callers preset the action and
 * conditions first, then call SetCurrentBlockStatus or SetNextBlockStatus. Any value not preset
 * reaches the block as null. Only the constructor that takes block data gives these setters a
 * target, so the parameterless constructor suits only uses that never write status.
 */
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
    internal class ZenginBizContext : BusinessContext
    {
        private IBlockData blockData;
        private string statusAction;
        private string currentstSatusCondition;
        private string nextStatusCondition;

        public ZenginBizContext()
            : base()
        {
        }

        public ZenginBizContext(IBlockData blockData)
        {
            this.blockData = blockData;
        }

        public void PresetStatusAction(string statusAction)
        {
            this.statusAction = statusAction;
        }

        public void PresetStatusCondition(string currentstStusCondition, string nextStatusCondition)
        {
            this.currentstSatusCondition = currentstStusCondition;
            this.nextStatusCondition = nextStatusCondition;
        }

        public void SetCurrentBlockStatus()
        {
            // The same action is paired with the current condition here and with the next
            // condition in SetNextBlockStatus, and the four remaining result values are always
            // passed as null.
            this.blockData.SetResultValues(this.statusAction,
                                           this.currentstSatusCondition,
                                           null,
                                           null,
                                           null,
                                           null);
        }

        public void SetNextBlockStatus()
        {
            this.blockData.SetResultValues(this.statusAction,
                                           this.nextStatusCondition,
                                           null,
                                           null,
                                           null,
                                           null);
        }

    }
}

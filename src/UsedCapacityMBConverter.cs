/*
 * Shows used space in whole megabytes, chosen by the disc type from the binding's second value.
 * Rewritable discs use usedCapacityFromOS, mixed-mode discs get null, and all other types use
 * usedCapacityAsSum.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class UsedCapacityMBConverter : OpticalMediaMultiConverter
    {
        protected override string ConvertInternal(OpticalMedia disc, DiscType discType)
        {
            if (discType == DiscType.REWRITABLE)
            {
                return (ArithmeticsHelper.GetAsMegabytes(disc.LogicalCapacity.usedCapacityFromOS.Bytes)).ToString("N0");
            }
            else if (discType == DiscType.MIXED_MODE)
            {
                return null;
            }
            else
            {
                return (ArithmeticsHelper.GetAsMegabytes(disc.LogicalCapacity.usedCapacityAsSum.Bytes)).ToString("N0");
            }
        }
    }
}

/*
 * Formats a disc's free capacity as a whole number of megabytes for a multi-binding, and returns
 * null for rewritable and mixed-mode discs.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class AvailableCapacityMBConverter : OpticalMediaMultiConverter
    {
        protected override string ConvertInternal(OpticalMedia disc, DiscType discType)
        {
            if (discType == DiscType.REWRITABLE)
            {
                return null;
            }
            else if (discType == DiscType.MIXED_MODE)
            {
                return null;
            }
            else
            {
                // The disc type comes from the binding's second value, not from the disc. N0 uses
                // the current culture's group separators.
                return (ArithmeticsHelper.GetAsMegabytes(disc.Capacity.freeCapacity.Bytes)).ToString("N0");
            }
        }
    }
}

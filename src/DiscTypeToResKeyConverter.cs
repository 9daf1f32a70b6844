/*
 * Builds a resource key from the disc's logical format name, such as
 * "Ellemex.Framework.Burn.UI.DISC_REWRITABLE". Only rewritable and write-once discs also get the
 * unlocalized media type text appended.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class DiscTypeToResKeyConverter : OpticalMediaConverter {
        protected override string ConvertInternal(OpticalMedia disc) {
            string retVal = "Ellemex.Framework.Burn.UI.DISC_" + disc.LogicalFormatType;

            if(disc.LogicalFormatType == LogicalFormatType.REWRITABLE ||
               disc.LogicalFormatType == LogicalFormatType.WRITE_ONCE) {
                retVal += FormatHelper.MediaTypeToUnlocalizedString(disc.CurrentMediaType);
            }

            return retVal;
        }
    }
}

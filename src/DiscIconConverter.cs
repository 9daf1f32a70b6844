/*
 * Builds the pack URI of a disc's large layout icon from the icon name base for its logical format
 * and media type, plus "_large.png".
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class DiscIconConverter : OpticalMediaConverter
    {
        protected override string ConvertInternal(OpticalMedia disc)
        {
            string retVal = "pack://application:,,,/Burn.UI;Component/LayoutInfoIcons/";

            retVal += FormatHelper.DiscTypeToIconNameBase(disc.LogicalFormatType, disc.CurrentMediaType) + "_large.png";

            return retVal;
        }
    }
}

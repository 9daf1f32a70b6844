/*
 * Returns "Ellemex.Framework.Burn.UI." followed by the media type's name as a resource key, or
 * null for double-layer media.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class MediumTypeToResKeyConverter : OpticalMediaConverter {
        protected override string ConvertInternal(OpticalMedia disc) {
            if(disc.CurrentMediaType == MediaType.DOUBLE_LAYER) {                
                return null;
            }
            else {
                return "Ellemex.Framework.Burn.UI." + disc.CurrentMediaType;
            }
        }
    }
}

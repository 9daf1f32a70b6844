using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Data context of the disc info dialog, holding the burn context and engine the bindings read.
    /// </summary>
    class DiscInfoContext
    {
        public BurnContext burnContext { get; set; }

        public BurnEngine burnEngine { get; set; }
    }
}

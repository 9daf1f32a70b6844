/*
 * Picks a node's properties template: folders get FolderTemplate, and anything else, null
 * included, gets SingelFileTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>FolderTemplate for folders, SingelFileTemplate for files.</summary>
    public class SingelFilePropertiesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SingelFileTemplate { get; set; }
        public DataTemplate FolderTemplate { get; set; }

        public override DataTemplate SelectTemplate( object item, DependencyObject container )
        {
            return item is IVXSFolderNode ? FolderTemplate : SingelFileTemplate;
        }
    }
}

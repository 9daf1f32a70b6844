/*
 * Makes the library's resource strings available to WPF. The single ResourceManager reads them
 * from this assembly, and the dictionary copies each one for the current UI culture under its key.
 */
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Windows;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>The library's strings (Localized_Strings.resx).</summary>
    public class Localized_Strings
    {
        public static Localized_Strings Instance { get; } = new Localized_Strings();

        public ResourceManager ResourceManager { get; } = new ResourceManager( typeof( Localized_Strings ).FullName, typeof( Localized_Strings ).Assembly );
    }

    /// <summary>The library's strings as WPF resources, under the same keys.</summary>
    public class LocalizedStringsDictionary : ResourceDictionary
    {
        public LocalizedStringsDictionary()
        {
            // With tryParents true, missing strings fall back to parent cultures. The copy is made
            // once, at construction.
            foreach( DictionaryEntry entry in Localized_Strings.Instance.ResourceManager.GetResourceSet( CultureInfo.CurrentUICulture, true, true ) )
            {
                Add( entry.Key, entry.Value );
            }
        }
    }
}

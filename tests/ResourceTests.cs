/*
 * Walks up from the test binaries to the folder holding Burn.slnx, reads every key name from
 * src/Localized_Strings.resx, and compares it with the keys and icon paths the source files name.
 * Keys come from a regex over the .xaml and .cs files plus keys built the way the converters build
 * them from each media type and logical format. Icon paths come from .png names in the .cs files,
 * Source attributes in the .xaml files, and every format, medium and size of the layout icons.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Ellemex.Framework.Burn.ViewModel;
using Xunit;

namespace Burn.Tests
{
    /// <summary>Burn.UI's views and converters find a string for every key and a PNG for every icon they can ask for.</summary>
    public class ResourceTests
    {
        const string prefix = "Ellemex.Framework.Burn.UI.";
        /// <summary>
        /// Set once for the class; if no parent holds Burn.slnx, GetDirectoryName finally gives
        /// null and Path.Combine throws ArgumentNullException.
        /// </summary>
        static readonly string src = Path.Combine( FindRoot( AppDomain.CurrentDomain.BaseDirectory ), "src" );
        /// <summary>
        /// Each data element's name attribute is one key.
        /// </summary>
        static readonly string[] keys = XDocument.Load( Path.Combine( src, "Localized_Strings.resx" ) ).Root
                                                 .Elements( "data" ).Select( data => (string)data.Attribute( "name" ) ).ToArray();

        static string FindRoot( string directory )
        {
            return File.Exists( Path.Combine( directory, "Burn.slnx" ) ) ? directory : FindRoot( Path.GetDirectoryName( directory ) );
        }

        [Fact]
        public void EveryKeyTheViewsAndConvertersUseHasAString()
        {
            // Matches the full key text ending in a letter or digit right before a quote or a
            // brace, as in Ellemex.Framework.Burn.UI.DISC_ROM}; the lookbehind skips x:Class
            // declarations, which name classes, not keys.
            string[] used = Directory.GetFiles( src, "*.xaml" ).Concat( Directory.GetFiles( src, "*.cs" ) )
                                     .SelectMany( file => Regex.Matches( File.ReadAllText( file ), @"(?<!Class="")Ellemex\.Framework\.Burn\.UI\.\w*[A-Za-z0-9](?=[""}])" ).Cast<Match>() )
                                     .Select( match => match.Value ).Distinct().ToArray();
            // The keys the converters build from the disc's formats and media types.
            string[] built = Enum.GetValues( typeof( MediaType ) ).Cast<MediaType>().SelectMany( media => new[]
            {
                prefix + "DISC_" + LogicalFormatType.ROM,
                prefix + "DISC_" + LogicalFormatType.WRITE_ONCE + FormatHelper.MediaTypeToUnlocalizedString( media ),
                prefix + "DISC_" + LogicalFormatType.REWRITABLE + FormatHelper.MediaTypeToUnlocalizedString( media ),
                media == MediaType.DOUBLE_LAYER ? null : prefix + media,
            } ).Where( key => key != null ).ToArray();

            // Over 40 matches guards against a regex that finds nothing and so passes vacuously.
            Assert.True( used.Length > 40 );
            // Every used or built key must be among the resx keys.
            Assert.Empty( used.Concat( built ).Except( keys ) );
        }

        [Fact]
        public void EveryIconTheConvertersAndViewsNameExists()
        {
            // Each .cs file's first "Component/Name/" names the folder for every .png literal in
            // it; with no such text the group is empty and the bare file name is used.
            string[] icons = Directory.GetFiles( src, "*.cs" ).SelectMany( file =>
            {
                string text = File.ReadAllText( file );
                string folder = Regex.Match( text, @"Component/(\w+)/""" ).Groups[ 1 ].Value;
                return Regex.Matches( text, @"""([A-Za-z]\w*\.png)""" ).Cast<Match>().Select( match => Path.Combine( folder, match.Groups[ 1 ].Value ) );
            } ).Concat( Directory.GetFiles( src, "*.xaml" ).SelectMany( file => Regex.Matches( File.ReadAllText( file ), @"Source=""(\w+\.png)""" ).Cast<Match>().Select( match => match.Groups[ 1 ].Value ) ) )
            .Concat( from LogicalFormatType format in Enum.GetValues( typeof( LogicalFormatType ) )
                     from MediaType media in Enum.GetValues( typeof( MediaType ) )
                     from size in new[] { "_large.png", "_small.png" }
                     select Path.Combine( "LayoutInfoIcons", FormatHelper.DiscTypeToIconNameBase( format, media ) + size ) ).ToArray();

            // The lower bound keeps an empty list from passing the check below.
            Assert.True( icons.Length > 30 );
            // All paths are taken relative to src.
            Assert.DoesNotContain( icons, icon => !File.Exists( Path.Combine( src, icon ) ) );
        }
    }
}

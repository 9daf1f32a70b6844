// Replacement for the maker's UX framework (Ellemex.Framework.UXLibrary): only the controls and
// members Burn.UI's views use, in their plainest working form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

[assembly: XmlnsDefinition( "http://schemas.ellemex.com/framework/ux/1.0", "Ellemex.Framework.UXLibrary.Controls" )]

namespace Ellemex.Framework.UXLibrary.Extensions
{
    public static class StringExtensions
    {
        /// <summary>Replaces each "{KEY}" in the format with the value.</summary>
        public static string NamedFormat( this string format, string key, object value )
        {
            return format.Replace( "{" + key + "}", Convert.ToString( value ) );
        }
    }
}

namespace Ellemex.Framework.UXLibrary.Controls
{
    public class ToolWindow : Window
    {
    }

    /// <summary>
    /// An element with no look of its own that shows its Content. AutoWriting is kept for the
    /// views that set it; this replacement does nothing with it.
    /// </summary>
    public class InvisibleHelperElement : ContentControl
    {
        public bool AutoWriting { get; set; }
    }

    /// <summary>Shows a template whose content gets this control as its DataContext.</summary>
    public abstract class TemplateHost : ContentControl
    {
        protected static void Changed( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (TemplateHost)d ).Update();
        }

        protected abstract void Update();

        protected static FrameworkElement Load( DataTemplate template, object dataContext )
        {
            FrameworkElement content = (FrameworkElement)template.LoadContent();
            content.DataContext = dataContext;
            return content;
        }
    }

    /// <summary>Shows Fallback while Value is null, else the value template (or Value itself without one).</summary>
    public class NullFallback : TemplateHost
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( object ), typeof( NullFallback ), new PropertyMetadata( Changed ) );
        public static readonly DependencyProperty FallbackProperty = DependencyProperty.Register( "Fallback", typeof( object ), typeof( NullFallback ), new PropertyMetadata( Changed ) );
        public static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register( "ValueTemplate", typeof( DataTemplate ), typeof( NullFallback ), new PropertyMetadata( Changed ) );
        public static readonly DependencyProperty ValueTemplateSelectorProperty = DependencyProperty.Register( "ValueTemplateSelector", typeof( DataTemplateSelector ), typeof( NullFallback ), new PropertyMetadata( Changed ) );

        public object Value { get { return GetValue( ValueProperty ); } set { SetValue( ValueProperty, value ); } }
        public object Fallback { get { return GetValue( FallbackProperty ); } set { SetValue( FallbackProperty, value ); } }
        public DataTemplate ValueTemplate { get { return (DataTemplate)GetValue( ValueTemplateProperty ); } set { SetValue( ValueTemplateProperty, value ); } }
        public DataTemplateSelector ValueTemplateSelector { get { return (DataTemplateSelector)GetValue( ValueTemplateSelectorProperty ); } set { SetValue( ValueTemplateSelectorProperty, value ); } }

        protected override void Update()
        {
            DataTemplate template = Value == null ? null : ValueTemplate ?? ValueTemplateSelector?.SelectTemplate( Value, this );
            Content = Value == null ? Fallback : template == null ? Value : Load( template, this );
        }
    }

    /// <summary>Shows TrueTemplate while Value is true, else FalseTemplate.</summary>
    public class BoolSwitch : TemplateHost
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( object ), typeof( BoolSwitch ), new PropertyMetadata( Changed ) );
        public static readonly DependencyProperty TrueTemplateProperty = DependencyProperty.Register( "TrueTemplate", typeof( DataTemplate ), typeof( BoolSwitch ), new PropertyMetadata( Changed ) );
        public static readonly DependencyProperty FalseTemplateProperty = DependencyProperty.Register( "FalseTemplate", typeof( DataTemplate ), typeof( BoolSwitch ), new PropertyMetadata( Changed ) );

        public object Value { get { return GetValue( ValueProperty ); } set { SetValue( ValueProperty, value ); } }
        public DataTemplate TrueTemplate { get { return (DataTemplate)GetValue( TrueTemplateProperty ); } set { SetValue( TrueTemplateProperty, value ); } }
        public DataTemplate FalseTemplate { get { return (DataTemplate)GetValue( FalseTemplateProperty ); } set { SetValue( FalseTemplateProperty, value ); } }

        protected override void Update()
        {
            DataTemplate template = true.Equals( Value ) ? TrueTemplate : FalseTemplate;
            Content = template == null ? null : Load( template, this );
        }
    }

    /// <summary>One "{KEY}" of a NamedFormatHelper: its Value as text, or its ValueTemplate with the item as DataContext.</summary>
    public class KeyReplacementItem : Freezable
    {
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register( "Key", typeof( string ), typeof( KeyReplacementItem ) );
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( object ), typeof( KeyReplacementItem ) );
        public static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register( "ValueTemplate", typeof( DataTemplate ), typeof( KeyReplacementItem ) );

        public string Key { get { return (string)GetValue( KeyProperty ); } set { SetValue( KeyProperty, value ); } }
        public object Value { get { return GetValue( ValueProperty ); } set { SetValue( ValueProperty, value ); } }
        public DataTemplate ValueTemplate { get { return (DataTemplate)GetValue( ValueTemplateProperty ); } set { SetValue( ValueTemplateProperty, value ); } }

        protected override Freezable CreateInstanceCore()
        {
            return new KeyReplacementItem();
        }
    }

    /// <summary>Shows Format with each "{KEY}" replaced by its KeyReplacementItem, again whenever one changes.</summary>
    public class NamedFormatHelper : TemplateHost
    {
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register( "Format", typeof( string ), typeof( NamedFormatHelper ), new PropertyMetadata( Changed ) );
        static readonly DependencyPropertyKey keyReplacementsKey = DependencyProperty.RegisterReadOnly( "KeyReplacements", typeof( FreezableCollection<KeyReplacementItem> ), typeof( NamedFormatHelper ), null );

        public NamedFormatHelper()
        {
            FreezableCollection<KeyReplacementItem> keyReplacements = new FreezableCollection<KeyReplacementItem>();
            keyReplacements.Changed += ( sender, e ) => Update();
            SetValue( keyReplacementsKey, keyReplacements );
        }

        public string Format { get { return (string)GetValue( FormatProperty ); } set { SetValue( FormatProperty, value ); } }
        public FreezableCollection<KeyReplacementItem> KeyReplacements { get { return (FreezableCollection<KeyReplacementItem>)GetValue( keyReplacementsKey.DependencyProperty ); } }

        protected override void Update()
        {
            TextBlock text = new TextBlock { Padding = Padding };
            string format = Format ?? "";
            int position = 0;
            foreach( Match match in Regex.Matches( format, @"\{(\w+)\}" ) )
            {
                text.Inlines.Add( new Run( format.Substring( position, match.Index - position ) ) );
                KeyReplacementItem item = KeyReplacements.FirstOrDefault( i => i.Key == match.Groups[ 1 ].Value );
                text.Inlines.Add( item == null ? new Run( match.Value )
                                : item.ValueTemplate == null ? new Run( Convert.ToString( item.Value ) )
                                : (Inline)new InlineUIContainer( Load( item.ValueTemplate, item ) ) );
                position = match.Index + match.Length;
            }
            text.Inlines.Add( new Run( format.Substring( position ) ) );
            Content = text;
        }
    }

    public class TypeToTemplateMapping
    {
        public Type Type { get; set; }
        public DataTemplate Template { get; set; }
    }

    /// <summary>Picks the template of the first mapping whose Type the item is.</summary>
    public class TypeBasedTemplateSelector : DataTemplateSelector
    {
        public List<TypeToTemplateMapping> Mappings { get; } = new List<TypeToTemplateMapping>();

        public override DataTemplate SelectTemplate( object item, DependencyObject container )
        {
            return Mappings.FirstOrDefault( mapping => mapping.Type.IsInstanceOfType( item ) )?.Template;
        }
    }
}

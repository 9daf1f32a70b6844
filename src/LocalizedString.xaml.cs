/*
 * Provides a XAML element that looks up a localized string by key and substitutes named
 * placeholders with bindable values. Changing ResourceKey, or any change to the
 * AdditionalReplacements collection or a NamedValue in it, reruns UpdateValue, which writes
 * ResourceValue; that in turn sets Content.
 */
using Ellemex.Framework.UXLibrary.Controls;
using Ellemex.Framework.UXLibrary.Extensions;
using System.Windows;
namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Holds a resource key and a value as plain string dependency properties, settable or bindable
    /// from XAML. The value is the string under the key, with each "{NAME}" of
    /// AdditionalReplacements replaced, and is what the element shows.
    /// </summary>
    public class LocalizedString : InvisibleHelperElement
    {
        public static readonly DependencyProperty ResourceKeyProperty = DependencyProperty.Register( 
        "ResourceKey", 
        typeof( string ), 
        typeof( LocalizedString ), new PropertyMetadata( ( d, e ) => ( (LocalizedString)d ).UpdateValue() ) );

        public string ResourceKey
        {
            get { return (string)GetValue( ResourceKeyProperty ); }
            set { SetValue( ResourceKeyProperty, value ); }
        }

        /// <summary>
        /// Setting this directly also works, since the callback copies any new value into Content,
        /// but the next UpdateValue overwrites it.
        /// </summary>
        public static readonly DependencyProperty ResourceValueProperty = DependencyProperty.Register( 
        "ResourceValue", 
        typeof( string ), 
        typeof( LocalizedString ), new PropertyMetadata( ( d, e ) => ( (LocalizedString)d ).Content = e.NewValue ) );

        public string ResourceValue
        {
            get { return (string)GetValue( ResourceValueProperty ); }
            set { SetValue( ResourceValueProperty, value ); }
        }

        /// <summary>
        /// Read-only, and the collection is created per instance in the constructor, because a
        /// metadata default would be one object shared by every instance.
        /// </summary>
        static readonly DependencyPropertyKey additionalReplacementsKey = DependencyProperty.RegisterReadOnly(
        "AdditionalReplacements",
        typeof( FreezableCollection<NamedValue> ),
        typeof( LocalizedString ), null );

        public FreezableCollection<NamedValue> AdditionalReplacements
        {
            get { return (FreezableCollection<NamedValue>)GetValue( additionalReplacementsKey.DependencyProperty ); }
        }

        public LocalizedString()
        {
            FreezableCollection<NamedValue> additionalReplacements = new FreezableCollection<NamedValue>();
            // A FreezableCollection raises Changed for added and removed items and for property
            // changes inside Freezable items, so a binding on NamedValue.Value also refreshes the
            // text.
            additionalReplacements.Changed += ( sender, e ) => UpdateValue();
            SetValue( additionalReplacementsKey, additionalReplacements );
        }

        void UpdateValue()
        {
            // A null key, or a key the resource manager doesn't find, gives null, and the
            // null-conditional keeps it null through the replacements.
            string value = ResourceKey == null ? null : Localized_Strings.Instance.ResourceManager.GetString( ResourceKey );
            // Applied in collection order, each to the result of the one before.
            foreach( NamedValue replacement in AdditionalReplacements )
            {
                value = value?.NamedFormat( replacement.Name, replacement.Value );
            }
            ResourceValue = value;
        }
    }

    /// <summary>A "{NAME}" of a LocalizedString's value and its bindable replacement.</summary>
    public class NamedValue : Freezable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value", typeof( object ), typeof( NamedValue ) );

        /// <summary>
        /// A plain CLR property, so changing it raises no Changed and doesn't refresh the text.
        /// </summary>
        public string Name { get; set; }

        public object Value
        {
            get { return GetValue( ValueProperty ); }
            set { SetValue( ValueProperty, value ); }
        }

        /// <summary>
        /// Freezable needs this factory to create the new instance when the object is cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new NamedValue();
        }
    }
}

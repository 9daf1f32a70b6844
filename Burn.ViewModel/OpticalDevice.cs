using System;
using Olymp.Sdk;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>A drive and, in Media, the disc in it (null without one), re-read by Refresh.</summary>
    public class OpticalDevice : NotifyingObject
    {
        public OpticalDevice( Drive drive )
        {
            Drive = drive;
            Refresh();
        }

        public Drive Drive { get; }
        public char DriveLetter { get { return Drive.Letter; } }
        public string VendorName { get { return Drive.Vendor; } }
        public string ProductName { get { return Drive.Product; } }
        public virtual bool IsImageRecorder { get { return false; } }
        public bool IsBDRecorder { get { return Drive.Writes >= MediumKind.BD; } }
        public bool IsDVDRecorder { get { return Drive.Writes >= MediumKind.DVD; } }
        public OpticalMedia Media { get; private set; }

        public void Refresh()
        {
            Media = Drive.Disc == null ? null : new OpticalMedia( Drive, Drive.Disc );
            Notify( nameof( Media ) );
        }
    }

    /// <summary>A recorder that writes an image file instead of a disc; disposing it releases its disc.</summary>
    public class ImageRecorder : OpticalDevice, IDisposable
    {
        public ImageRecorder( Disc disc ) : base( new Drive( '\0', "Ellemex", "Image Recorder", MediumKind.BD, disc ) )
        {
        }

        public override bool IsImageRecorder { get { return true; } }

        public void Dispose()
        {
            Drive.Eject();
            Refresh();
        }
    }
}

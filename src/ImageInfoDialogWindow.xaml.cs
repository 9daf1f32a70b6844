/*
 * A tool window that shows information about an image compilation, using a temporary recorder the
 * burn engine provides for that compilation. If getting the recorder or building the context
 * throws, the exception is swallowed and the window opens with no data context. On close, the
 * recorder is disposed when it is an ImageRecorder.
 */
using Microsoft.Win32;
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Interaction logic for ImageInfoDialogWindow.xaml
    /// </summary>
    public partial class ImageInfoDialogWindow : ToolWindow
    {
        public ImageInfoDialogWindow( BurnEngine burnEngine, IImageCompilation compilation )
        {
            try
            {
                OpticalDevice recorder = burnEngine.GetTemporaryImageRecorder( compilation );

                ImageInfoContext context = new ImageInfoContext();
                context.imageRecorder = recorder;
                context.compilation = compilation;

                this.DataContext = context;
            }
            catch
            {
            }

            InitializeComponent();
        }

        protected override void OnClosed( EventArgs e )
        {
            // The null-conditional covers a missing context; a recorder of any other type is not
            // disposed here.
            ImageRecorder recorder = ( DataContext as ImageInfoContext )?.imageRecorder as ImageRecorder;
            if( recorder != null )
            {
                recorder.Dispose();
            }

            base.OnClosed( e );
        }
    }

    /// <summary>
    /// used as data context for <see cref="ImageInfoDialogWindow" />
    /// </summary>

    class ImageInfoContext
    {
        public OpticalDevice imageRecorder { get; set; }
        public IImageCompilation compilation { get; set; }
    }
}

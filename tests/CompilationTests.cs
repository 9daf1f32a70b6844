/*
 * Builds a small folder tree in a fresh temp directory, adds it to a new DataCompilationViewModel,
 * and checks navigation, deletion, new-folder naming and the summed size against what was written.
 * xUnit creates a new instance of the class for each test, so every test gets its own directory
 * and compilation from the constructor, and Dispose deletes that directory afterwards. The last
 * test adds one large file, asks a BurnEngine over the simulated drives for a temporary image
 * recorder, and checks which medium it picked and the capacity it reports.
 */
using System;
using System.IO;
using System.Linq;
using Ellemex.Framework.Burn.ViewModel;
using Olymp.Sdk;
using Xunit;

namespace Burn.Tests
{
    public class CompilationTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path gives each test instance a folder of its own.
        /// </summary>
        readonly string temp = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
        readonly DataCompilationViewModel compilation = new DataCompilationViewModel();

        public CompilationTests()
        {
            Directory.CreateDirectory( Path.Combine( temp, "music", "live" ) );
            // The three files hold 100 + 2000 + 3000 = 5100 bytes, the SizeInBytes the tests
            // expect before anything is deleted.
            File.WriteAllBytes( Path.Combine( temp, "readme.txt" ), new byte[ 100 ] );
            File.WriteAllBytes( Path.Combine( temp, "music", "a.wav" ), new byte[ 2000 ] );
            File.WriteAllBytes( Path.Combine( temp, "music", "live", "b.wav" ), new byte[ 3000 ] );
            // One plain file and one folder are added; the tests then find music/live/b.wav under
            // the root, so the folder's whole subtree comes in with it.
            compilation.AddFiles( new[] { Path.Combine( temp, "readme.txt" ), Path.Combine( temp, "music" ) } );
        }

        public void Dispose()
        {
            Directory.Delete( temp, true );
        }

        /// <summary>
        /// Single throws unless exactly one child of type T has the name, so each lookup also
        /// checks that the name occurs once among that type.
        /// </summary>
        static T Child<T>( IVXSFolderNode folder, string name ) where T : IVXSFileNode
        {
            return folder.Children.OfType<T>().Single( child => child.Name == name );
        }

        [Fact]
        public void AddedFolderTreeCanBeOpenedAndLeft()
        {
            IVXSFolderNode root = compilation.CurrentFolder;
            IVXSFolderNode music = Child<IVXSFolderNode>( root, "music" );
            // readme.txt must come in as a plain file node, not as a folder node.
            Assert.IsNotAssignableFrom<IVXSFolderNode>( Child<IVXSFileNode>( root, "readme.txt" ) );
            Assert.Equal( 5100, compilation.SizeInBytes );

            compilation.CurrentFolder = music;
            Assert.Equal( new[] { "a.wav", "live" }, music.Children.Select( c => c.Name ).OrderBy( n => n ) );
            Assert.Equal( "b.wav", Child<IVXSFolderNode>( music, "live" ).Children.Single().Name );

            // From music, one step up returns to the root; a second step at the root leaves the
            // current folder unchanged.
            compilation.GoLevelUp();
            Assert.Same( root, compilation.CurrentFolder );
            compilation.GoLevelUp();
            Assert.Same( root, compilation.CurrentFolder );
        }

        [Fact]
        public void SelectionAndSingleNodesAreDeleted()
        {
            IVXSFolderNode root = compilation.CurrentFolder;
            compilation.SelectedItems = new[] { Child<IVXSFileNode>( root, "readme.txt" ) };
            compilation.DeleteSelection();
            Assert.Equal( new[] { "music" }, root.Children.Select( c => c.Name ) );

            // With no selection, DeleteSelection must neither throw nor remove anything, since
            // music is still found right after.
            compilation.SelectedItems = null;
            compilation.DeleteSelection();
            IVXSFolderNode music = Child<IVXSFolderNode>( root, "music" );
            // Deleting a.wav through its own command leaves only live, and the size drops from
            // 5100 to 5100 - 100 - 2000 = 3000.
            Child<IVXSFileNode>( music, "a.wav" ).DeleteCommand.Execute( null );
            Assert.Equal( new[] { "live" }, music.Children.Select( c => c.Name ) );
            Assert.Equal( 3000, compilation.SizeInBytes );
        }

        [Fact]
        public void NewFoldersGetNamesTheFolderDoesNotHold()
        {
            compilation.NewFolderCommand.Execute( null );
            compilation.NewFolderCommand.Execute( null );
            compilation.NewFolderCommand.Execute( null );

            // The Where drops music, so only the three new folders are compared, in the order the
            // folder lists them.
            Assert.Equal( new[] { "New Folder", "New Folder (2)", "New Folder (3)" },
                          compilation.CurrentFolder.Children.OfType<IVXSFolderNode>().Select( c => c.Name ).Where( n => n.StartsWith( "New" ) ) );
        }

        /// <summary>
        /// 1 MB, 1000 MB and 8000 MB are expected to land on a CD, a DVD and a double-layer disc.
        /// </summary>
        [Theory]
        [InlineData( 1, MediaType.CD )]
        [InlineData( 1000, MediaType.DVD )]
        [InlineData( 8000, MediaType.DOUBLE_LAYER )]
        public void ImageRecorderLaysOutTheCompilationOnTheSmallestMedium( int megabytes, MediaType expected )
        {
            using( FileStream file = File.Create( Path.Combine( temp, "big.bin" ) ) )
            {
                // The long literal keeps the product from overflowing int: 8000 * 1048576 =
                // 8388608000.
                file.SetLength( megabytes * 1048576L );
            }
            compilation.AddFiles( new[] { Path.Combine( temp, "big.bin" ) } );

            using( ImageRecorder recorder = new BurnEngine( SimulatedDrives.Create() ).GetTemporaryImageRecorder( compilation ) )
            {
                OpticalMedia disc = recorder.Media;
                // Rounds the size up to whole 2048-byte sectors; with 1 MB added, (1048576 + 5100
                // + 2047) / 2048 = 515.
                long sectors = ( compilation.SizeInBytes + 2047 ) / 2048;
                Assert.True( recorder.IsImageRecorder );
                Assert.Equal( expected, disc.CurrentMediaType );
                Assert.Equal( DiscType.DATA, disc.CurrentDiscType );
                Assert.Equal( 1, disc.DiscLayout.numSessions );
                Assert.Equal( 1, disc.DiscLayout.numTracks );
                Assert.Equal( FSType.BRIDGED, disc.Sessions[ 0 ].FileSystemInfo.FSType );
                Assert.Equal( sectors * 2048, disc.Capacity.usedCapacity.Bytes );
                // Free space is the medium's sector count minus the used sectors; expected is cast
                // to MediumKind by its numeric value.
                Assert.Equal( ( Disc.CapacityOf( (MediumKind)expected ) - sectors ) * 2048, disc.Capacity.freeCapacity.Bytes );
            }
        }
    }
}

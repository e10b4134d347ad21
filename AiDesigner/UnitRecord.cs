using System.IO;

namespace AiDesigner
{
    /// <summary>
    /// One map found in an archive, as AiDesign.AddMap stores it and the play test exports it.
    /// </summary>
    public class UnitRecord
    {
        /// <summary>
        /// The map's .ota file, extracted under %APPDATA%\SAID2\Maps
        /// </summary>
        internal string MapFileName { get; set; }

        /// <summary>
        /// The archive the map was found in
        /// </summary>
        internal string ArchiveFileName { get; set; }

        /// <summary>
        /// The game folder that Export writes the play-test archive to
        /// </summary>
        internal string GameDirectory { get; set; }

        /// <summary>
        /// The map file's name without folder or extension. The path is built with backslashes, so
        /// they count as folder separators here too.
        /// </summary>
        internal string InGameName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(this.MapFileName.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        /// <summary>
        /// Builds the play-test archive for this map in GameDirectory.
        /// </summary>
        internal void Export()
        {
            new HpiArchive().PreparePlayTest(this);
        }
    }
}

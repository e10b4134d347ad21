using System.Drawing;
using System.Resources;

namespace AiDesigner
{
    /// <summary>
    /// The pictures in ImageResources.resx
    /// </summary>
    internal static class ImageResources
    {
        /// <summary>
        /// Reads AiDesigner.ImageResources.resources from this assembly
        /// </summary>
        static ResourceManager resourceManager = new ResourceManager("AiDesigner.ImageResources", typeof(ImageResources).Assembly);

        /// <summary>
        /// The error dialog's picture; a blank placeholder
        /// </summary>
        internal static Bitmap W95MBX01
        {
            get
            {
                return (Bitmap)resourceManager.GetObject("W95MBX01");
            }
        }
    }
}

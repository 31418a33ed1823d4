using System;

namespace PDFCompress
{
    /// <summary>
    /// Kinds of image resources that an optimization step is applied to.
    /// </summary>
    [Flags]
    public enum ImageResourceType
    {
        /// <summary>
        /// Colour images.
        /// </summary>
        colorImage = 1,
        /// <summary>
        /// Grayscale images.
        /// </summary>
        grayImage = 2,
        /// <summary>
        /// Black-and-white images.
        /// </summary>
        bwImage = 4,
        /// <summary>
        /// Images with an 8-bit palette.
        /// </summary>
        indexed8Image = 8,
        /// <summary>
        /// Kinds that no single type choice covers: they are processed only together with all
        /// others.
        /// </summary>
        containerResourceTypes = indexed8Image,
        /// <summary>
        /// All kinds.
        /// </summary>
        all = colorImage | grayImage | bwImage | indexed8Image
    }
}

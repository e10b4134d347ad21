using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AiDesigner
{
    /// <summary>
    /// Decodes the game's unit pictures: PCX files of 8 bits a pixel in one plane, run-length
    /// encoded, with a 256-colour palette at the end.
    /// </summary>
    public class PcxDecoder
    {
        /// <summary>
        /// The decoded picture; null until a picture has been decoded.
        /// </summary>
        internal Bitmap PcxImage { get; private set; }

        /// <summary>
        /// Decodes the bytes of a PCX file. Data of any other kind, or cut short, leaves PcxImage
        /// as it was.
        /// </summary>
        internal void LoadPcx(byte[] data)
        {
            // A 128-byte header; the palette follows a 12 in the last 769 bytes.
            int paletteStart = data.Length - 768;
            if (data.Length < 128 + 769 || data[0] != 10 || data[2] != 1 || data[3] != 8 || data[65] != 1 || data[paletteStart - 1] != 12)
            {
                return;
            }
            int width = BitConverter.ToUInt16(data, 8) - BitConverter.ToUInt16(data, 4) + 1;
            int height = BitConverter.ToUInt16(data, 10) - BitConverter.ToUInt16(data, 6) + 1;
            int bytesPerLine = BitConverter.ToUInt16(data, 66);
            if (width <= 0 || height <= 0 || bytesPerLine < width)
            {
                return;
            }

            int[] pixels = new int[width * height];
            int position = 128;
            for (int y = 0; y < height; y++)
            {
                // Each line is encoded on its own: a byte with its two top bits set repeats the
                // next byte as often as its low six bits say.
                for (int x = 0; x < bytesPerLine; )
                {
                    if (position >= paletteStart - 1)
                    {
                        return;
                    }
                    int count = 1;
                    int value = data[position++];
                    if ((value & 0xC0) == 0xC0)
                    {
                        count = value & 0x3F;
                        value = data[position++];
                    }
                    for (; count > 0 && x < bytesPerLine; count--, x++)
                    {
                        if (x < width)
                        {
                            int colour = paletteStart + value * 3;
                            pixels[y * width + x] = Color.FromArgb(data[colour], data[colour + 1], data[colour + 2]).ToArgb();
                        }
                    }
                }
            }

            Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(pixels, y * width, bits.Scan0 + y * bits.Stride, width);
            }
            image.UnlockBits(bits);
            this.PcxImage = image;
        }
    }
}

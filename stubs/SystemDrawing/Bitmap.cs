// Stand-in for System.Drawing's Bitmap, which does not run on Linux: it reads only the size of a
// PNG, GIF or JPEG image from its header, which is all this program asks of it.
using System;
using System.IO;

namespace System.Drawing
{
    public sealed class Bitmap : IDisposable
    {
        public int Height { get; }
        public int Width { get; }

        public Bitmap(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            var data = memory.ToArray();

            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P')
            {
                (Width, Height) = (ReadInt(data, 16, 4), ReadInt(data, 20, 4));
                return;
            }

            if (data.Length >= 10 && data[0] == 'G' && data[1] == 'I')
            {
                (Width, Height) = (data[6] | data[7] << 8, data[8] | data[9] << 8);
                return;
            }

            for (var i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length && data[i] == 0xFF; i += 2 + ReadInt(data, i + 2, 2))
            {
                var marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    (Height, Width) = (ReadInt(data, i + 5, 2), ReadInt(data, i + 7, 2));
                    return;
                }
            }

            throw new ArgumentException("Parameter is not valid.");
        }

        private static int ReadInt(byte[] data, int offset, int length)
        {
            var value = 0;
            for (var i = 0; i < length; i++)
                value = value << 8 | data[offset + i];
            return value;
        }

        public void Dispose()
        {
        }
    }
}

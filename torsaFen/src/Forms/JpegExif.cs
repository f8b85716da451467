using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace torsaFen.Forms
{
    // Saves an image as a JPEG whose Exif segment holds the image's property items. Mono's System.Drawing
    // (libgdiplus) reads them from a JPEG and keeps those set with SetPropertyItem, but writes none when saving.
    internal static class JpegExif
    {
        static readonly byte[] ExifHeader = Encoding.ASCII.GetBytes("Exif\0\0");

        public static void Save(Image image, string file)
        {
            byte[] jpeg;
            using (var encoded = new MemoryStream())
            {
                image.Save(encoded, ImageFormat.Jpeg);
                jpeg = encoded.ToArray();
            }
            byte[] tiff = Tiff(image.PropertyItems);
            using (var output = File.Create(file))
            {
                output.Write(jpeg, 0, 2); // SOI
                int pos = 2;
                // keep a JFIF APP0 in front, leave out an Exif APP1 the encoder wrote
                while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF && (jpeg[pos + 1] == 0xE0 || jpeg[pos + 1] == 0xE1))
                {
                    // The segment length is big-endian and counts its own two bytes. Adding the
                    // marker's two gives the bytes to copy, e.g. 0x00 0x10 copies 18.
                    int length = 2 + (jpeg[pos + 2] << 8 | jpeg[pos + 3]);
                    // APP0 is copied and an Exif APP1 is skipped. Any other APP1 ends the scan and
                    // stays in the copied remainder.
                    if (jpeg[pos + 1] == 0xE0)
                        output.Write(jpeg, pos, length);
                    else if (!jpeg.Skip(pos + 4).Take(ExifHeader.Length).SequenceEqual(ExifHeader))
                        break;
                    pos += length;
                }
                // The length written in 16 bits covers its own field, the header and the TIFF, so
                // that total must stay within 65535.
                int segment = 2 + ExifHeader.Length + tiff.Length;
                output.Write(new byte[] { 0xFF, 0xE1, (byte)(segment >> 8), (byte)segment }, 0, 4);
                output.Write(ExifHeader, 0, ExifHeader.Length);
                output.Write(tiff, 0, tiff.Length);
                output.Write(jpeg, pos, jpeg.Length - pos);
            }
        }

        // Little-endian TIFF: IFD0, then the Exif IFD (tags from 0x829A on) and the GPS IFD (tags below 0x20).
        // Thumbnail and strip tags, whose offsets point into the old file, are left out.
        static byte[] Tiff(PropertyItem[] items)
        {
            Func<int, bool> isGps = id => id < 0x20;
            // Old pointer tags are dropped. The Exif and GPS pointers are rebuilt below; the
            // 0xA005 one is not.
            Func<int, bool> isExif = id => id >= 0x829A && id != 0x8769 && id != 0x8825 && id != 0xA005;
            Func<int, bool> isMain = id => id >= 0x100 && id < 0x829A && (id < 0x5000 || id >= 0x6000) && id != 0x111 && id != 0x117 && id != 0x201 && id != 0x202;
            var main = items.Where(p => isMain(p.Id)).ToList();
            var exif = items.Where(p => isExif(p.Id)).ToList();
            var gps = items.Where(p => isGps(p.Id)).ToList();
            int mainCount = main.Count + (exif.Count > 0 ? 1 : 0) + (gps.Count > 0 ? 1 : 0);

            var tiff = new MemoryStream();
            var w = new BinaryWriter(tiff);
            // "II" and 42 mark a little-endian TIFF. IFD0 starts at offset 8, and all offsets
            // count from this header.
            w.Write(new byte[] { 0x49, 0x49, 0x2A, 0x00 });
            w.Write(8u);
            // The Exif and GPS IFDs follow IFD0 in that order, so their offsets are known before
            // writing. The WriteIfd calls must keep the same order.
            int next = 8 + Size(mainCount, main);
            var pointers = new List<PropertyItem>();
            if (exif.Count > 0)
            {
                pointers.Add(Pointer(0x8769, next));
                next += Size(exif.Count, exif);
            }
            if (gps.Count > 0)
                pointers.Add(Pointer(0x8825, next));
            // Entries are sorted by Id, the ascending order TIFF requires.
            WriteIfd(w, main.Concat(pointers).OrderBy(p => p.Id).ToList());
            if (exif.Count > 0)
                WriteIfd(w, exif.OrderBy(p => p.Id).ToList());
            if (gps.Count > 0)
                WriteIfd(w, gps.OrderBy(p => p.Id).ToList());
            return tiff.ToArray();
        }

        static PropertyItem Pointer(int id, int offset)
        {
            var item = (PropertyItem)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PropertyItem));
            item.Id = id;
            item.Type = 4;
            item.Len = 4;
            item.Value = BitConverter.GetBytes((uint)offset);
            return item;
        }

        static int Padded(int length) { return length + (length & 1); }

        // entry count, 12-byte entries, next-IFD offset, then the values longer than 4 bytes
        static int Size(int count, IEnumerable<PropertyItem> items)
        {
            // Must match what WriteIfd writes. Values over 4 bytes are padded to even length, so a
            // 7-byte string takes 8.
            return 2 + 12 * count + 4 + items.Where(p => p.Value.Length > 4).Sum(p => Padded(p.Value.Length));
        }

        /// <summary>
        /// Bytes per unit, indexed by TIFF type. Type 5 is 8, so a 24-byte rational value gets
        /// count 3; unknown types count as bytes.
        /// </summary>
        static readonly int[] TypeSize = { 1, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

        static void WriteIfd(BinaryWriter w, List<PropertyItem> items)
        {
            int start = (int)w.BaseStream.Position;
            int data = start + 2 + 12 * items.Count + 4;
            w.Write((ushort)items.Count);
            foreach (var p in items)
            {
                w.Write((ushort)p.Id);
                w.Write((ushort)p.Type);
                // The count comes from Value.Length; Len is not read.
                w.Write((uint)(p.Value.Length / TypeSize[p.Type < TypeSize.Length ? p.Type : 0]));
                if (p.Value.Length > 4)
                {
                    w.Write((uint)data);
                    data += Padded(p.Value.Length);
                }
                else
                    w.Write(p.Value.Concat(new byte[4 - p.Value.Length]).ToArray());
            }
            // The next-IFD offset is 0 because the IFDs are linked by pointer tags, not chained.
            w.Write(0u);
            foreach (var p in items.Where(p => p.Value.Length > 4))
            {
                w.Write(p.Value);
                if ((p.Value.Length & 1) == 1)
                    w.Write((byte)0);
            }
        }
    }
}

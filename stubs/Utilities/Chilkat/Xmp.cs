// Stand-in for the Chilkat XMP library (Chilkat.Xmp, Chilkat.Xml): builds an XMP packet of simple properties and
// writes it into a JPEG as an APP1 segment, replacing any XMP packet the file had.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Chilkat
{
    /// <summary>An XMP document: x:xmpmeta / rdf:RDF / rdf:Description holding the properties.</summary>
    public class Xml
    {
        internal static readonly XNamespace X = "adobe:ns:meta/";
        internal static readonly XNamespace Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        // Properties named without a prefix go to the namespace DJI-style drone tags use.
        internal static readonly XNamespace Drone = "http://www.dji.com/drone-dji/1.0/";

        internal readonly XElement Root, Description;

        internal Xml()
        {
            Description = new XElement(Rdf + "Description", new XAttribute(Rdf + "about", ""), new XAttribute(XNamespace.Xmlns + "drone-dji", Drone.NamespaceName));
            Root = new XElement(X + "xmpmeta", new XAttribute(XNamespace.Xmlns + "x", X.NamespaceName),
                new XElement(Rdf + "RDF", new XAttribute(XNamespace.Xmlns + "rdf", Rdf.NamespaceName), Description));
        }
    }

    public class Xmp
    {
        static readonly byte[] XmpSignature = Encoding.ASCII.GetBytes("http://ns.adobe.com/xap/1.0/\0");
        byte[] jpeg;
        Xml appended;

        public Xml NewXmp() { return new Xml(); }

        /// <summary>Sets a simple text property; "Gps Latitude" or "drone-dji:GpsLatitude" become drone-dji:GpsLatitude.</summary>
        public bool AddSimpleStr(Xml xml, string propName, string value)
        {
            string name = propName.Replace(" ", "");
            if (name.StartsWith("drone-dji:"))
                name = name.Substring("drone-dji:".Length);
            if (name.Length == 0 || name.Contains(":"))
                return false;
            xml.Description.SetElementValue(Xml.Drone + name, value);
            return true;
        }

        public bool LoadAppFile(string path)
        {
            try { jpeg = File.ReadAllBytes(path); }
            catch (Exception) { return false; }
            return jpeg.Length > 4 && jpeg[0] == 0xFF && jpeg[1] == 0xD8;
        }

        public bool Append(Xml xml)
        {
            appended = xml;
            return true;
        }

        /// <summary>Writes the loaded JPEG with the appended XMP packet placed after its other leading APPn segments.</summary>
        public bool SaveAppFile(string path)
        {
            if (jpeg == null || appended == null)
                return false;
            var output = new MemoryStream();
            output.Write(jpeg, 0, 2); // SOI
            int pos = 2;
            // copy the leading APPn/COM segments, leaving out an XMP packet that is there already
            while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF && (jpeg[pos + 1] >= 0xE0 && jpeg[pos + 1] <= 0xEF || jpeg[pos + 1] == 0xFE))
            {
                int length = 2 + (jpeg[pos + 2] << 8 | jpeg[pos + 3]);
                if (pos + length > jpeg.Length)
                    return false;
                bool isXmp = jpeg[pos + 1] == 0xE1 && length >= 4 + XmpSignature.Length &&
                             jpeg.Skip(pos + 4).Take(XmpSignature.Length).SequenceEqual(XmpSignature);
                if (!isXmp)
                    output.Write(jpeg, pos, length);
                pos += length;
            }
            byte[] packet = Encoding.UTF8.GetBytes(Packet(appended));
            int segmentLength = 2 + XmpSignature.Length + packet.Length;
            if (segmentLength > 0xFFFF)
                return false;
            output.Write(new byte[] { 0xFF, 0xE1, (byte)(segmentLength >> 8), (byte)segmentLength }, 0, 4);
            output.Write(XmpSignature, 0, XmpSignature.Length);
            output.Write(packet, 0, packet.Length);
            output.Write(jpeg, pos, jpeg.Length - pos);
            try { File.WriteAllBytes(path, output.ToArray()); }
            catch (Exception) { return false; }
            return true;
        }

        static string Packet(Xml xml)
        {
            return "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" + xml.Root + "\n<?xpacket end=\"w\"?>";
        }
    }
}

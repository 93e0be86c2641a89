using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace DXFLibrary
{
    /// <summary>
    /// Writes a Document as DXF text: the sections present (HEADER, TABLES, BLOCKS, ENTITIES),
    /// then 0/EOF.
    /// </summary>
    public static class Writer
    {
        public static void Write(Document d, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Write(d, stream);
        }

        public static void Write(Document d, Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
            foreach (Section section in new Section[] { d.header, d.tables, d.blocks, d.entities })
                if (section != null)
                    WriteElement(writer, section);
            WriteData(writer, new Data(0, "EOF"));
            writer.Flush();
        }

        /// <summary>
        /// The start tag, the groups, the child elements, then the end tag.
        /// </summary>
        private static void WriteElement(StreamWriter writer, Element e)
        {
            WriteData(writer, e.startTag);
            foreach (Data d in e.data)
                WriteData(writer, d);
            foreach (Element child in e.elements)
                WriteElement(writer, child);
            WriteData(writer, e.endTag);
        }

        /// <summary>
        /// A group as two lines, code then value, with '.' as the decimal mark. A missing tag and
        /// the empty tag Data(0, 0) write nothing.
        /// </summary>
        private static void WriteData(StreamWriter writer, Data d)
        {
            if (d == null || (d.code == 0 && d.data is int && (int)d.data == 0))
                return;
            writer.Write(d.code.ToString(CultureInfo.InvariantCulture) + "\r\n");
            writer.Write(Convert.ToString(d.data, CultureInfo.InvariantCulture) + "\r\n");
        }
    }
}

/*
 * Tests DXFLibrary by writing documents to memory and comparing the exact text. Written decodes
 * the bytes and turns each CRLF into LF, so the expected strings use \n. The tests cover section
 * order and number formatting under a comma-decimal culture, header variables, and how groups are
 * accepted, replaced and counted.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DXFLibrary;
using Xunit;

namespace Tests
{
    public class DxfTests
    {
        static string Written(Document doc)
        {
            MemoryStream stream = new MemoryStream();
            Writer.Write(doc, stream);
            // Decoding as UTF-8 matches Writer, which writes UTF-8 without a byte order mark, so
            // no stray mark starts the text.
            return Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n");
        }

        [Fact]
        public void WriterPutsSectionsTablesBlocksAndEntitiesInOrder()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal mark. 2440.5 appearing with a dot proves Writer
            // formats values with the invariant culture. The finally block restores the thread's
            // culture for other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Document doc = new Document();
                Tables tables = new Tables();
                Table layers = new Table("LAYER");
                layers.AddElement(new Layer("CUT", 1, "CONTINUOUS"));
                tables.addTable(layers);
                doc.SetTables(tables);
                doc.SetBlocks(new Blocks());
                Block block = new Block("MARK", "CUT", 0, 0);
                // In the expected text this LINE appears before ENDBLK, because AddEntity inserts
                // ahead of the closing element.
                block.AddEntity(new Line("CUT", 0, 0, 5, 5));
                doc.add(block);
                doc.add(new Insert("MARK", 10, 20, "CUT"));
                doc.add(new Line("CUT", 0, 0, 2440.5, 1830));
                doc.add(new Arc(100, 200, 50, 0, 90, "CUT"));
                doc.add(new Text("零件1", 1, 2, 12, "CUT"));

                string dxf = Written(doc);

                // With no header set, TABLES is the first section. The ENDBLK carries the block's
                // layer as group 8.
                Assert.Equal(
                    "0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nLAYER\n0\nLAYER\n70\n0\n2\nCUT\n62\n1\n6\nCONTINUOUS\n0\nENDTAB\n0\nENDSEC\n" +
                    "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n8\nCUT\n2\nMARK\n70\n0\n10\n0\n20\n0\n" +
                    "0\nLINE\n8\nCUT\n10\n0\n20\n0\n11\n5\n21\n5\n0\nENDBLK\n8\nCUT\n0\nENDSEC\n" +
                    "0\nSECTION\n2\nENTITIES\n0\nINSERT\n8\nCUT\n2\nMARK\n10\n10\n20\n20\n" +
                    "0\nLINE\n8\nCUT\n10\n0\n20\n0\n11\n2440.5\n21\n1830\n" +
                    "0\nARC\n8\nCUT\n10\n100\n20\n200\n40\n50\n50\n0\n51\n90\n" +
                    "0\nTEXT\n8\nCUT\n10\n1\n20\n2\n1\n零件1\n40\n12\n0\nENDSEC\n0\nEOF\n", dxf);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void HeaderVariablesWriteWithoutTags()
        {
            Document doc = new Document();
            Header header = new Header();
            header.addVariable(new Variable("$ACADVER", 1, "AC1009"));
            doc.SetHeader(header);

            // The expected text also holds an empty ENTITIES section, although no entity was
            // added.
            Assert.Equal("0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\nAC1009\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n0\nENDSEC\n0\nEOF\n", Written(doc));
        }

        [Fact]
        public void DataAcceptanceReplaceAndLineTypeCount()
        {
            Line line = new Line("0", 1, 2, 3, 4);
            line.AddData(1, "not a line group");
            // Group code 1 is not in a LINE's acceptance list, so AddData drops it and no group
            // with that code exists.
            Assert.Equal(-1, line.GetIndexFor(1));

            line.setFinalPoint(7, 8);
            line.layer = "CUT";
            Assert.Equal(7.0, line.GetDataFor(11).data);
            Assert.Equal("CUT", line.layer);
            // Five groups (layer, start X and Y, end X and Y) remain, showing that setFinalPoint
            // and the layer setter replace existing groups rather than adding new ones.
            Assert.Equal(5, line.data.Count);

            LineType dashed = new LineType("DASHED", "__ __", 15);
            dashed.AddElement(10);
            dashed.AddElement(-5);
            dashed.AddElement(0, "X", true, 0);
            // Three AddElement calls leave 3 in group 73, and the next assertion shows the count
            // is kept in a single group, not one per element.
            Assert.Equal((short)3, dashed.GetDataFor(73).data);
            Assert.Single(dashed.data.Cast<Data>(), d => d.code == 73);
        }
    }
}

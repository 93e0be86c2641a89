/*
 * Models DXF sections as elements framed by a group-code-0 SECTION start tag and ENDSEC end tag,
 * with the section name kept as a group-code-2 data item. Tables, Blocks and Entities fix that
 * name and append child elements to the element list.
 */
using System.Collections;
namespace DXFLibrary
{
    public class Section : Element
    {
        public Section(string s)
        {
            startTag = new Data(0, "SECTION");
            endTag = new Data(0, "ENDSEC");
            data = new ArrayList();
            elements = new ArrayList();
             
            data.Add(new Data(2, s));

        }

        /// <summary>
        /// This overload passes s to the Element base constructor and builds none of the tags or
        /// lists set up by the other constructor.
        /// </summary>
        public Section(string s, bool userDxfCode) : base(s)
        {
        }
    }
    public class Tables : Section
    {
        public Tables()
            : base("TABLES")
        {
        }

        public void addTable(Table t)
        {
            AddElement(t);
        }
    }
    public class Blocks : Section
    {
        public Blocks()
            : base("BLOCKS")
        {
        }
        
        public Blocks(string s) : base(s, true)
        {
        }

        public void addBlock(Block b)
        {
            this.elements.Add(b);
        }
    }
    public class Entities : Section
    {
        public Entities()
            : base("ENTITIES")
        {
        }

        public void AddEntity(Entity e)
        {
            AddElement(e);
        }
    }
}

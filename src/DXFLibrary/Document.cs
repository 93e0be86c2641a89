/*
 * Holds the parts of a DXF drawing as four section objects (header, entities, blocks and tables),
 * each replaceable through its setter. The add overloads forward a single entity or block into
 * whichever entities or blocks section is currently set.
 */
namespace DXFLibrary
{
    public class Document
    {
        //HEADER section
        internal Header header;

        //ENTITIES section
        internal Entities entities;

        //BLOCKS section
        internal Blocks blocks;

        //TABLES section
        internal Tables tables;
        //
        // Constructor
        //
        public Document()
        {
            // Only the entities section is created here, so add(Entity) works at once. Header,
            // blocks and tables stay null until their setters run, so add(Block) needs SetBlocks
            // first.
            this.entities = new Entities();
        }

        public void SetHeader(Header h)
        {
            this.header = h;
        }

        public void SetEntities(Entities e)
        {
            this.entities = e;
        }

        public void SetBlocks(Blocks b)
        {
            this.blocks = b;
        }

        public void SetTables(Tables t)
        {
            this.tables = t;
        }

        public void add(Entity e)
        {
            this.entities.AddEntity(e);
        }

        public void add(Block b)
        {
            this.blocks.addBlock(b);
        }
    }
}

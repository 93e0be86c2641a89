namespace DXFLibrary
{
    /// <summary>
    /// A BLOCK element: a named group of entities placed by Insert, closed by its ENDBLK.
    /// </summary>
    public class Block : Element
    {
        public Block(string name, string layer, double x, double y)
            : base("BLOCK")
        {
            dataAcceptanceList.AddRange(new int[] { 5, 8, 2, 70, 10, 20 });
            AddData(8, layer);
            AddData(2, name);
            AddData(70, (short)0);
            AddData(10, x);
            AddData(20, y);
            elements.Add(new EndBlk(this));
        }

        /// <summary>
        /// Adds the entity before the closing ENDBLK.
        /// </summary>
        public void AddEntity(Entity e)
        {
            elements.Insert(elements.Count - 1, e);
        }
    }
}

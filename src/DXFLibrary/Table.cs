namespace DXFLibrary
{
    /// <summary>
    /// A TABLE element, such as LAYER or LTYPE, holding its table entries and closed by ENDTAB.
    /// </summary>
    public class Table : Element
    {
        public Table(string name)
            : base("TABLE")
        {
            dataAcceptanceList.AddRange(new int[] { 2, 70 });
            endTag = new Data(0, "ENDTAB");
            AddData(2, name);
        }
    }
}

namespace DXFLibrary
{
    /// <summary>
    /// One DXF group: a group code and its value.
    /// </summary>
    public class Data
    {
        public int code;
        public object data;

        public Data(int code, object data)
        {
            this.code = code;
            this.data = data;
        }
    }
}

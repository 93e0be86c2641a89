using System.Collections;
using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// Base of every DXF element: a start tag, its groups, its child elements and an end tag.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// The group codes that AddData keeps; each subclass adds its own.
        /// </summary>
        protected internal List<int> dataAcceptanceList = new List<int>();
        protected internal Data startTag;
        protected internal Data endTag;
        protected internal ArrayList data = new ArrayList();
        protected internal ArrayList elements = new ArrayList();

        public Element()
        {
        }

        public Element(string s)
        {
            startTag = new Data(0, s);
        }

        public void AddData(Data d)
        {
            if (dataAcceptanceList.Contains(d.code))
                data.Add(d);
        }

        public void AddData(int code, object value)
        {
            AddData(new Data(code, value));
        }

        /// <summary>
        /// Replaces the value of the group with this code, or adds the group when there is none.
        /// </summary>
        public void AddReplace(int code, object value)
        {
            int index = GetIndexFor(code);
            if (index == -1)
                AddData(code, value);
            else
                ((Data)data[index]).data = value;
        }

        /// <summary>
        /// The position of the first group with this code, or -1.
        /// </summary>
        public int GetIndexFor(int code)
        {
            for (int i = 0; i < data.Count; i++)
                if (((Data)data[i]).code == code)
                    return i;
            return -1;
        }

        public Data GetDataFor(int code)
        {
            int index = GetIndexFor(code);
            return index == -1 ? null : (Data)data[index];
        }

        public void AddElement(Element e)
        {
            elements.Add(e);
        }
    }
}

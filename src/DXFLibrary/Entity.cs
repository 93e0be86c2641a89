///////////////////////////////////////////////////
// DXFLibrary.Entity                             //
//                                               //  
// Inherits from DXFLibrary.Element              //
//                                               //
// Represents any Entity in an DXF entities      //
//  section. An Entity is an object that draws   //
//  something on the screen.                     //
///////////////////////////////////////////////////

namespace DXFLibrary
{
	public abstract class Entity : Element
	{
        //CAD文件元素的实体类，用于定义诸如线、字符等所有CAD元素的类
		public Entity(string name, string layer)
		{
            //列出了所有可能用到的group code存入表dataAcceptanceList中
            dataAcceptanceList.AddRange(new int[] { 0, 5, 102, 330, 360, 100, 67, 410, 8, 6, 62, 370, 48, 60, 92, 310 });
            //第一行放置名字
            startTag = new Data(0, name); 
			// Group code 8 is the DXF layer name, and the start tag (code 0) holds the entity
			// type. Derived classes append their own codes to dataAcceptanceList.
			AddData(new Data(8, layer));
		}
        //图层名称
		public string layer
		{
			get
			{
                return ((string)GetDataFor(8).data);
			}
			set
			{
                AddReplace(8, value);
			}
		}
	}
}

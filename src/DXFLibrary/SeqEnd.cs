/*
 * A SEQEND entity on the given layer, carrying no further data.
 */
namespace DXFLibrary
{
	public class SeqEnd : Entity
	{
        public SeqEnd(string layer)
            : base("SEQEND", layer)
		{

		}
	}
}

using System.IO;

namespace DataObject
{
	/// <summary>
	/// A record that writes itself to a binary stream, reads itself back, makes an empty instance
	/// of its own class and copies another record of its own class.
	/// </summary>
	public interface IContent
	{
		void serialize(BinaryWriter writer);
		void deserialize(BinaryReader reader);
		IContent NewInstance();
		void copyFrom(IContent copyTarget);
	}
}

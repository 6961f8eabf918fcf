using System.IO;
using System.Text;

namespace DataObject
{
	/// <summary>
	/// Base of every record. The base part of the stream is empty: each record's serialize calls
	/// base.serialize first and then writes its own fields, and deserialize mirrors it.
	/// </summary>
	[System.Serializable]
	public abstract class AbstractContent : IContent
	{
		public virtual void serialize(BinaryWriter writer){
		}

		public virtual void deserialize(BinaryReader reader){
		}

		public abstract IContent NewInstance();

		public abstract void copyFrom(IContent copyTarget);

		/// <summary>
		/// Writes an Int32 byte count, then the UTF-8 bytes of the string; the readers take the
		/// count back with ReadInt32 and decode that many bytes with Encoding.UTF8.
		/// </summary>
		protected void putString(string value, BinaryWriter writer){
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			writer.Write(bytes.Length);
			writer.Write(bytes);
		}
	}
}

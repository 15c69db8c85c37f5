/*
 * Converts an object marked [Serializable] to bytes with BinaryFormatter and back; Deserialize
 * returns object, so callers must cast it.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

// [Serializable] 物件與位元組之間的轉換
public class Serialization {
	public static byte[] Serialize(object _obj){
		using(MemoryStream stream = new MemoryStream()){
			new BinaryFormatter().Serialize(stream, _obj);
			return stream.ToArray();
		}
	}

	public static object Deserialize(byte[] _bytes){
		using(MemoryStream stream = new MemoryStream(_bytes)){
			return new BinaryFormatter().Deserialize(stream);
		}
	}
}

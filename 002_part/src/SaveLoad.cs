using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Static save/load script that stores Serializable objects into a binary file
/// on the local disk. You can pass any type of object as parameter, as long as
/// the class declaration has a [Serializable] tag. If you do not wish for one of
/// the variables in a class to be serialized, add a [NonSerialized] tag.
/// </summary>
[Serializable]
public class SaveLoad
{
	/// <summary>
	/// Get the extension used by this type of file.
	/// </summary>
	public static string FileExtension
	{
		get {
			return "csharp";
		}
	}

	/// <summary>
	/// Delete a file that was saved using this Save/Load script. Returns true if the
	/// file was successfully found and deleted, or false if the file could not be
	/// deleted or does not exist at the path specified.
	/// </summary>
	/// <param name="filename"> The path to the file to delete. </param>
	public static bool DeleteFile(string filename) {
        // Checked first so a missing file returns false quietly instead of logging a warning.
        if (!File.Exists(filename)) {
            return false;
        }
        
		// Any failure from File.Delete, such as a locked file or denied access, is logged and
		// reported as false rather than thrown.
		try {
			File.Delete(filename);
			return true;
		}
		catch (Exception e) {
			Debug.LogWarning("Save.DeleteFile(): Failed to delete file " + filename + " (Reason: " + e + ")");
			return false;
		}
	}

    /// <summary>
    /// Save an object to a file on the local disk to be loaded later.
    /// Returns true and will save the file if the passed object is Serializable,
    /// or returns false and does not save if the object cannot be serialized.
    /// </summary>
    /// <param name="filename"> Path to save file on disk. </param>
    /// <param name="obj"> Object to be serialized. Must have [Serializable] tag. </param>
	public static bool SaveFile(string filename, object obj) {
		// A failure anywhere below, including a type without [Serializable], is caught and turned
		// into false. If Serialize throws after File.Open succeeded, the stream is not closed
		// here, and FileMode.Create has already truncated any earlier file.
		try {
			// Create a stream to the path where the file will be saved.
			Stream stream = File.Open(filename, FileMode.Create);

			// Create a binary formatter to serialize the object.
			BinaryFormatter bformatter = new BinaryFormatter();

			// Serialize the object into the stream.
			bformatter.Serialize(stream, obj);

			// Once the object has been serialized, close the stream.
			stream.Close();

			return true;
		}
		catch (Exception e) {
			Debug.LogWarning("SaveLoad.SaveFile(): Failed to serialize object to a file " + filename + " (Reason: " + e + ")");
			return false;
		}
	}

    /// <summary>
    /// Load an object from a file on the local disk. Requires a string
    /// which represents the path to the file to be loaded. Note that the object
    /// that you are loading must be cast to the type you intended. For example:
    /// SaveData loadedData = (SaveData)obj;
    /// </summary>
    /// <param name="filename"> The path to the file to load. </param>
	public static object LoadFile(string filename, SavedFileType fileType = default(SavedFileType)) {
		// The fileType argument is not used by the loading below; only the filename decides what
		// is read.
		Debug.Log("SaveLoad is attempting to load file " + filename);
		Stream stream = null;
		try {
			// Declare the object to be returned.
			object returnObject = null;

			// A missing file is not an error: the method returns null, the same value a failed
			// load returns, so callers cannot tell the two apart.
			if (File.Exists(filename)) {
				// Create a stream to the path where the file will be loaded.
				stream = File.Open(filename, FileMode.Open, FileAccess.Read);

				// Create a binary formatter to deserialize the object, limited to the
				// game's own types, primitives and generic collections of them.
				BinaryFormatter bformatter = new BinaryFormatter();
				// Every type named in the stream goes through the binder, so a file naming any
				// type outside the allowed set throws and this method returns null.
				bformatter.Binder = new SavedTypeBinder();

				// Deserialize the object from the path.
				returnObject = bformatter.Deserialize(stream);

				// Close the stream.
				stream.Close();
			}

			// The caller must cast the result and should expect null.
			return returnObject;
		}
		catch (Exception e) {
			Debug.LogError("SaveLoad.LoadFile(): Failed to deserialize a file " + filename + " (Reason: " + e + ")");
			// Closed here too, so a damaged file can be written over by the next SaveFile.
			if (stream != null) stream.Close();
			return null;
		}
	}

	/// <summary>
	/// Rejects types the saved data must never contain; its rules apply to every type named in the
	/// stream, nested or not.
	/// </summary>
	private sealed class SavedTypeBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName) {
			// Type.GetType returns null for a name it cannot resolve, which is rejected the same
			// way as a disallowed type.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type)) {
				throw new SerializationException("Type " + typeName + " is not permitted in a saved file.");
			}
			return type;
		}

		private static bool IsAllowed(Type type) {
			// Arrays are judged by their element type, so int[] and SavedHero[] pass and arrays of
			// outside types do not.
			if (type.IsArray) {
				return IsAllowed(type.GetElementType());
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan)) {
				return true;
			}
			if (type.IsGenericType) {
				Type definition = type.GetGenericTypeDefinition();
				// Only generic collections from the core library count, for example List<T> and
				// Dictionary<K,V>, not same-named types from other assemblies.
				bool isCollection = definition.Assembly == typeof(object).Assembly && definition.Namespace == "System.Collections.Generic";
				// Besides those collections, only Nullable<> and generics declared in this game's
				// assembly are allowed.
				if (!isCollection && definition != typeof(Nullable<>) && definition.Assembly != typeof(SaveLoad).Assembly) {
					return false;
				}
				// Every type argument must pass too, so List<SavedHero> passes but a list of an
				// outside type fails.
				foreach (Type argument in type.GetGenericArguments()) {
					if (!IsAllowed(argument)) {
						return false;
					}
				}
				return true;
			}
			// Anything else must be declared in the same assembly as SaveLoad.
			return type.Assembly == typeof(SaveLoad).Assembly;
		}
	}
}

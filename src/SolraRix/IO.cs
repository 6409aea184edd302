using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

namespace SolraRix
{
   /// <summary>
   /// Class that manage I/O for binary files.
   /// </summary>
   public static class IO
   {
      #region Static attributes
      /// <summary>
      /// Tag used for debug traces.
      /// </summary>
      private static string k_tag = "PRIDEREL-IO";
      #endregion

      #region Serialization
      #region Static methods
      /// <summary>
      /// Serialize a p_objToSerialize object to a given R/W location.
      /// </summary>
      /// <typeparam name="T">The type of object to serialize</typeparam>
      /// <param name="p_objToSerialize">The object to serialize</param>
      /// <param name="p_filename">Name of the file to create.</param>
      /// <param name="p_path">Optionnal, the path to save the file in.</param>
      /// <returns>True if successfully saved, false otherwise.</returns>
      public static bool SerializeToFile<T>(T p_objToSerialize, string p_filename, string p_path = null)
      {
         // Any failure, e.g. an unwritable path or a non-serializable type, is logged in debug
         // builds and reported as false.
         try
         {
            // Only null selects the writable application folder. An empty path builds a rooted
            // path, e.g. "" + "/" + "save.dat" gives "/save.dat".
            if (p_path == null) p_path = Application.persistentDataPath;

            // prepare
            BinaryFormatter myBinaryFormatter = new BinaryFormatter();
            // The file is closed even when the object can't be serialized.
            using (FileStream myFileStreamP = File.Create(p_path + "/" + p_filename))
            {
               // serialize
               myBinaryFormatter.Serialize(myFileStreamP, p_objToSerialize);
            }
         }
         catch (Exception e)
         {
            if (Debug.isDebugBuild)
            {
               Debug.LogException(e);
               Trace.TLogException(k_tag, "{0}: '{1}' [{2}]", e.Source, e.Message, e.HelpLink);
            }
            return false;
         }

         return true;
      }

      /// <summary>
      /// Returns the object deserialized from bytes
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="p_bytes"></param>
      /// <returns></returns>
      public static T DeserializeFromBytes<T>(byte[] p_bytes)
      {
         // Nothing is caught here: bad data, or data of another type, throws to the caller (the
         // cast raises InvalidCastException).
         MemoryStream lMyMemoryStreamP = new MemoryStream(p_bytes);
         BinaryFormatter lMyBinaryFormatter = new BinaryFormatter();
         return (T)lMyBinaryFormatter.Deserialize(lMyMemoryStreamP);
      }

      /// <summary>
      /// Deserialize an object from a base64 string.
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="p_string"></param>
      /// <returns></returns>
      public static T DeserializeFromString<T>(string p_string)
      {
         // Throws FormatException when the string is not valid base64.
         return DeserializeFromBytes<T>(Convert.FromBase64String(p_string));
      }

      /// <summary>
      /// Deserialize an object from a text asset.
      /// </summary>
      /// <typeparam name="T">Type of the object to deserialize.</typeparam>
      /// <param name="p_asset">Asset to deserialize from.</param>
      /// <returns></returns>
      public static T DeserializeFromAsset<T>(TextAsset p_asset)
      {
         // Throws on a null asset or bad data; no exception is caught.
         MemoryStream lMyMemoryStreamP = new MemoryStream(p_asset.bytes);
         BinaryFormatter lMyBinaryFormatter = new BinaryFormatter();
         return (T)lMyBinaryFormatter.Deserialize(lMyMemoryStreamP);
      }

      /// <summary>
      /// Deserialize an object from a file in the R/W location.
      /// </summary>
      /// <typeparam name="T">Type of the object to deserialize.</typeparam>
      /// <param name="p_filename">Name of the file to read.</param>
      /// <param name="p_path">Optionnal, the path to read the file from.</param>
      /// <returns></returns>
      public static T DeserializeFromFile<T>(string p_filename, string p_path = null)
      {
         // Returns default(T), which is null for reference types, when the file is missing or
         // unreadable. Callers cannot tell that apart from a stored default.
         if (p_path == null) p_path = Application.persistentDataPath;

         // Built the same way as in SerializeToFile, so a file saved there with the same name and
         // path is read back here.
         string lFilePath = p_path + "/" + p_filename;
         T lValue = default(T);

         try
         {
            if (File.Exists(lFilePath))
            {
               // Read data from file
               BinaryFormatter lFormater = new BinaryFormatter();
               // The stream is closed even when the file can't be read, so it can be written again.
               using (FileStream lReadFileStream = File.Open(lFilePath, FileMode.Open))
               {
                  // A type mismatch throws inside the try, so it is logged and default(T) is
                  // returned.
                  lValue = (T)lFormater.Deserialize(lReadFileStream);
               }
            }
            else if (Debug.isDebugBuild) Trace.TLogWarning(k_tag, "Unable to find the file : '{0}'.", lFilePath);
         }
         catch (Exception e)
         {
            if (Debug.isDebugBuild)
            {
               Debug.LogException(e);
               Trace.TLogException(k_tag, "{0}: '{1}' [{2}]", e.Source, e.Message, e.HelpLink);
            }
         }
         return lValue;
      }

      /// <summary>
      /// Deserialize an object from a file in the resources.
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="p_resourceName"></param>
      /// <returns></returns>
      public static T DeserializeFromResource<T>(string p_resourceName)
      {
         // Read data from file
         TextAsset lBinaryAsset = Resources.Load(p_resourceName) as TextAsset;

         // Resource names are relative to a Resources folder and have no extension. A missing
         // resource or a failed read yields default(T).
         T lValue = default(T);
         try
         {
            if (lBinaryAsset)
            {
               BinaryFormatter lFormater = new BinaryFormatter();

               Stream lReadAssetFileStream = new MemoryStream(lBinaryAsset.bytes);
               lValue = (T)lFormater.Deserialize(lReadAssetFileStream);

               // Close the read file stream
               lReadAssetFileStream.Close();
            }
            else if (Debug.isDebugBuild)
               Trace.TLogWarning(k_tag, "Unable to find the resource : '{0}'.", p_resourceName);
         }
         catch (Exception e)
         {
            if (Debug.isDebugBuild)
            {
               Debug.LogException(e);
               Trace.TLogException(k_tag, "{0}: '{1}' [{2}]", e.Source, e.Message, e.HelpLink);
            }
         }
         return lValue;
      }

      /// <summary>
      /// Serialize the object and return the resulting bytes. 
      /// </summary>
      /// <typeparam name="T">Type of the object to serialize.</typeparam>
      /// <param name="p_serializableObject">The object to serialize</param>
      /// <returns>The output result.</returns>
      public static byte[] SerializeObject<T>(T p_serializableObject)
      {
         System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
         byte[] array;
         using (MemoryStream ms = new MemoryStream())
         {
            formatter.Serialize(ms, p_serializableObject);
            // ToArray returns a copy, so the bytes stay valid after the stream is disposed.
            array = ms.ToArray();
         }
         return array;
      }

      /// <summary>
      /// Serialize the object and return the result as a base64 string. 
      /// </summary>
      /// <typeparam name="T">Type of the object to serialize.</typeparam>
      /// <param name="p_serializableObject">The object to serialize</param>
      /// <returns>The output result.</returns>
      public static string SerializeObjectToString<T>(T p_serializableObject)
      {
         // Pairs with DeserializeFromString. Base64 uses 4 characters per 3 bytes, rounded up,
         // e.g. 30 bytes give 40 characters.
         return Convert.ToBase64String(SerializeObject<T>(p_serializableObject));
      }
      #endregion
      #endregion
   }
}

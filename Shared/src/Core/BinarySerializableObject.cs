/*
 * Base for objects that persist themselves to one file with BinaryFormatter. A subclass supplies,
 * through the two delegates, the object to write and the setter for what was read. It also sets
 * filePath, which is static and so shared by every subclass. Saves and loads on one instance are
 * serialized by that instance's lock.
 */
using System;

namespace Shared.Core
{
    public class BinarySerializableObject
    {
        protected object fileAccessLockObject = new object();

        protected Func<Object> GetObjectForSerialization;
        protected Action<Object> SetObjectAfterDeserialization;
        protected static string filePath;

        protected void SaveToFile()
        {
            lock (fileAccessLockObject)
            {
                // FileMode.Create truncates an existing file, so each save replaces the whole
                // content.
                using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(stream, GetObjectForSerialization());
                }
            }
        }

        protected void LoadFromFile()
        {
            lock (fileAccessLockObject)
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                if (System.IO.File.Exists(filePath))
                {
                    using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                    {
                        // A missing or empty file leaves the current state untouched, and the
                        // setter is not called.
                        if (stream.Length > 0)
                        {
                            SetObjectAfterDeserialization(formatter.Deserialize(stream));
                        }
                    }
                }
            }
        }
    }
}

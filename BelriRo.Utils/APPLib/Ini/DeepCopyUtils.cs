/*
 * Clones an object graph by serializing it with BinaryFormatter into memory and deserializing it
 * back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BelriRo.Utils.APPLib.Ini
{
    public static class DeepCopyUtils
    {
        public static object DeepCopy(object obj)
        {
            var bf = new BinaryFormatter();

            try
            {
                using (var ms = new MemoryStream())
                {
                    // Every object in the graph must be serializable; that or any other exception
                    // makes the method return null, so callers cannot tell failure from a null
                    // input.
                    bf.Serialize(ms, obj);
                    // Rewinds the stream so Deserialize reads from the start of what was just
                    // written.
                    ms.Position = 0;
                    return bf.Deserialize(ms);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}

using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace StarSharp
{
    public static class Utils
    {
        /// <summary>
        /// Reads the list of T that XmlSerializer wrote into the TextAsset name under Resources.
        /// </summary>
        public static List<T> LoadXML<T>(string name)
        {
            var asset = Resources.Load<TextAsset>(name);
            var serializer = new XmlSerializer(typeof(List<T>));
            return (List<T>)serializer.Deserialize(new MemoryStream(asset.bytes));
        }
    }
}

using System.Collections;
using System.Collections.Generic;

namespace JA.Framework.Resources.Utils
{
    public static class Collections
    {
        /// <summary>Copies every item of source into a new list, cast to T.</summary>
        public static List<T> CopyTransform<T>(IList source)
        {
            List<T> result = new List<T>();
            foreach (object item in source)
                result.Add((T)item);
            return result;
        }
    }

    public static class StringTypeCast
    {
        /// <summary>The kind of text a control holds.</summary>
        public enum EnumTypeValue { String, StringVarChar, RemoteString, NormalText, Text }
    }
}

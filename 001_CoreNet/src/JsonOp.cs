/*
 * Converts objects to and from JSON text with Newtonsoft.Json using default settings. ObjToFile
 * and FileToObj reuse ToText and ToObj and move the text through TextFileOp.
 */
using System;
using Newtonsoft.Json;
using CoreSYS;
using System.Runtime.CompilerServices;

namespace CoreNet
{
    public static class JsonOp
    {
        #region -----Methods-----


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToObj<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToText(object obj)
        {
            return (string)JsonConvert.SerializeObject(obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ObjToFile(object obj, string file)
        {
            TextFileOp textFile = default(TextFileOp);
            try
            {
                // Serializing first means an object that cannot be serialized fails before the
                // file is opened.
                string text = ToText(obj);
                textFile = new TextFileOp(file, true);
                textFile.Write(ref text);

                textFile.Close();
                return true;
            }
            catch (Exception)
            {
                // Any exception from serializing, opening or writing becomes false.
                return false;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FileToObj<T>(string file)
        {
            TextFileOp textFile = new TextFileOp(file, false);
            string text = textFile.ReadAll<string>();
            textFile.Close();
            return ToObj<T>(text);
        }

        #endregion

    }
}

/*
 * Fills a PldInfo subtype from a file by reflection: every property carrying a PldFieldAttribute
 * gets the trimmed ASCII text at that attribute's offset and length. The full path is stored in
 * FileName before any field is read. A null or empty path, a missing file, an empty file or a
 * field starting past the end throws.
 */
using System;
using System.IO;

namespace bqc
{
    internal sealed class PldReader
    {
        static PldReader() { }
        private PldReader() { }

        /// <summary>
        /// T needs a public parameterless constructor; the new object is filled through the
        /// overload below.
        /// </summary>
        public static T Read<T>(string source) where T : PldInfo, new()
        {
            T info = new T();
            Read(source, info);
            return info;
        }

        public static void Read<T>(string source, T target) where T : PldInfo
        {
            if (string.IsNullOrEmpty(source)) throw new ArgumentException("Target required to get PLD pickup info");
            FileInfo pldFileInfo = new FileInfo(source);
            if (!pldFileInfo.Exists) throw new FileNotFoundException("Missing PLD file", source);

            using (FileStream destinationFile = pldFileInfo.Open(FileMode.Open, FileAccess.Read))
            {
                target.FileName = pldFileInfo.FullName;
                try
                {
                    if (destinationFile.Length == 0) throw new InvalidDataException("Pickup info cannot be read");

                    // Only public properties are seen, and each one marked must be a settable
                    // string, since the trimmed text is assigned to it directly.
                    foreach (var pi in typeof(T).GetProperties())
                    {
                        foreach (var a in pi.GetCustomAttributes(true))
                        {
                            var attr = a as PldFieldAttribute;
                            if (null != attr)
                            {
                                //throw exception if the pld file is not having enough length defined in attribute.
                                if (attr.Start > destinationFile.Length) throw new InvalidOperationException("PLD file is incomplete or not valid");

                                byte[] buffer = new byte[attr.Length];
                                // Each field seeks from the start of the file, so property order
                                // does not matter and fields may overlap.
                                destinationFile.Seek(attr.Start, SeekOrigin.Begin);
                                destinationFile.Read(buffer, 0, buffer.Length);

                                string targetValue = System.Text.Encoding.ASCII.GetString(buffer);
                                pi.SetValue(target, targetValue.Trim(), null);
                            }
                        }
                    }
                }
                finally
                {
                    destinationFile.Close();
                }
            }
        }

    }
}

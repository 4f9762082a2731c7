/*
 * Keeps one static map from integer module keys to module names, shared by all callers through
 * Module. Init refills it from a base64 string holding a binary-serialized DataTable with M_KEY
 * and M_MODULE columns, while Init2 refills it from a fixed built-in table. Each init clears the
 * map first, so the last call wins and entries from the two sources never mix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;

namespace Melralia.ERPiU.DDMS
{
    class UNewModuleInfo
    {
        /// <summary>
        /// Created once by the static constructor and never replaced, so the reference handed out
        /// by Module stays valid across every refill.
        /// </summary>
        static Dictionary<int, string> _module;

        static UNewModuleInfo()
        {
            _module = new Dictionary<int, string>();
        }

        public static void Init(string base64)
        {
            if (_module.Count > 0) _module.Clear();

            // Invalid base64 throws FormatException here, after the map has already been cleared,
            // which leaves it empty.
            byte[] byteArray = Convert.FromBase64String(base64);



            DataTable dt = null;
            using (MemoryStream ms = new MemoryStream(byteArray))
            {
                ms.Position = 0;

                BinaryFormatter b = new BinaryFormatter();
                // BinaryFormatter rebuilds whatever object graph the bytes describe; the as cast
                // yields null when the root object is not a DataTable.
                dt = b.Deserialize(ms) as DataTable;
                dt.RemotingFormat = SerializationFormat.Binary;
            }

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // M_KEY is unboxed directly as Int32, so a column of another numeric type such
                    // as Int64 or decimal throws InvalidCastException; a repeated key overwrites
                    // the earlier name.
                    _module[(System.Int32)dr["M_KEY"]] = dr["M_MODULE"].ToString();
                }

                // The table only carries the data; its rows are already copied into the map as
                // strings, so it is cleared and disposed right away.
                dt.Clear();
                dt.Dispose();
            }
        }

        public static void Init2()
        {
            if (_module.Count > 0) _module.Clear();

            // Keys 0 to 3 hold single English codes rather than underscore-joined combinations;
            // the rest come in blocks (10s, 20s, 30s and 40s, 50s and 60s, 70s), each block
            // listing combinations that begin with the same first module.
            _module[(System.Int32)00] = "NONE";
            _module[(System.Int32)01] = "ENDDATE";
            _module[(System.Int32)02] = "NOTTAXNO";
            _module[(System.Int32)03] = "NOTPRODNO";

            _module[(System.Int32)10] = "회계";
            _module[(System.Int32)11] = "회계_인사";
            _module[(System.Int32)12] = "회계_인사_제조";
            _module[(System.Int32)13] = "회계_인사_제조_원가";
            _module[(System.Int32)14] = "회계_인사_제조_원가_AS";
            _module[(System.Int32)15] = "회계_인사_제조_원가_EIS";
            _module[(System.Int32)16] = "회계_인사_제조_AS_EIS";
            _module[(System.Int32)17] = "회계_인사_제조_원가_AS_EIS";


            _module[(System.Int32)20] = "인사";
            _module[(System.Int32)21] = "인사_제조";
            _module[(System.Int32)22] = "인사_제조_원가";
            _module[(System.Int32)23] = "인사_제조_원가_AS";
            _module[(System.Int32)24] = "인사_제조_원가_EIS";
            _module[(System.Int32)25] = "인사_제조_AS_EIS";
            _module[(System.Int32)26] = "인사_제조_원가_AS_EIS";

            _module[(System.Int32)30] = "제조";
            _module[(System.Int32)31] = "제조_회계";
            _module[(System.Int32)32] = "제조_회계_원가";
            _module[(System.Int32)33] = "제조_회계_AS";

            _module[(System.Int32)34] = "제조_회계_EIS";
            _module[(System.Int32)35] = "제조_회계_AS_EIS";
            _module[(System.Int32)36] = "제조_회계_원가_AS";
            _module[(System.Int32)37] = "제조_회계_원가_EIS";
            _module[(System.Int32)38] = "제조_회계_원가_AS_EIS";

            _module[(System.Int32)40] = "제조_EIS";
            _module[(System.Int32)41] = "제조_AS";
            _module[(System.Int32)42] = "제조_EIS_AS";
            _module[(System.Int32)43] = "제조_원가";
            _module[(System.Int32)44] = "제조_원가_AS";
            _module[(System.Int32)45] = "제조_원가_EIS";
            _module[(System.Int32)46] = "제조_원가_AS_EIS";

            _module[(System.Int32)50] = "연결";
            _module[(System.Int32)51] = "연결_회계";
            _module[(System.Int32)52] = "연결_인사";
            _module[(System.Int32)53] = "연결_제조";
            _module[(System.Int32)54] = "연결_원가";
            _module[(System.Int32)55] = "연결_회계_인사";
            _module[(System.Int32)56] = "연결_회계_제조";
            _module[(System.Int32)57] = "연결_회계_원가";
            _module[(System.Int32)58] = "연결_인사_제조";
            _module[(System.Int32)59] = "연결_인사_원가";
            _module[(System.Int32)60] = "연결_제조_원가";
            _module[(System.Int32)61] = "연결_회계_인사_제조";
            _module[(System.Int32)62] = "연결_회계_제조_원가";
            _module[(System.Int32)63] = "연결_회계_인사_원가";
            _module[(System.Int32)64] = "연결_인사_제조_원가";
            _module[(System.Int32)65] = "연결_회계_인사_제조_원가";
            _module[(System.Int32)66] = "연결_회계_인사_제조_원가_AS";
            _module[(System.Int32)67] = "연결_회계_인사_제조_원가_EIS";
            _module[(System.Int32)68] = "연결_회계_인사_제조_원가_AS_EIS";

            _module[(System.Int32)70] = "규격형";
            _module[(System.Int32)71] = "규격형_회계";
            _module[(System.Int32)72] = "규격형_인사";
            _module[(System.Int32)73] = "규격형_회계_인사";
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see later Init or Init2 refills and
        /// can change the shared map directly.
        /// </summary>
        public static Dictionary<int, string> Module
        {
            get
            {
                return _module;
            }
        }
    }
}

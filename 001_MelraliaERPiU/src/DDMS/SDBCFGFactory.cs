/*
 * Flattens the first table's module rows into three concatenated static strings and copies the
 * first row's G_TAXREG value, in one pass.
 */
using System;
using System.Data;

namespace Melralia.ERPiU.DDMS
{
    class SDBCFGFactory
    {
        public static string MOD_CNT { get; private set; }
        public static string MOD_CNT_ENC { get; private set; }
        public static string MOD_DT { get; private set; }
        public static string G_TAXREG { get; private set; }

        public static void InitializeComponent(DataSet ds)
        {
            string modP = string.Empty;
            string modCnt = string.Empty;
            string modDt = string.Empty;
            string keylocks = string.Empty;
            string serials_e = string.Empty;

            DataTable tableFileSVN = ds.Tables[0];
            int modCount2 = tableFileSVN.Rows.Count;

            string sServertime = ds.Tables[1].Rows[0]["SERVERTIME"].ToString();
            DateTime dtServertime = DateTime.Parse(sServertime);

            bool FLG_KEYLOCK_CHECK = false;

            if (tableFileSVN.Rows.Count > 0 && tableFileSVN.Columns.Contains("G_TAXREG")) G_TAXREG = tableFileSVN.Rows[0]["G_TAXREG"].ToString();
            else G_TAXREG = string.Empty;
            foreach (DataRow dr in tableFileSVN.Rows)
            {
                FLG_KEYLOCK_CHECK = FLG_KEYLOCK_CHECK || dr["KEYLOCK_FG"].ToString() == "Y";
                string p = dr["U_MAP_MODULE"].ToString();
                modP += p;
                modCnt += string.Format("{0:00#}", Convert.ToInt32(dr["QTY"] == DBNull.Value || dr["QTY"] == null ? 0 : dr["QTY"]));
                modDt += dr["TOSP_ED_DT"].ToString();

                keylocks += dr["KEYLOCK_YN"].ToString();
                serials_e += dr["C_SERIAL_E"].ToString();
            }

            MOD_CNT = string.Concat(FLG_KEYLOCK_CHECK ? "Y" : "N", modCount2, modP, modCnt);
            MOD_CNT_ENC = string.Concat(modCount2, modP, modCnt, serials_e, keylocks);
            MOD_DT = string.Concat(modCount2, modP, modDt);
        }
    }
}

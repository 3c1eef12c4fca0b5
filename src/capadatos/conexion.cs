/*
 * Runs every read and insert of the data layer against SQLite. f_con_abrir maps a company name to
 * an open connection. f_dtt_consultar and f_int_insertar each open their own connection through it
 * and dispose it before returning, so no connection outlives one call. f_drw_registro narrows a
 * select on the default company to its first row.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace capadatos
{
    public static class conexion
    {
        public static SqliteConnection f_con_abrir(String p_str_empresa)
        {
            // Null or empty means the appSettings company. The name must match a connectionStrings
            // entry; otherwise the indexer gives null and reading ConnectionString throws.
            if (String.IsNullOrEmpty(p_str_empresa))
            {
                p_str_empresa = ConfigurationManager.AppSettings["empresa"];
            }
            SqliteConnection l_con = new SqliteConnection(ConfigurationManager.ConnectionStrings[p_str_empresa].ConnectionString);
            l_con.Open();
            return l_con;
        }

        public static DataTable f_dtt_consultar(String p_str_fuente, String p_str_filtro, String p_str_orden, String p_str_campos, String p_str_empresa)
        {
            // Empty fields select every column. For example, source gen_impuesto with filter id=3
            // and no order gives select * from gen_impuesto where id=3.
            String l_str_sql = "select " + (String.IsNullOrEmpty(p_str_campos) ? "*" : p_str_campos) + " from " + p_str_fuente;
            if (!String.IsNullOrEmpty(p_str_filtro))
            {
                l_str_sql += " where " + p_str_filtro;
            }
            if (!String.IsNullOrEmpty(p_str_orden))
            {
                l_str_sql += " order by " + p_str_orden;
            }
            DataTable l_dtt = new DataTable();
            using (SqliteConnection l_con = f_con_abrir(p_str_empresa))
            {
                new SqliteDataAdapter(l_str_sql, l_con).Fill(l_dtt);
            }
            return l_dtt;
        }

        public static DataRow f_drw_registro(String p_str_tabla, String p_str_filtro)
        {
            DataTable l_dtt = f_dtt_consultar(p_str_tabla, p_str_filtro, "", "", "");
            // With no order by, several matches return whichever row SQLite yields first. No match
            // gives null.
            return l_dtt.Rows.Count > 0 ? l_dtt.Rows[0] : null;
        }

        public static Int32 f_int_insertar(String p_str_tabla, Hashtable p_hst_campos, String p_str_empresa)
        {
            using (SqliteConnection l_con = f_con_abrir(p_str_empresa))
            {
                SqliteCommand l_cmd = l_con.CreateCommand();
                String l_str_campos = "";
                String l_str_valores = "";
                foreach (DictionaryEntry l_ent in p_hst_campos)
                {
                    // The column list and the placeholder list grow in the same loop, so they stay
                    // aligned whatever order the Hashtable enumerates its keys in.
                    l_str_campos += (l_str_campos == "" ? "" : ",") + l_ent.Key;
                    l_str_valores += (l_str_valores == "" ? "@" : ",@") + l_ent.Key;
                    l_cmd.Parameters.AddWithValue("@" + l_ent.Key, l_ent.Value);
                }
                l_cmd.CommandText = "insert into " + p_str_tabla + " (" + l_str_campos + ") values (" + l_str_valores + "); select last_insert_rowid()";
                // last_insert_rowid runs on the same connection as the insert, so it returns that
                // insert's rowid. Convert.ToInt32 throws for a rowid above Int32.MaxValue.
                return Convert.ToInt32(l_cmd.ExecuteScalar());
            }
        }
    }
}

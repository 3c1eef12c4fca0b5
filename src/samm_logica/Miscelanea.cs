/*
 * Joins one column of a table into a delimited string, and tests whether text parses as a number.
 */
using System;
using System.Data;

namespace samm_logica
{
    public static class Miscelanea
    {
        public static String f_str_campoToComas(DataTable p_dtt_tabla, String p_str_campo, String p_str_separador)
        {
            String[] l_arr_valores = new String[p_dtt_tabla.Rows.Count];
            for (Int32 l_int_fila = 0; l_int_fila < l_arr_valores.Length; l_int_fila++)
            {
                l_arr_valores[l_int_fila] = Convert.ToString(p_dtt_tabla.Rows[l_int_fila][p_str_campo]);
            }
            // Rows keep their order. An empty table gives an empty string, and a DBNull cell gives
            // an empty entry.
            return String.Join(p_str_separador, l_arr_valores);
        }

        public static Boolean EsNumero(String p_str_valor)
        {
            Double l_dbl_valor;
            // Parsing uses the current culture, so whether 1,5 parses depends on it. Empty or null
            // text gives false.
            return Double.TryParse(p_str_valor, out l_dbl_valor);
        }
    }
}

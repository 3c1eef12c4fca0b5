/*
 * Queries the view_ter_tercero_listaprecio view, forwarding filter, order, columns and company to
 * conexion.f_dtt_consultar. Empty strings omit those clauses.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public static class ter_tercero_listaprecio
    {
        public static DataTable f_dttter_tercero_listaprecios(String p_str_filtro, String p_str_orden, String p_str_campos, String p_str_empresa)
        {
            return conexion.f_dtt_consultar("view_ter_tercero_listaprecio", p_str_filtro, p_str_orden, p_str_campos, p_str_empresa);
        }
    }
}

/*
 * Queries the cat_catalogo_listaPrecio table, forwarding filter, order, columns and company to
 * conexion.f_dtt_consultar. Empty arguments drop those clauses.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public static class cat_catalogo_listaPrecio
    {
        public static DataTable f_dttcat_catalogo_listaPrecios(String p_str_filtro, String p_str_orden, String p_str_campos, String p_str_empresa)
        {
            return conexion.f_dtt_consultar("cat_catalogo_listaPrecio", p_str_filtro, p_str_orden, p_str_campos, p_str_empresa);
        }
    }
}

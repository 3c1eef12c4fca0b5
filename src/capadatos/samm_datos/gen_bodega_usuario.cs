/*
 * Queries the gen_bodega_usuario table, handing filter, order, columns and company straight to
 * conexion.f_dtt_consultar.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public static class gen_bodega_usuario
    {
        public static DataTable f_dttgen_bodega_usuarios(String p_str_filtro, String p_str_orden, String p_str_campos, String p_str_empresa)
        {
            return conexion.f_dtt_consultar("gen_bodega_usuario", p_str_filtro, p_str_orden, p_str_campos, p_str_empresa);
        }
    }
}

/*
 * Loads one catalog row by id from the default company into public fields. a_int_id_tipoCatalogo
 * then follows the subtype id to cat_subtipoCatalogo to reach the catalog type.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class cat_catalogo
    {
        public Int32 a_int_id;
        public Int32 a_int_id_subtipoCatalogo;
        public Int32 a_int_id_impuesto;
        public String a_str_catalogo;
        public String a_str_codigoInventario;
        public Double a_dbl_precioVenta;

        public cat_catalogo(Int32 p_int_id, Int32 p_int_usuario)
        {
            DataRow l_drw = conexion.f_drw_registro("cat_catalogo", "id=" + p_int_id);
            // When no row matches, every field keeps its default, so a_int_id stays 0. A NULL
            // numeric column makes Convert throw.
            if (l_drw != null)
            {
                a_int_id = p_int_id;
                a_int_id_subtipoCatalogo = Convert.ToInt32(l_drw["id_subtipoCatalogo"]);
                a_int_id_impuesto = Convert.ToInt32(l_drw["id_impuesto"]);
                a_str_catalogo = Convert.ToString(l_drw["catalogo"]);
                a_str_codigoInventario = Convert.ToString(l_drw["codigoInventario"]);
                a_dbl_precioVenta = Convert.ToDouble(l_drw["precioVenta"]);
            }
        }

        public Int32 a_int_id_tipoCatalogo()
        {
            DataRow l_drw = conexion.f_drw_registro("cat_subtipoCatalogo", "id=" + a_int_id_subtipoCatalogo);
            // Gives 0 when the subtype row is missing. Each call queries the database again.
            return l_drw == null ? 0 : Convert.ToInt32(l_drw["id_tipoCatalogo"]);
        }
    }
}

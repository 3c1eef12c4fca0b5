/*
 * Loads a tax rate by id from the default company into a_dbl_valor, which stays 0 when no row
 * matches.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class gen_impuesto
    {
        public Double a_dbl_valor;

        public gen_impuesto(Int32 p_int_id)
        {
            DataRow l_drw = conexion.f_drw_registro("gen_impuesto", "id=" + p_int_id);
            if (l_drw != null)
            {
                a_dbl_valor = Convert.ToDouble(l_drw["valor"]);
            }
        }
    }
}

/*
 * Loads a price list by id from the default company: its currency and whether it is for purchases.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class cat_listaPrecio
    {
        public Int32 a_int_id;
        public Int32 a_int_id_moneda;
        public Boolean a_bol_paraCompra;

        public cat_listaPrecio(Int32 p_int_id, Int32 p_int_usuario)
        {
            DataRow l_drw = conexion.f_drw_registro("cat_listaPrecio", "id=" + p_int_id);
            // A missing row leaves a_int_id at 0 and paraCompra false. A numeric paraCompra
            // converts to true when it is nonzero.
            if (l_drw != null)
            {
                a_int_id = p_int_id;
                a_int_id_moneda = Convert.ToInt32(l_drw["id_moneda"]);
                a_bol_paraCompra = Convert.ToBoolean(l_drw["paraCompra"]);
            }
        }
    }
}

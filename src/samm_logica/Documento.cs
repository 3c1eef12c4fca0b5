/*
 * Counts whether a document is active, and validates then inserts a document item.
 */
using System;
using capadatos;
using capadatos.samm_datos;

namespace samm_logica
{
    public static class Documento
    {
        public static Double f_dbl_DocHabilitados(Int32 p_int_idDocumento, String p_str_licencia, String p_str_empresa, Int32 p_int_usuario)
        {
            // count(*) with an id filter returns one row: 1 when the document is active and 0 when
            // it is inactive or missing, returned as a Double.
            return Convert.ToDouble(conexion.f_dtt_consultar("doc_documento", "active=1 and id=" + p_int_idDocumento, "", "count(*)", p_str_empresa).Rows[0][0]);
        }

        public static String f_str_guardarItemDocumento(ref doc_itemDocumento p_obj_item, Boolean p_bol_validar, String p_str_licencia, String p_str_empresa, Int32 p_int_usuario)
        {
            // The test "not greater than zero" rejects 0, negatives and NaN alike. Nothing is
            // inserted and a_int_id stays 0.
            if (p_bol_validar && !(p_obj_item.a_dbl_cantidadPlaneado > 0))
            {
                return "cantidadInvalida";
            }
            p_obj_item.s_insertar(p_str_empresa);
            return "";
        }
    }
}

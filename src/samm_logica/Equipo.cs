/*
 * Checks whether equipment has an active contract covering today, and returns the matching
 * contract rows through the ref table.
 */
using System;
using System.Data;
using capadatos;
using capadatos.samm_datos;

namespace samm_logica
{
    public static class Equipo
    {
        public static Boolean f_bln_enContrato(equ_equipo p_obj_equipo, ref DataTable p_dtt_contrato)
        {
            // date('now','localtime') is YYYY-MM-DD text, so stored dates compare as strings in
            // that form. Both bounds are inclusive.
            p_dtt_contrato = conexion.f_dtt_consultar("con_contrato_equipo", "active=1 and id_equipo=" + p_obj_equipo.a_int_id + " and fechaInicio <= date('now', 'localtime') and fechaFin >= date('now', 'localtime')", "", "", "");
            return p_dtt_contrato.Rows.Count > 0;
        }
    }
}

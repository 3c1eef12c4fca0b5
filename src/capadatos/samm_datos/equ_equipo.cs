/*
 * Keeps the requested id only when the equipment row exists in the default company; otherwise
 * a_int_id stays 0.
 */
using System;

namespace capadatos.samm_datos
{
    public class equ_equipo
    {
        public Int32 a_int_id;

        public equ_equipo(Int32 p_int_id, Int32 p_int_usuario)
        {
            if (conexion.f_drw_registro("equ_equipo", "id=" + p_int_id) != null)
            {
                a_int_id = p_int_id;
            }
        }
    }
}

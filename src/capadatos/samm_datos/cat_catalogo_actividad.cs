/*
 * Reads the estimated duration from the activity row whose id_catalogo matches. With no such row
 * it stays 0; with several, only the first counts.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class cat_catalogo_actividad
    {
        public Double a_dbl_duracionEstimada;

        public cat_catalogo_actividad(Int32 p_int_idCatalogo, Int32 p_int_usuario)
        {
            DataRow l_drw = conexion.f_drw_registro("cat_catalogo_actividad", "id_catalogo=" + p_int_idCatalogo);
            if (l_drw != null)
            {
                a_dbl_duracionEstimada = Convert.ToDouble(l_drw["duracionEstimada"]);
            }
        }
    }
}

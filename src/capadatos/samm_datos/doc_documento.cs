/*
 * Loads a document row by id from the default company. It derives the document type by loading the
 * doc_subtipoDocumento row that its subtype id points to.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class doc_documento
    {
        public Int32 a_int_id;
        public String a_str_documento;
        public Int32 a_int_id_subtipoDocumento;
        public Int32 a_int_id_tercero_proveedor;
        public Int32 a_int_id_moneda;
        public Int32 a_int_id_equipo;

        /// <summary>
        /// Same load, passing 0 as the user argument.
        /// </summary>
        public doc_documento(Int32 p_int_id) : this(p_int_id, 0)
        {
        }

        public doc_documento(Int32 p_int_id, Int32 p_int_usuario)
        {
            DataRow l_drw = conexion.f_drw_registro("doc_documento", "id=" + p_int_id);
            // A missing row leaves every field at its default, a_int_id included at 0.
            if (l_drw != null)
            {
                a_int_id = p_int_id;
                a_str_documento = Convert.ToString(l_drw["documento"]);
                a_int_id_subtipoDocumento = Convert.ToInt32(l_drw["id_subtipoDocumento"]);
                a_int_id_tercero_proveedor = Convert.ToInt32(l_drw["id_tercero_proveedor"]);
                a_int_id_moneda = Convert.ToInt32(l_drw["id_moneda"]);
                a_int_id_equipo = Convert.ToInt32(l_drw["id_equipo"]);
            }
        }

        public Int32 a_int_id_tipodocumento()
        {
            // Gives 0 when the subtype row is missing. FormularioDocumento still casts that 0 to
            // enu_tipoDocumento, whose members are 1 to 3.
            return new doc_subtipoDocumento(a_int_id_subtipoDocumento, 0).a_int_id_tipoDocumento;
        }
    }
}

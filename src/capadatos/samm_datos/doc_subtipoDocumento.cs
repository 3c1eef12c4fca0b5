/*
 * Loads a document subtype by id from the default company: its name, its document type id and the
 * valUrgente flag.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    public class doc_subtipoDocumento
    {
        public String a_str_subtipoDocumento;
        public Int32 a_int_id_tipoDocumento;
        public Boolean a_bol_valUrgente;

        public doc_subtipoDocumento(Int32 p_int_id, Int32 p_int_usuario)
        {
            DataRow l_drw = conexion.f_drw_registro("doc_subtipoDocumento", "id=" + p_int_id);
            // A missing row leaves the name null, the type id 0 and the flag false. That 0 is what
            // doc_documento.a_int_id_tipodocumento then returns.
            if (l_drw != null)
            {
                a_str_subtipoDocumento = Convert.ToString(l_drw["subtipoDocumento"]);
                a_int_id_tipoDocumento = Convert.ToInt32(l_drw["id_tipoDocumento"]);
                a_bol_valUrgente = Convert.ToBoolean(l_drw["valUrgente"]);
            }
        }
    }
}

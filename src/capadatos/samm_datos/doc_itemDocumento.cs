/*
 * Holds one document item. Callers fill its fields and then call s_insertar, which maps each field
 * to its column and stores the generated id back in a_int_id. f_dttdoc_itemDocumentos reads items
 * through view_doc_itemdocumento, which the tests expect to also return codigoInventario and
 * valorTotal.
 */
using System;
using System.Collections;
using System.Data;

namespace capadatos.samm_datos
{
    public class doc_itemDocumento
    {
        public Int32 a_int_id;
        public Int32 a_int_id_documento;
        public Int32 a_int_id_catalogo;
        public Int32 a_int_id_bodega;
        public Int32 a_int_id_itemDocumento_superior;
        public String a_str_itemDocumento;
        public Double a_dbl_cantidadPlaneado;
        public Double a_dbl_valorUnitarioPlaneado;
        public Double a_dbl_porcdto;
        public Double a_dbl_porciva;
        public Boolean a_bol_esUrgente;

        /// <summary>
        /// Sets nothing, so every field keeps its default until assigned. An item that was never
        /// saved keeps a_int_id 0.
        /// </summary>
        public doc_itemDocumento(Int32 p_int_usuario)
        {
        }

        public void s_insertar(String p_str_empresa)
        {
            Hashtable l_hst_campos = new Hashtable();
            l_hst_campos["id_documento"] = a_int_id_documento;
            l_hst_campos["id_catalogo"] = a_int_id_catalogo;
            l_hst_campos["id_bodega"] = a_int_id_bodega;
            // An unset bodega or parent item is written as 0, not NULL.
            l_hst_campos["id_itemDocumento_superior"] = a_int_id_itemDocumento_superior;
            l_hst_campos["itemDocumento"] = a_str_itemDocumento;
            l_hst_campos["cantidadPlaneado"] = a_dbl_cantidadPlaneado;
            l_hst_campos["valorUnitarioPlaneado"] = a_dbl_valorUnitarioPlaneado;
            l_hst_campos["porcdto"] = a_dbl_porcdto;
            l_hst_campos["porciva"] = a_dbl_porciva;
            l_hst_campos["esUrgente"] = a_bol_esUrgente;
            // Each call inserts a new row. Calling twice leaves two rows, with a_int_id naming the
            // second.
            a_int_id = conexion.f_int_insertar("doc_itemDocumento", l_hst_campos, p_str_empresa);
        }

        public static DataTable f_dttdoc_itemDocumentos(String p_str_filtro, String p_str_orden, String p_str_campos, String p_str_empresa)
        {
            return conexion.f_dtt_consultar("view_doc_itemdocumento", p_str_filtro, p_str_orden, p_str_campos, p_str_empresa);
        }
    }
}

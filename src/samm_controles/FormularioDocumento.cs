/*
 * Serves as the base page for document forms. On every load it reads the document id from the d
 * query parameter and loads that document and its type. It also collects inventory rows for the
 * inventory-affecting catalogs already used in the document's items. All of this happens before
 * the Load event reaches the derived page. f_tbl_Informacion builds a summary table from these
 * fields, and f_bol_consumirSincronizador posts item ids to the URL in appSettings
 * urlSincronizador.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Net;
using System.Web.UI;
using System.Web.UI.WebControls;
using capadatos.samm_datos;

namespace samm_controles
{
    public class FormularioDocumento : Page
    {
        public Int32 a_int_idDocumento;
        public doc_documento a_obj_documento;
        public enu_tipoDocumento m_enu_tipoDocumento;
        public DataTable a_dtt_inventarioCatalogo;

        protected override void OnLoad(EventArgs e)
        {
            // A missing d parameter converts to 0, which loads no document.
            a_int_idDocumento = Convert.ToInt32(Request.QueryString["d"]);
            a_obj_documento = new doc_documento(a_int_idDocumento, web.f_int_usuarioActual());
            m_enu_tipoDocumento = (enu_tipoDocumento)a_obj_documento.a_int_id_tipodocumento();
            // Order "1" sorts by the first selected column, id_catalogo. The table is read only
            // here, so items added later in the same request are absent from it.
            a_dtt_inventarioCatalogo = cat_catalogo_bodega.f_dttcat_catalogo_bodegas("cat_catalogo_id_subtipocatalogo in (select id from view_cat_subtipoCatalogo where cat_tipocatalogo_afectaInventario=1) and id_catalogo in (select id_catalogo from view_doc_itemdocumento where id_documento=" + a_int_idDocumento + ")", "1", "id_catalogo,id_bodega, existencia", web.f_str_empresaActual("cat_catalogo_bodega"));
            // Called last so that the derived page's Load handlers already see the fields set
            // above.
            base.OnLoad(e);
        }

        public Table f_tbl_Informacion()
        {
            Table l_tbl_informacion = new Table();
            s_agregarFila(l_tbl_informacion, "Id", a_int_idDocumento.ToString());
            s_agregarFila(l_tbl_informacion, "Documento", a_obj_documento.a_str_documento);
            s_agregarFila(l_tbl_informacion, "Subtipo", new doc_subtipoDocumento(a_obj_documento.a_int_id_subtipoDocumento, web.f_int_usuarioActual()).a_str_subtipoDocumento);
            return l_tbl_informacion;
        }

        private void s_agregarFila(Table p_tbl_tabla, String p_str_etiqueta, String p_str_valor)
        {
            TableRow l_tbr_fila = new TableRow();
            foreach (String l_str_texto in new String[] { p_str_etiqueta, p_str_valor })
            {
                TableCell l_tbc_celda = new TableCell();
                l_tbc_celda.Text = l_str_texto;
                l_tbr_fila.Cells.Add(l_tbc_celda);
            }
            p_tbl_tabla.Rows.Add(l_tbr_fila);
        }

        public Boolean f_bol_consumirSincronizador(ArrayList p_lst_ids, ref String p_str_error)
        {
            try
            {
                p_str_error = new WebClient().UploadString(ConfigurationManager.AppSettings["urlSincronizador"], String.Join(",", p_lst_ids.ToArray()));
            }
            catch (WebException l_exc)
            {
                p_str_error = l_exc.Message;
            }
            // Success means the service answered with an empty body. For example, ids 4 and 7 are
            // posted as "4,7". Any body text, or a WebException message, becomes the error.
            return p_str_error == "";
        }
    }
}

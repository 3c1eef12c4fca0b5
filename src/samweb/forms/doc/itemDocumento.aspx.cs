/*
 * Turns catalog entries picked by the user into saved items of the current document, and shows
 * those items with their warehouse stock and a running total. The add button calls
 * s_seleccionaCatalogo, which reads the id list from whichever search control is visible. On the
 * first pick of a list it may show a history grid of other documents that use those catalogs
 * instead of adding anything. Otherwise it builds one item per id, with quantity, warehouse,
 * parent item, price, tax and supplier discount, and saves each one. Items that saved are sent to
 * the synchronizer, then the grid is rebuilt using the stock table in a_dtt_inventarioCatalogo,
 * and the search controls are cleared. The ids already checked for history are kept in ViewState
 * between postbacks.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using samm_controles;
using capadatos;
using capadatos.samm_datos;
using samm_logica;
using System.Web.UI.WebControls.WebParts;
using reportes;
using controles;

namespace samm_web
{
    public partial class forms_doc_itemDocumento : FormularioDocumento
    {
        /// <summary>
        /// Entry point of the add button. The outer test splits on whether any id was selected, and
        /// the inner test on whether the document is enabled for changes. Only the enabled path
        /// runs the history check first. Every path that saves items collects their new ids so that
        /// the synchronizer can be called once, after the loop.
        /// </summary>
        public void s_seleccionaCatalogo()
        {

            // Stays false unless the history grid was shown for a single catalog id. In that case
            // the main catalog search keeps its selection, so the next click adds that same
            // catalog.
            Boolean l_bol_deseleccionarCatalogo = false;
            
            // Stays 0 when the user has no active warehouse row, and every new item then gets
            // warehouse 0.
            Int32 l_int_idBodega = 0;

            // A comma-separated list of catalog ids, such as "12,40", or an empty string when no
            // search control is visible.
            string l_str_idCatalogo = f_str_catalogoSeleccionado();
            // Only the first returned row is used. If the user has several active warehouses, the
            // order of the rows decides which one the new items get.
            DataTable l_dtt_bodega = gen_bodega_usuario.f_dttgen_bodega_usuarios("active=1 and id_usuario=" + web.f_int_usuarioActual().ToString(), "", "id,id_bodega,sugerir", web.f_str_empresaActual());
            if (l_dtt_bodega.Rows.Count > 0)
            {
                l_int_idBodega = Convert.ToInt32(l_dtt_bodega.Rows[0]["id_bodega"]);
            }
                
            // Collects the ids of items that saved successfully. It is filled only after
            // f_str_guardarItemDocumento has assigned a_int_id through its ref argument.
            ArrayList l_lst_id_itemDocumento = new ArrayList();
            // An empty selection skips straight to the else branch. The synchronizer, the page
            // reload and the deselect step after this block still run.
            if (!String.IsNullOrEmpty(l_str_idCatalogo))
            {
                   
                    // f_dbl_DocHabilitados returns a number, and Convert.ToBoolean treats any
                    // non-zero value as enabled.
                    if (Convert.ToBoolean(samm_logica.Documento.f_dbl_DocHabilitados(a_int_idDocumento, web.f_str_licencia(true), web.f_str_empresaActual("doc_itemDocumento"), web.f_int_usuarioActual())))
                    {



                        // bln_cargarHistorico returns true only the first time this exact id
                        // string is checked and other documents hold it. In that case nothing is
                        // added on this click.
                        if (bln_cargarHistorico(l_str_idCatalogo))
                        {
                            // The main search keeps its selection only for a single id. For
                            // example, "12" keeps it, but "12,40" contains a comma, so the
                            // selection is cleared.
                            l_bol_deseleccionarCatalogo = !l_str_idCatalogo.Contains(",");
                        }
                        else
                        {
                            // An empty return from the save call means success. The label of added
                            // codes is cleared so it lists only this click's additions.
                            String l_str_retorno = "";
                            lbl_agregaCatalogo.Text = "";

                            if (l_str_idCatalogo != "")
                            {
                                // Each comma-separated piece must parse as an integer, or
                                // Convert.ToInt32 throws. Ids of 0 or less are skipped without a
                                // message.
                                foreach (String l_str_id in l_str_idCatalogo.Split(','))
                                {
                                    Int32 l_int_idCatalogo = Convert.ToInt32(l_str_id);
                                    if (l_int_idCatalogo > 0)
                                    {
                                        // A new item is created for every id, so picking the same
                                        // catalog twice saves two items.
                                        doc_itemDocumento l_obj_documentoItem = new doc_itemDocumento(web.f_int_usuarioActual());
                                        cat_catalogo l_obj_catalogo = new cat_catalogo(l_int_idCatalogo, web.f_int_usuarioActual());
                                        l_obj_documentoItem.a_int_id_catalogo = l_obj_catalogo.a_int_id;

                                        // Catalogs of type id 3 take the estimated duration of
                                        // cat_catalogo_actividad as their planned quantity. All
                                        // other types plan one unit.
                                        if (l_obj_catalogo.a_int_id_tipoCatalogo() == 3)
                                        {
                                            cat_catalogo_actividad l_obj_catalogo_actividad = new cat_catalogo_actividad(l_int_idCatalogo, -1);
                                            l_obj_documentoItem.a_dbl_cantidadPlaneado = l_obj_catalogo_actividad.a_dbl_duracionEstimada;
                                        }
                                        else
                                        {
                                            l_obj_documentoItem.a_dbl_cantidadPlaneado = 1;
                                        }

                                        l_obj_documentoItem.a_int_id_bodega = l_int_idBodega;
                                        l_obj_documentoItem.a_int_id_documento = a_int_idDocumento;
                                        // The parent item is the row currently selected in the
                                        // items grid, or 0 when no row is selected.
                                        l_obj_documentoItem.a_int_id_itemDocumento_superior = f_int_itemSuperior();
                                        // The item text starts as the catalog name. A supplier
                                        // price-list entry with a discount may replace it further
                                        // down.
                                        l_obj_documentoItem.a_str_itemDocumento = l_obj_catalogo.a_str_catalogo;

                                        if ((new doc_documento(a_int_idDocumento)).a_int_id_tipodocumento() == 9) //Si es factura no se guarda como itemestandar
                                        {
                                            l_obj_documentoItem.a_dbl_valorUnitarioPlaneado = l_obj_catalogo.a_dbl_precioVenta;
                                            l_obj_documentoItem.a_dbl_porciva = new gen_impuesto(l_obj_catalogo.a_int_id_impuesto).a_dbl_valor;
                                        }

                                        // The document id is taken from the text after the first
                                        // "d=" in the raw URL, so that text must be only the
                                        // numeric id. This object supplies the subtype, the
                                        // supplier, the currency and the document type for the
                                        // steps below.
                                        doc_documento l_obj_docu = new doc_documento(Convert.ToInt32(Request.RawUrl.Split(new string[] { "d=" }, StringSplitOptions.None)[1]), web.f_int_usuarioActual());
                                        doc_subtipoDocumento l_doc_subtipoDoc = new doc_subtipoDocumento(l_obj_docu.a_int_id_subtipoDocumento, web.f_int_usuarioActual());
                                        // The urgency flag is copied from the document subtype,
                                        // not from the catalog.
                                        l_obj_documentoItem.a_bol_esUrgente = l_doc_subtipoDoc.a_bol_valUrgente;
                                                
                                                // Starts at "0" so the item gets a zero discount
                                                // when no supplier list matches. The inner and outer
                                                // loops also compare against "0" to decide when to
                                                // stop.
                                                String l_str_porcenDtoCatalogo = "0";
                                                String l_str_catalogo_listaPrecio = "";
                                                //Busqueda de porcentaje de descuento por tercero
                                                if (l_obj_docu.a_int_id_tipodocumento() == 7)
                                                {

                                                    // Builds a comma-separated list of the price-list
                                                    // ids linked to the document's supplier in the
                                                    // document's currency. It is filled only for
                                                    // documents of type id 7.
                                                    String l_str_catalogoXListaPreciosProveedor = samm_logica.Miscelanea.f_str_campoToComas(ter_tercero_listaprecio.f_dttter_tercero_listaprecios("active=1 and id_tercero in (" + l_obj_docu.a_int_id_tercero_proveedor + ") and cat_listaPrecio_id_moneda = " + l_obj_docu.a_int_id_moneda, "", "", ""), "id_listaprecio", ",");

                                                    if (!String.IsNullOrEmpty(l_str_catalogoXListaPreciosProveedor))
                                                    {
                                                        foreach (String l_str_listaPreciosProveedor in l_str_catalogoXListaPreciosProveedor.Split(','))
                                                        {
                                                            // Non-numeric pieces of the list are skipped. This
                                                            // keeps an empty piece from reaching
                                                            // Convert.ToInt32.
                                                            if (samm_logica.Miscelanea.EsNumero(l_str_listaPreciosProveedor))
                                                            {
                                                                cat_listaPrecio l_obj_listaPrecio = new cat_listaPrecio(Convert.ToInt32(l_str_listaPreciosProveedor), 1);
                                                                // A list counts only when its currency matches the
                                                                // document's and it is flagged for purchases.
                                                                if (l_obj_listaPrecio.a_int_id_moneda == l_obj_docu.a_int_id_moneda && l_obj_listaPrecio.a_bol_paraCompra)
                                                                {
                                                                    DataTable l_dtt_catalogo_listaPrecioProveedor = cat_catalogo_listaPrecio.f_dttcat_catalogo_listaPrecios("active=1 and id_listaprecio=" + l_obj_listaPrecio.a_int_id + " and id_catalogo =" + l_obj_documentoItem.a_int_id_catalogo, "", "id,porcDto,catalogo_listaPrecio", web.f_str_empresaActual());
                                                                    foreach (DataRow l_drw_catalogo_listaPrecioProveedor in l_dtt_catalogo_listaPrecioProveedor.Rows)
                                                                    {
                                                                        // The first row with a non-null discount above zero
                                                                        // wins, and its price-list text becomes the item's
                                                                        // name.
                                                                        if (!Convert.IsDBNull(l_drw_catalogo_listaPrecioProveedor["porcDto"]) && Convert.ToDouble(l_drw_catalogo_listaPrecioProveedor["porcDto"]) > 0)
                                                                        {
                                                                            l_str_porcenDtoCatalogo = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["porcDto"]);
                                                                            l_str_catalogo_listaPrecio = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["catalogo_listaPrecio"]);
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Stops at the first list that gave a discount. For
                                                            // example, with lists "4,7", where list 4 has no
                                                            // discount and list 7 has 10, the item gets 10 and
                                                            // list 7's text. Lists after 7 are not read.
                                                            if (l_str_porcenDtoCatalogo != "0")
                                                            {
                                                                break;
                                                            }

                                                        }

                                                    }
                                                }
                                                //Finalización codigo descuento por tercero



                                                if (l_str_porcenDtoCatalogo != "")
                                                    l_obj_documentoItem.a_dbl_porcdto = Convert.ToDouble(l_str_porcenDtoCatalogo);

                                                // This text is only set when a positive discount was
                                                // found, so the name changes only together with a
                                                // discount.
                                                if (l_str_catalogo_listaPrecio != "")
                                                    l_obj_documentoItem.a_str_itemDocumento = l_str_catalogo_listaPrecio;

                                                // Saves the item and fills in its a_int_id through
                                                // the ref argument. A non-empty return is a resource
                                                // key for the error message.
                                                l_str_retorno = samm_logica.Documento.f_str_guardarItemDocumento(ref l_obj_documentoItem, true, web.f_str_licencia(true), web.f_str_empresaActual("doc_itemdocumento"), web.f_int_usuarioActual());


                                        // Only saved items are passed to the synchronizer and
                                        // named in the confirmation label.
                                        if (String.IsNullOrEmpty(l_str_retorno))
                                        {
                                            l_lst_id_itemDocumento.Add(l_obj_documentoItem.a_int_id);
                                            // The first success writes the resource message
                                            // followed by the item code, and later successes
                                            // append ", code". For example, codes A1 and B2 give
                                            // "<message>A1, B2".
                                            if (lbl_agregaCatalogo.Text == "")
                                            {
                                                lbl_agregaCatalogo.Text = web.f_str_textoDesdeArchivoRecurso("res_mensajes", "agregaCatalogo") + l_obj_catalogo.a_str_codigoInventario;
                                            }
                                            else
                                            {
                                                lbl_agregaCatalogo.Text = lbl_agregaCatalogo.Text + ", " + l_obj_catalogo.a_str_codigoInventario;
                                            }
                                        }
                                        else
                                        {
                                            // A failure clears the confirmation text, even though
                                            // items saved earlier on this click stay saved. Error
                                            // texts accumulate in lbl_mensaje across ids.
                                            lbl_agregaCatalogo.Text = "";
                                            lbl_mensaje.Text += web.f_str_textoDesdeArchivoRecurso("res_etiquetas_doc", l_str_retorno);
                                        }
                                    }
                                }
                            }
                        }

                    

                }
                    else
                    {
                        // Reached when the document is not enabled for changes. The history check
                        // is skipped, and each id goes through the same build, discount and save
                        // steps as the enabled branch.
                        String l_str_retorno = "";
                            lbl_agregaCatalogo.Text = "";

                            if (l_str_idCatalogo != "")
                            {
                                foreach (String l_str_id in l_str_idCatalogo.Split(','))
                                {
                                    // As in the enabled branch, a piece that is not an integer
                                    // throws, and ids of 0 or less are skipped.
                                    Int32 l_int_idCatalogo = Convert.ToInt32(l_str_id);
                                    if (l_int_idCatalogo > 0)
                                    {
                                        doc_itemDocumento l_obj_documentoItem = new doc_itemDocumento(web.f_int_usuarioActual());
                                        cat_catalogo l_obj_catalogo = new cat_catalogo(l_int_idCatalogo, web.f_int_usuarioActual());
                                        l_obj_documentoItem.a_int_id_catalogo = l_obj_catalogo.a_int_id;

                                        // Type id 3 uses the activity's estimated duration as the
                                        // planned quantity. Other types plan 1.
                                        if (l_obj_catalogo.a_int_id_tipoCatalogo() == 3)
                                        {
                                            cat_catalogo_actividad l_obj_catalogo_actividad = new cat_catalogo_actividad(l_int_idCatalogo, -1);
                                            l_obj_documentoItem.a_dbl_cantidadPlaneado = l_obj_catalogo_actividad.a_dbl_duracionEstimada;
                                        }
                                        else
                                        {
                                            l_obj_documentoItem.a_dbl_cantidadPlaneado = 1;
                                        }

                                        l_obj_documentoItem.a_int_id_bodega = l_int_idBodega;
                                        l_obj_documentoItem.a_int_id_documento = a_int_idDocumento;
                                        l_obj_documentoItem.a_int_id_itemDocumento_superior = f_int_itemSuperior();
                                        l_obj_documentoItem.a_str_itemDocumento = l_obj_catalogo.a_str_catalogo;

                                        // Sale price and tax rate are filled in only for document
                                        // type id 9. Other types leave them at the item's
                                        // defaults.
                                        if ((new doc_documento(a_int_idDocumento)).a_int_id_tipodocumento() == 9) //Si es factura no se guarda como itemestandar
                                        {
                                            l_obj_documentoItem.a_dbl_valorUnitarioPlaneado = l_obj_catalogo.a_dbl_precioVenta;
                                            l_obj_documentoItem.a_dbl_porciva = new gen_impuesto(l_obj_catalogo.a_int_id_impuesto).a_dbl_valor;
                                        }

                                        // The document id comes from the text after "d=" in the
                                        // raw URL, exactly as in the enabled branch.
                                        doc_documento l_obj_docu = new doc_documento(Convert.ToInt32(Request.RawUrl.Split(new string[] { "d=" }, StringSplitOptions.None)[1]), web.f_int_usuarioActual());
                                        doc_subtipoDocumento l_doc_subtipoDoc = new doc_subtipoDocumento(l_obj_docu.a_int_id_subtipoDocumento, web.f_int_usuarioActual());
                                        l_obj_documentoItem.a_bol_esUrgente = l_doc_subtipoDoc.a_bol_valUrgente;


                                        String l_str_porcenDtoCatalogo = "0";
                                        String l_str_catalogo_listaPrecio = "";
                                        //Busqueda de porcentaje de descuento por tercero
                                        if (l_obj_docu.a_int_id_tipodocumento() == 7)
                                        {

                                            // Supplier price lists in the document's currency.
                                            // This is queried only for document type id 7.
                                            String l_str_catalogoXListaPreciosProveedor = samm_logica.Miscelanea.f_str_campoToComas(ter_tercero_listaprecio.f_dttter_tercero_listaprecios("active=1 and id_tercero in (" + l_obj_docu.a_int_id_tercero_proveedor + ") and cat_listaPrecio_id_moneda = " + l_obj_docu.a_int_id_moneda, "", "", ""), "id_listaprecio", ",");

                                            if (!String.IsNullOrEmpty(l_str_catalogoXListaPreciosProveedor))
                                            {
                                                foreach (String l_str_listaPreciosProveedor in l_str_catalogoXListaPreciosProveedor.Split(','))
                                                {
                                                    if (samm_logica.Miscelanea.EsNumero(l_str_listaPreciosProveedor))
                                                    {
                                                        cat_listaPrecio l_obj_listaPrecio = new cat_listaPrecio(Convert.ToInt32(l_str_listaPreciosProveedor), 1);
                                                        // Currency must match and the list must be for
                                                        // purchases before its catalog rows are read.
                                                        if (l_obj_listaPrecio.a_int_id_moneda == l_obj_docu.a_int_id_moneda && l_obj_listaPrecio.a_bol_paraCompra)
                                                        {
                                                            DataTable l_dtt_catalogo_listaPrecioProveedor = cat_catalogo_listaPrecio.f_dttcat_catalogo_listaPrecios("active=1 and id_listaprecio=" + l_obj_listaPrecio.a_int_id + " and id_catalogo =" + l_obj_documentoItem.a_int_id_catalogo, "", "id,porcDto,catalogo_listaPrecio", web.f_str_empresaActual());
                                                            foreach (DataRow l_drw_catalogo_listaPrecioProveedor in l_dtt_catalogo_listaPrecioProveedor.Rows)
                                                            {
                                                                if (!Convert.IsDBNull(l_drw_catalogo_listaPrecioProveedor["porcDto"]) && Convert.ToDouble(l_drw_catalogo_listaPrecioProveedor["porcDto"]) > 0)
                                                                {
                                                                    l_str_porcenDtoCatalogo = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["porcDto"]);
                                                                    l_str_catalogo_listaPrecio = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["catalogo_listaPrecio"]);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Leaves the loop over price lists once one of them
                                                    // gave a positive discount.
                                                    if (l_str_porcenDtoCatalogo != "0")
                                                    {
                                                        break;
                                                    }

                                                }

                                            }
                                        }
                                        //Finalización codigo descuento por tercero



                                        if (l_str_porcenDtoCatalogo != "")
                                            l_obj_documentoItem.a_dbl_porcdto = Convert.ToDouble(l_str_porcenDtoCatalogo);

                                        if (l_str_catalogo_listaPrecio != "")
                                            l_obj_documentoItem.a_str_itemDocumento = l_str_catalogo_listaPrecio;

                                        // A non-empty return is used below as a resource key for
                                        // the error message.
                                        l_str_retorno = samm_logica.Documento.f_str_guardarItemDocumento(ref l_obj_documentoItem, true, web.f_str_licencia(true), web.f_str_empresaActual("doc_itemdocumento"), web.f_int_usuarioActual());


                                        if (String.IsNullOrEmpty(l_str_retorno))
                                        {
                                            // The saved id is collected for the synchronizer call
                                            // after all branches.
                                            l_lst_id_itemDocumento.Add(l_obj_documentoItem.a_int_id);
                                            if (lbl_agregaCatalogo.Text == "")
                                            {
                                                lbl_agregaCatalogo.Text = web.f_str_textoDesdeArchivoRecurso("res_mensajes", "agregaCatalogo") + l_obj_catalogo.a_str_codigoInventario;
                                            }
                                            else
                                            {
                                                lbl_agregaCatalogo.Text = lbl_agregaCatalogo.Text + ", " + l_obj_catalogo.a_str_codigoInventario;
                                            }
                                        }
                                        else
                                        {
                                            // Clears the confirmation text and appends the error
                                            // message, so several failures add up in lbl_mensaje.
                                            lbl_agregaCatalogo.Text = "";
                                            lbl_mensaje.Text += web.f_str_textoDesdeArchivoRecurso("res_etiquetas_doc", l_str_retorno);
                                        }
                                    }
                                }
                            }
                    }
                
            }
            else
            {
                // Runs when no catalog id is selected. The confirmation label is cleared so that
                // text from an earlier click does not stay on screen.
                String l_str_retorno = "";
                                lbl_agregaCatalogo.Text = "";

                                if (!String.IsNullOrEmpty(l_str_idCatalogo))
                                {
                                    foreach (String l_str_id in l_str_idCatalogo.Split(','))
                                    {
                                        Int32 l_int_idCatalogo = Convert.ToInt32(l_str_id);
                                        if (l_int_idCatalogo > 0)
                                        {
                                            doc_itemDocumento l_obj_documentoItem = new doc_itemDocumento(web.f_int_usuarioActual());
                                            cat_catalogo l_obj_catalogo = new cat_catalogo(l_int_idCatalogo, web.f_int_usuarioActual());
                                            l_obj_documentoItem.a_int_id_catalogo = l_obj_catalogo.a_int_id;

                                            if (l_obj_catalogo.a_int_id_tipoCatalogo() == 3)
                                            {
                                                cat_catalogo_actividad l_obj_catalogo_actividad = new cat_catalogo_actividad(l_int_idCatalogo, -1);
                                                l_obj_documentoItem.a_dbl_cantidadPlaneado = l_obj_catalogo_actividad.a_dbl_duracionEstimada;
                                            }
                                            else
                                            {
                                                l_obj_documentoItem.a_dbl_cantidadPlaneado = 1;
                                            }

                                            l_obj_documentoItem.a_int_id_bodega = l_int_idBodega;
                                            l_obj_documentoItem.a_int_id_documento = a_int_idDocumento;
                                            l_obj_documentoItem.a_int_id_itemDocumento_superior = f_int_itemSuperior();
                                            l_obj_documentoItem.a_str_itemDocumento = l_obj_catalogo.a_str_catalogo;

                                            if ((new doc_documento(a_int_idDocumento)).a_int_id_tipodocumento() == 9) //Si es factura no se guarda como itemestandar
                                            {
                                                l_obj_documentoItem.a_dbl_valorUnitarioPlaneado = l_obj_catalogo.a_dbl_precioVenta;
                                                l_obj_documentoItem.a_dbl_porciva = new gen_impuesto(l_obj_catalogo.a_int_id_impuesto).a_dbl_valor;
                                            }

                                            doc_documento l_obj_docu = new doc_documento(Convert.ToInt32(Request.RawUrl.Split(new string[] { "d=" }, StringSplitOptions.None)[1]), web.f_int_usuarioActual());
                                            doc_subtipoDocumento l_doc_subtipoDoc = new doc_subtipoDocumento(l_obj_docu.a_int_id_subtipoDocumento, web.f_int_usuarioActual());
                                            l_obj_documentoItem.a_bol_esUrgente = l_doc_subtipoDoc.a_bol_valUrgente;


                                            String l_str_porcenDtoCatalogo = "0";
                                            String l_str_catalogo_listaPrecio = "";
                                            //Busqueda de porcentaje de descuento por tercero
                                            if (l_obj_docu.a_int_id_tipodocumento() == 7)
                                            {

                                                String l_str_catalogoXListaPreciosProveedor = samm_logica.Miscelanea.f_str_campoToComas(ter_tercero_listaprecio.f_dttter_tercero_listaprecios("active=1 and id_tercero in (" + l_obj_docu.a_int_id_tercero_proveedor + ") and cat_listaPrecio_id_moneda = " + l_obj_docu.a_int_id_moneda, "", "", ""), "id_listaprecio", ",");

                                                if (!String.IsNullOrEmpty(l_str_catalogoXListaPreciosProveedor))
                                                {
                                                    foreach (String l_str_listaPreciosProveedor in l_str_catalogoXListaPreciosProveedor.Split(','))
                                                    {
                                                        if (samm_logica.Miscelanea.EsNumero(l_str_listaPreciosProveedor))
                                                        {
                                                            cat_listaPrecio l_obj_listaPrecio = new cat_listaPrecio(Convert.ToInt32(l_str_listaPreciosProveedor), 1);
                                                            if (l_obj_listaPrecio.a_int_id_moneda == l_obj_docu.a_int_id_moneda && l_obj_listaPrecio.a_bol_paraCompra)
                                                            {
                                                                DataTable l_dtt_catalogo_listaPrecioProveedor = cat_catalogo_listaPrecio.f_dttcat_catalogo_listaPrecios("active=1 and id_listaprecio=" + l_obj_listaPrecio.a_int_id + " and id_catalogo =" + l_obj_documentoItem.a_int_id_catalogo, "", "id,porcDto,catalogo_listaPrecio", web.f_str_empresaActual());
                                                                foreach (DataRow l_drw_catalogo_listaPrecioProveedor in l_dtt_catalogo_listaPrecioProveedor.Rows)
                                                                {
                                                                    if (!Convert.IsDBNull(l_drw_catalogo_listaPrecioProveedor["porcDto"]) && Convert.ToDouble(l_drw_catalogo_listaPrecioProveedor["porcDto"]) > 0)
                                                                    {
                                                                        l_str_porcenDtoCatalogo = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["porcDto"]);
                                                                        l_str_catalogo_listaPrecio = Convert.ToString(l_drw_catalogo_listaPrecioProveedor["catalogo_listaPrecio"]);
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        if (l_str_porcenDtoCatalogo != "0")
                                                        {
                                                            break;
                                                        }

                                                    }

                                                }
                                            }
                                            //Finalización codigo descuento por tercero

                                            l_obj_documentoItem.a_dbl_porcdto = Convert.ToDouble(l_str_porcenDtoCatalogo);

                                            if (l_str_catalogo_listaPrecio != "")
                                                l_obj_documentoItem.a_str_itemDocumento = l_str_catalogo_listaPrecio;

                                            l_str_retorno = samm_logica.Documento.f_str_guardarItemDocumento(ref l_obj_documentoItem, true, web.f_str_licencia(true), web.f_str_empresaActual("doc_itemdocumento"), web.f_int_usuarioActual());


                                            if (String.IsNullOrEmpty(l_str_retorno))
                                            {
                                                l_lst_id_itemDocumento.Add(l_obj_documentoItem.a_int_id);
                                                if (lbl_agregaCatalogo.Text == "")
                                                {
                                                    lbl_agregaCatalogo.Text = web.f_str_textoDesdeArchivoRecurso("res_mensajes", "agregaCatalogo") + l_obj_catalogo.a_str_codigoInventario;
                                                }
                                                else
                                                {
                                                    lbl_agregaCatalogo.Text = lbl_agregaCatalogo.Text + ", " + l_obj_catalogo.a_str_codigoInventario;
                                                }
                                            }
                                            else
                                            {
                                                lbl_agregaCatalogo.Text = "";
                                                lbl_mensaje.Text += web.f_str_textoDesdeArchivoRecurso("res_etiquetas_doc", l_str_retorno);
                                            }
                                        }
                                    }
                                }



                


            }
            // Filled by the synchronizer through its ref argument when the call fails.
            String l_str_errorSincronizador = "";
            // The synchronizer is called once with every saved id, and only when at least one item
            // saved. Its error is appended after ". " to any save errors.
            if (l_lst_id_itemDocumento.Count > 0 && !this.f_bol_consumirSincronizador(l_lst_id_itemDocumento, ref l_str_errorSincronizador))
            {
                lbl_mensaje.Text += ". " + l_str_errorSincronizador;
            }
            // Rebinds the grid so the new items appear, before the total is recalculated from the
            // database.
            s_cargarPagina(true);
            this.s_actualizarValoresGrilla();


            // Reloads the document so that later reads of a_obj_documento see the state after the
            // save.
            a_obj_documento = new doc_documento(a_int_idDocumento, web.f_int_usuarioActual());
            // Refreshes the stock table for the catalogs on this document whose catalog type
            // affects inventory. s_cargarPagina matches rows from this table by catalog and
            // warehouse.
            a_dtt_inventarioCatalogo = cat_catalogo_bodega.f_dttcat_catalogo_bodegas("cat_catalogo_id_subtipocatalogo in (select id from view_cat_subtipoCatalogo where cat_tipocatalogo_afectaInventario=1) and id_catalogo in (select id_catalogo from view_doc_itemdocumento where id_documento=" + a_int_idDocumento + ")", "1", "id_catalogo,id_bodega, existencia",web.f_str_empresaActual("cat_catalogo_bodega"));



            // This second rebind uses the refreshed stock table, so the existence column shows
            // current figures for the new items.
            s_cargarPagina(true);

            // Runs last, after the history decision, so the main search keeps its value only when
            // the history grid was just shown for one id.
            s_deseleccionarCatalogo(l_bol_deseleccionarCatalogo);
        }
        
        /// <summary>
        /// The type-specific searches are always cleared. The main search is cleared only when
        /// p_omitirCatalogo is false.
        /// </summary>
        private void s_deseleccionarCatalogo(Boolean p_omitirCatalogo)
        {
            if (!p_omitirCatalogo)
            {
                bus_catalogo.ValorSeleccionado = null;
            }
            bus_catalogo_actividad.ValorSeleccionado = null;
            bus_catalogo_equipo.ValorSeleccionado = null;
            bus_catalogo_otro.ValorSeleccionado = null;
            bus_catalogo_producto.ValorSeleccionado = null;
            bus_catalogo_repuesto.ValorSeleccionado = null;
        }

        /// <summary>
        /// The first visible search control wins, in the order of the if-chain.
        /// drp_tipoCatalogo_SelectedIndexChanged normally leaves only one of them visible.
        /// </summary>
        private String f_str_catalogoSeleccionado()
        {

            string l_str_idCatalogo;
            if (bus_catalogo.Visible)
                l_str_idCatalogo = bus_catalogo.ValorSeleccionado;
            else if (bus_catalogo_actividad.Visible)
                l_str_idCatalogo = bus_catalogo_actividad.ValorSeleccionado;
            else if (bus_catalogo_equipo.Visible)
                l_str_idCatalogo = bus_catalogo_equipo.ValorSeleccionado;
            else if (bus_catalogo_otro.Visible)
                l_str_idCatalogo = bus_catalogo_otro.ValorSeleccionado;
            else if (bus_catalogo_producto.Visible)
                l_str_idCatalogo = bus_catalogo_producto.ValorSeleccionado;
            else if (bus_catalogo_repuesto.Visible)
                l_str_idCatalogo = bus_catalogo_repuesto.ValorSeleccionado;
            else
                l_str_idCatalogo = "";

            // Returns an empty string when no search control is visible. s_seleccionaCatalogo
            // treats that as no selection.
            return l_str_idCatalogo;

        }


        /// <summary>
        /// Shows the contract button and label only when the equipment has an id above zero and
        /// Equipo.f_bln_enContrato reports it under contract. In every other case both are hidden.
        /// The contract table filled through ref is not used here.
        /// </summary>
        private void s_equipoEnContrato(equ_equipo p_equipo)
        {
            if (p_equipo.a_int_id > 0)
            {
                DataTable l_dtt_contrato = null;
                if (Equipo.f_bln_enContrato(p_equipo, ref l_dtt_contrato))
                {
                    bti_mostrarContrato.Visible = true;
                    lbl_contrato.Visible = true;
                }
                else
                {
                    bti_mostrarContrato.Visible = false;
                    lbl_contrato.Visible = false;
                }
            }
            else
            {
                bti_mostrarContrato.Visible = false;
                lbl_contrato.Visible = false;
            }
        }

        /// <summary>
        /// The controls that can add or change items are switched together. The search controls
        /// take the inverted flag, because a_bol_deshabilitar means disabled.
        /// </summary>
        public void s_habilitarAgregarItems(Boolean p_bol_agregar)
        {
            bti_actualizarGrilla.Enabled = p_bol_agregar;
            bus_catalogo.a_bol_deshabilitar = !p_bol_agregar;
            bus_tempario.a_bol_deshabilitar = !p_bol_agregar;

            bus_documento.a_bol_deshabilitar = !p_bol_agregar;
            drp_tipoCatalogo.Enabled = p_bol_agregar;
            bti_documentoPadre.Enabled = p_bol_agregar;
            bti_mostrarContrato.Enabled = p_bol_agregar;
            bti_agregarItem.Enabled = p_bol_agregar;
        }

        /// <summary>
        /// Points the information control at the document's table according to its type. For types
        /// other than the three listed, or when there is no document id, a_str_tabla keeps its
        /// previous value before s_eligeTabla runs.
        /// </summary>
        private void s_cargarControlInformacion()
        {
            if (this.a_int_idDocumento > 0)
            {
                inf_documento.a_int_id = this.a_int_idDocumento;
                if (this.m_enu_tipoDocumento == enu_tipoDocumento.Orden_de_trabajo)
                {
                    inf_documento.a_str_tabla = "doc_documento.ot";
                }
                else if (this.m_enu_tipoDocumento == enu_tipoDocumento.Solicitud)
                {
                    inf_documento.a_str_tabla = "doc_documento.solicitud";
                }
                else if (this.m_enu_tipoDocumento == enu_tipoDocumento.Cotizacion)
                {
                    inf_documento.a_str_tabla = "doc_documento.cotizacion";
                }
            }

            inf_documento.s_eligeTabla();

            // Renders the table from f_tbl_Informacion to plain HTML and hands it to the
            // information control.
            inf_documento.a_str_textoHtml = web.f_str_controlToHtmlPlano(f_tbl_Informacion());
        }

        /// <summary>
        /// Builds the grid, the total, the information control, the contract indicator and the
        /// enabled state only on the first request. Postbacks rely on the view state and on the
        /// event handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                s_cargarPagina(false);
                s_actualizarValoresGrilla();
            }
        }

        protected void bti_agregarItem_Click(object sender, ImageClickEventArgs e)
        {
            // All the work of adding items, including the history check, is done in
            // s_seleccionaCatalogo.
            s_seleccionaCatalogo();
        }

        protected void bti_actualizarGrilla_Click(object sender, ImageClickEventArgs e)
        {
            // Passes true so that only the grid is rebound and the information, contract and
            // enabled state are left as they are.
            s_cargarPagina(true);
            s_actualizarValoresGrilla();
        }

        protected void drp_tipoCatalogo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Exactly one search control ends up visible, and it is the one whose ID matches the
            // selected value.
            foreach (buscador l_bus_catalogo in new buscador[] { bus_catalogo, bus_catalogo_actividad, bus_catalogo_equipo, bus_catalogo_otro, bus_catalogo_producto, bus_catalogo_repuesto })
            {
                // The ID is built from the selected value. For example, "actividad" gives
                // "bus_catalogo_actividad". An empty value gives "bus_catalogo_", and TrimEnd
                // turns that into "bus_catalogo", the main search.
                l_bus_catalogo.Visible = l_bus_catalogo.ID == ("bus_catalogo_" + drp_tipoCatalogo.SelectedValue).TrimEnd('_');
            }
        }

        private void s_cargarPagina(Boolean p_bol_recargar)
        {
            // Loads the document's active items ordered by id, with the columns the grid binds to.
            DataTable l_dtt_items = doc_itemDocumento.f_dttdoc_itemDocumentos("active=1 and id_documento=" + a_int_idDocumento, "id", "id,id_catalogo,codigoInventario,itemDocumento,id_bodega,cantidadPlaneado,valorUnitarioPlaneado,porcdto,porciva,valorTotal", web.f_str_empresaActual("doc_itemDocumento"));
            // Adds the stock column that the grid shows. It is filled from
            // a_dtt_inventarioCatalogo, not from the database query.
            l_dtt_items.Columns.Add("existencia", typeof(Double));
            foreach (DataRow l_drw_item in l_dtt_items.Rows)
            {
                // When several stock rows match a catalog and warehouse, the last one wins. With
                // no match, the cell stays DBNull.
                foreach (DataRow l_drw_inventario in a_dtt_inventarioCatalogo.Select("id_catalogo=" + l_drw_item["id_catalogo"] + " and id_bodega=" + l_drw_item["id_bodega"]))
                {
                    l_drw_item["existencia"] = l_drw_inventario["existencia"];
                }
            }
            grd_items.DataSource = l_dtt_items;
            grd_items.DataBind();

            // The information control, the contract indicator and the enabled state are built only
            // on the first load, when p_bol_recargar is false.
            if (!p_bol_recargar)
            {
                s_cargarControlInformacion();
                s_equipoEnContrato(new equ_equipo(a_obj_documento.a_int_id_equipo, web.f_int_usuarioActual()));
                // The same non-zero check as in s_seleccionaCatalogo decides whether the add
                // controls are enabled.
                s_habilitarAgregarItems(Convert.ToBoolean(samm_logica.Documento.f_dbl_DocHabilitados(a_int_idDocumento, web.f_str_licencia(true), web.f_str_empresaActual("doc_documento"), web.f_int_usuarioActual())));
            }
        }

        private void s_actualizarValoresGrilla()
        {
            // The sum uses ifnull, so a document with no active items gives one row with total 0
            // rather than a null.
            DataTable l_dtt_total = doc_itemDocumento.f_dttdoc_itemDocumentos("active=1 and id_documento=" + a_int_idDocumento, "", "ifnull(sum(valorTotal), 0) as total", web.f_str_empresaActual("doc_itemDocumento"));
            // Formatted with two decimals and group separators according to the current culture.
            // For example, 1234.5 shows as "1,234.50" under an English culture.
            lbl_total.Text = Convert.ToDouble(l_dtt_total.Rows[0]["total"]).ToString("N2");
        }

        private Int32 f_int_itemSuperior()
        {
            // SelectedDataKey is read only when a row is selected. The grid's first data key must
            // be the item id for this to give the parent item.
            return grd_items.SelectedIndex >= 0 ? Convert.ToInt32(grd_items.SelectedDataKey.Value) : 0;
        }

        /// <summary>
        /// Returns true only the first time this exact id string is checked in the page's view
        /// state and other active documents contain those catalogs. Every check is recorded as
        /// "|ids|". For example, after "12" the state holds "|12|", and a later "12" returns false.
        /// "12,40" and "40,12" are different strings, so each is checked separately.
        /// </summary>
        private Boolean bln_cargarHistorico(String p_str_idsCatalogo)
        {
            // Convert.ToString gives an empty string before the first check, so the Contains test
            // works without a null check.
            String l_str_consultados = Convert.ToString(ViewState["historico"]);
            if (l_str_consultados.Contains("|" + p_str_idsCatalogo + "|"))
            {
                return false;
            }
            // The ids are recorded before the query runs, so a later click with the same string
            // adds the items even when this call showed no history.
            ViewState["historico"] = l_str_consultados + "|" + p_str_idsCatalogo + "|";
            // Lists active items from other documents that use any of the selected catalogs,
            // ordered by document id.
            DataTable l_dtt_historico = doc_itemDocumento.f_dttdoc_itemDocumentos("active=1 and id_catalogo in (" + p_str_idsCatalogo + ") and id_documento<>" + a_int_idDocumento, "id_documento", "id_documento,codigoInventario,itemDocumento,cantidadPlaneado,valorTotal", web.f_str_empresaActual("doc_itemDocumento"));
            grd_historico.DataSource = l_dtt_historico;
            grd_historico.DataBind();
            // Returns false when no other document uses these catalogs, so the caller goes on to
            // add the items in the same click.
            return l_dtt_historico.Rows.Count > 0;
        }



    }
}

/*
 * End-to-end tests that drive itemDocumento.aspx over HTTP. Each step posts the page's state with
 * the fields of a click or selection, then checks the returned HTML and the items saved in the
 * database. Steps in a test run in order, each posting the page the previous step returned.
 * Inserted items persist, so each test expects the seeded documents to lack the catalogs it adds.
 */
using System;
using System.Data;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using capadatos.samm_datos;

namespace tests
{
    // La página servida por make test (nginx, fastcgi-mono-server4 y el sincronizador), usada como un navegador.
    [TestFixture]
    public class pagina
    {
        /// <summary>
        /// The d parameter is the id of the document the page loads.
        /// </summary>
        const String URL = "http://127.0.0.1:8080/forms/doc/itemDocumento.aspx?d=";
        /// <summary>
        /// An ImageButton counts as clicked when its name.x and name.y coordinates are posted. The
        /// leading &amp; lets this be appended to other fields, and Substring(1) drops it when it
        /// is the only field.
        /// </summary>
        const String AGREGAR = "&bti_agregarItem.x=1&bti_agregarItem.y=1";

        static String f_str_abrir(Int32 p_int_documento)
        {
            WebClient l_wcl = new WebClient();
            l_wcl.Encoding = Encoding.UTF8;
            // Entities are decoded so assertions can compare plain text such as catálogo.
            return WebUtility.HtmlDecode(l_wcl.DownloadString(URL + p_int_documento));
        }

        // POST de vuelta del estado de la página con los campos del paso
        static String f_str_enviar(Int32 p_int_documento, String p_str_html, String p_str_campos)
        {
            // Copying these two hidden fields makes the request a postback that the page accepts
            // and restores, including buscador items loaded only on the first request. The pattern
            // expects name before value in the tag. The base64 values are URL-encoded because they
            // contain + and /.
            foreach (Match l_mat in Regex.Matches(p_str_html, "name=\"(__VIEWSTATE|__EVENTVALIDATION)\"[^>]*value=\"([^\"]*)\""))
            {
                p_str_campos += "&" + l_mat.Groups[1].Value + "=" + WebUtility.UrlEncode(l_mat.Groups[2].Value);
            }
            WebClient l_wcl = new WebClient();
            l_wcl.Encoding = Encoding.UTF8;
            l_wcl.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return WebUtility.HtmlDecode(l_wcl.UploadString(URL + p_int_documento, p_str_campos));
        }

        static String f_str_texto(String p_str_html, String p_str_id)
        {
            // Captures the text between the element's opening tag and the next <. An absent id
            // also gives an empty string.
            return Regex.Match(p_str_html, "id=\"" + p_str_id + "\">([^<]*)<").Groups[1].Value;
        }

        static DataRow[] f_arr_items(Int32 p_int_documento, Int32 p_int_catalogo)
        {
            // Filters the document's items by catalog in memory with DataTable.Select.
            return doc_itemDocumento.f_dttdoc_itemDocumentos("id_documento=" + p_int_documento, "", "", "").Select("id_catalogo=" + p_int_catalogo);
        }

        [Test]
        public void ordenDeTrabajo_agrega_los_catalogos_elegidos()
        {
            // A click with nothing selected must add no item to document 1.
            String l_str_html = f_str_enviar(1, f_str_abrir(1), AGREGAR.Substring(1));
            Assert.AreEqual(0, doc_itemDocumento.f_dttdoc_itemDocumentos("id_documento=1", "", "", "").Rows.Count);

            // Repeating the name posts several selections of the multi-select list, here catalogs
            // 1 and 2.
            l_str_html = f_str_enviar(1, l_str_html, "bus_catalogo=1&bus_catalogo=2" + AGREGAR);
            Assert.AreEqual("Se agregó el catálogo: A-001, P-001", f_str_texto(l_str_html, "lbl_agregaCatalogo"));
            Assert.AreEqual("", f_str_texto(l_str_html, "lbl_mensaje"));
            StringAssert.Contains("<td>A-001</td>", l_str_html);
            StringAssert.Contains("<td>12</td>", l_str_html);
            Assert.AreEqual(2.5, f_arr_items(1, 2)[0]["cantidadPlaneado"]);
            Assert.AreEqual(1, f_arr_items(1, 1)[0]["cantidadPlaneado"]);
            Assert.AreEqual(3, f_arr_items(1, 1)[0]["id_bodega"]);

            l_str_html = f_str_enviar(3, f_str_abrir(3), "bus_catalogo=3" + AGREGAR);
            Assert.AreEqual("La cantidad del ítem debe ser mayor que cero. ", f_str_texto(l_str_html, "lbl_mensaje"));
            Assert.AreEqual(0, f_arr_items(3, 3).Length);
        }

        [Test]
        public void tipoCatalogo_actividad_muestra_solo_su_buscador()
        {
            // __EVENTTARGET names the dropdown as the postback source, as a change of its value
            // would.
            String l_str_html = f_str_enviar(3, f_str_abrir(3), "__EVENTTARGET=drp_tipoCatalogo&drp_tipoCatalogo=actividad");
            StringAssert.Contains("name=\"bus_catalogo_actividad\"", l_str_html);
            StringAssert.DoesNotContain("name=\"bus_catalogo\"", l_str_html);
            StringAssert.DoesNotContain("name=\"bus_catalogo_producto\"", l_str_html);

            f_str_enviar(3, l_str_html, "drp_tipoCatalogo=actividad&bus_catalogo_actividad=4" + AGREGAR);
            Assert.AreEqual(1, f_arr_items(3, 4).Length);
        }

        [Test]
        public void catalogo_de_otro_documento_muestra_historico_y_se_agrega_al_segundo_clic()
        {
            String l_str_html = f_str_enviar(3, f_str_abrir(3), "bus_catalogo=5" + AGREGAR);
            // The first click only shows the history grid. The second posts the page that click
            // returned, and only then is the item inserted.
            StringAssert.IsMatch("id=\"grd_historico\"[\\s\\S]*<td>6</td><td>R-001</td>", l_str_html);
            Assert.AreEqual(0, f_arr_items(3, 5).Length);

            f_str_enviar(3, l_str_html, "bus_catalogo=5" + AGREGAR);
            Assert.AreEqual(1, f_arr_items(3, 5).Length);
        }

        [Test]
        public void factura_toma_precio_e_iva_del_catalogo()
        {
            String l_str_html = f_str_enviar(4, f_str_abrir(4), "bus_catalogo=6" + AGREGAR);
            Assert.AreEqual(100, f_arr_items(4, 6)[0]["valorUnitarioPlaneado"]);
            Assert.AreEqual(19, f_arr_items(4, 6)[0]["porciva"]);
            // 1 unit × 100 plus 19 % = 119, formatted N2 in the test's culture, which must match
            // the server's.
            Assert.AreEqual((1 * 100 * (1 + 19 / 100.0)).ToString("N2"), f_str_texto(l_str_html, "lbl_total"));
        }

        [Test]
        public void ordenDeCompra_toma_descuento_del_proveedor_y_el_item_superior_elegido()
        {
            String l_str_html = f_str_enviar(5, f_str_abrir(5), "bus_catalogo=7" + AGREGAR);
            Assert.AreEqual(10, f_arr_items(5, 7)[0]["porcdto"]);
            Assert.AreEqual("Correa del proveedor", f_arr_items(5, 7)[0]["itemDocumento"]);

            // Select$0 is the GridView command that selects the first row; the next add uses that
            // row as its parent item.
            l_str_html = f_str_enviar(5, l_str_html, "__EVENTTARGET=grd_items&__EVENTARGUMENT=Select$0");
            f_str_enviar(5, l_str_html, "bus_catalogo=7" + AGREGAR);
            Assert.AreEqual(f_arr_items(5, 7)[0]["id"], f_arr_items(5, 7)[1]["id_itemDocumento_superior"]);

            // A fresh GET starts with no selected row.
            f_str_enviar(5, f_str_abrir(5), "bus_catalogo=9" + AGREGAR);
            Assert.AreEqual(2.5, f_arr_items(5, 9)[0]["porcdto"]);
        }

        [Test]
        public void carga_muestra_informacion_contrato_y_si_se_puede_agregar()
        {
            String l_str_html = f_str_abrir(1);
            StringAssert.IsMatch("id=\"inf_documento\">\\s*<h3>Orden de trabajo 1</h3>[\\s\\S]*OT-0001", l_str_html);
            StringAssert.Contains("id=\"lbl_contrato\"", l_str_html);
            // [^>]* keeps the match inside the button's own tag, so disabled must be one of its
            // attributes.
            StringAssert.DoesNotMatch("bti_agregarItem\"[^>]*disabled", l_str_html);
            StringAssert.IsMatch("bti_agregarItem\"[^>]*disabled", f_str_abrir(2));
            // Document 3's page must not render the contract label at all.
            StringAssert.DoesNotContain("id=\"lbl_contrato\"", f_str_abrir(3));
        }
    }
}

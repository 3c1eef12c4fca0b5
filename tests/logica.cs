/*
 * NUnit tests that call the data and logic layers directly against the web application's SQLite
 * database. The setup fixture points DataDirectory at src/samweb/App_Data before the fixtures run.
 * Because the tests insert rows that persist between runs, they expect a freshly seeded database.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using capadatos.samm_datos;
using samm_logica;

namespace tests
{
    [SetUpFixture]
    public class configuracion
    {
        [SetUp]
        public void s_apuntarBaseDatos()
        {
            // The test binaries' folder must sit one level below the folder that holds src.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../src/samweb/App_Data/"));
        }
    }

    [TestFixture]
    public class logica
    {
        [Test]
        public void guardarItemDocumento_inserta_el_item_y_rechaza_cantidad_no_positiva()
        {
            doc_itemDocumento l_obj_item = new doc_itemDocumento(1);
            l_obj_item.a_int_id_documento = 2;
            l_obj_item.a_int_id_catalogo = 8;
            l_obj_item.a_str_itemDocumento = "Transporte";
            l_obj_item.a_dbl_cantidadPlaneado = 3;
            l_obj_item.a_dbl_valorUnitarioPlaneado = 10;
            l_obj_item.a_dbl_porcdto = 50;
            l_obj_item.a_dbl_porciva = 10;
            // Company "01" names the connection string used for the insert. The reads below pass
            // "" and so use the appSettings company; both must reach the same database.
            Assert.AreEqual("", Documento.f_str_guardarItemDocumento(ref l_obj_item, true, "", "01", 1));
            DataTable l_dtt = doc_itemDocumento.f_dttdoc_itemDocumentos("id=" + l_obj_item.a_int_id, "", "", "");
            Assert.AreEqual(1, l_dtt.Rows.Count);
            Assert.AreEqual("Transporte", l_dtt.Rows[0]["itemDocumento"]);
            Assert.AreEqual("O-001", l_dtt.Rows[0]["codigoInventario"]);
            // valorTotal comes from the view: 3 units × 10 = 30, less 50 % = 15, plus 10 % = 16.5.
            Assert.AreEqual(3 * 10 * 0.5 * 1.1, Convert.ToDouble(l_dtt.Rows[0]["valorTotal"]), 1e-9);

            doc_itemDocumento l_obj_invalido = new doc_itemDocumento(1);
            l_obj_invalido.a_int_id_documento = 2;
            l_obj_invalido.a_int_id_catalogo = 8;
            // The quantity was never set, so it is 0 and the save is refused.
            Assert.AreEqual("cantidadInvalida", Documento.f_str_guardarItemDocumento(ref l_obj_invalido, true, "", "01", 1));
            Assert.AreEqual(0, l_obj_invalido.a_int_id);
            // Document 2 still has one item, which shows the refused save wrote nothing; it also
            // means document 2 must have started with no items.
            Assert.AreEqual(1, doc_itemDocumento.f_dttdoc_itemDocumentos("id_documento=2", "", "", "").Rows.Count);
        }

        [Test]
        public void DocHabilitados_cuenta_solo_documentos_activos()
        {
            Assert.AreEqual(1, Documento.f_dbl_DocHabilitados(1, "", "01", 1));
            // The seeded data must have document 2 inactive or absent.
            Assert.AreEqual(0, Documento.f_dbl_DocHabilitados(2, "", "01", 1));
        }

        [Test]
        public void enContrato_solo_con_contrato_vigente()
        {
            DataTable l_dtt_contrato = null;
            // Equipment 1 needs exactly one active contract spanning today, and equipment 2 and 3
            // none. The ref table is replaced on every call.
            Assert.IsTrue(Equipo.f_bln_enContrato(new equ_equipo(1, 1), ref l_dtt_contrato));
            Assert.AreEqual(1, l_dtt_contrato.Rows.Count);
            Assert.IsFalse(Equipo.f_bln_enContrato(new equ_equipo(2, 1), ref l_dtt_contrato));
            Assert.IsFalse(Equipo.f_bln_enContrato(new equ_equipo(3, 1), ref l_dtt_contrato));
        }

        [Test]
        public void campoToComas_y_EsNumero_en_sus_bordes()
        {
            DataTable l_dtt = new DataTable();
            l_dtt.Columns.Add("id_listaprecio");
            // An empty table gives an empty string; the two rows below give 4,7.
            Assert.AreEqual("", Miscelanea.f_str_campoToComas(l_dtt, "id_listaprecio", ","));
            l_dtt.Rows.Add("4");
            l_dtt.Rows.Add("7");
            Assert.AreEqual("4,7", Miscelanea.f_str_campoToComas(l_dtt, "id_listaprecio", ","));
            Assert.IsTrue(Miscelanea.EsNumero("12"));
            Assert.IsFalse(Miscelanea.EsNumero(""));
            Assert.IsFalse(Miscelanea.EsNumero("abc"));
        }
    }
}

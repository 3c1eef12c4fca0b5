/*
 * Renders a div holding a heading and caller-supplied HTML. Every property lives in view state, so
 * values set on one request survive later postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using samm_controles;

namespace reportes
{
    // Información del registro a_int_id de a_str_tabla: un título y su HTML, conservados entre postbacks.
    public class informacion : WebControl
    {
        public informacion() : base(HtmlTextWriterTag.Div)
        {
        }

        public Int32 a_int_id
        {
            // An unset entry converts to 0 here. The string properties turn an unset entry into an
            // empty string, which is the value s_eligeTabla tests for.
            get { return Convert.ToInt32(ViewState["id"]); }
            set { ViewState["id"] = value; }
        }

        public String a_str_tabla
        {
            get { return Convert.ToString(ViewState["tabla"]); }
            set { ViewState["tabla"] = value; }
        }

        public String a_str_textoHtml
        {
            get { return Convert.ToString(ViewState["textoHtml"]); }
            set { ViewState["textoHtml"] = value; }
        }

        private String a_str_titulo
        {
            get { return Convert.ToString(ViewState["titulo"]); }
            set { ViewState["titulo"] = value; }
        }

        public void s_eligeTabla()
        {
            if (a_str_tabla != "")
            {
                // The heading is the res_etiquetas_doc text for the table name followed by the id;
                // the page test expects Orden de trabajo 1 for document 1. With no table, the
                // previous heading stays.
                a_str_titulo = web.f_str_textoDesdeArchivoRecurso("res_etiquetas_doc", a_str_tabla) + " " + a_int_id;
            }
        }

        protected override void RenderContents(HtmlTextWriter p_htw_escritor)
        {
            // The heading and the HTML are written exactly as given, inside the div the base
            // constructor opens.
            p_htw_escritor.Write("<h3>" + a_str_titulo + "</h3>" + a_str_textoHtml);
        }
    }
}

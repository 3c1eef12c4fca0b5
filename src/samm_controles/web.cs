/*
 * Reads the current user, company and licence from appSettings, looks up global resource texts,
 * and renders a control to an HTML string.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;

namespace samm_controles
{
    public static class web
    {
        // El inicio de sesión no es parte de este código: el usuario actual es appSettings id_usuario.
        public static Int32 f_int_usuarioActual()
        {
            // A missing id_usuario key converts to 0.
            return Convert.ToInt32(ConfigurationManager.AppSettings["id_usuario"]);
        }

        public static String f_str_empresaActual()
        {
            return ConfigurationManager.AppSettings["empresa"];
        }

        public static String f_str_empresaActual(String p_str_tabla)
        {
            return f_str_empresaActual();
        }

        public static String f_str_licencia(Boolean p_bol_actual)
        {
            return ConfigurationManager.AppSettings["licencia"];
        }

        public static String f_str_textoDesdeArchivoRecurso(String p_str_archivo, String p_str_clave)
        {
            // A null resource result converts to an empty string.
            return Convert.ToString(HttpContext.GetGlobalResourceObject(p_str_archivo, p_str_clave));
        }

        public static String f_str_controlToHtmlPlano(Control p_ctl_control)
        {
            StringWriter l_swr_html = new StringWriter();
            // Renders the control and its children as they would appear in the page, so the markup
            // can be stored or embedded elsewhere.
            p_ctl_control.RenderControl(new HtmlTextWriter(l_swr_html));
            return l_swr_html.ToString();
        }
    }
}

/*
 * Fills a multi-select list from any table on the first request only, and reports the chosen ids
 * as one comma-separated string.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using capadatos;

namespace controles
{
    // Buscador: lista de selección múltiple con el id y el texto de a_str_fuente filtrada por a_str_filtro.
    public class buscador : ListBox
    {
        public String a_str_fuente;
        public String a_str_filtro;
        public String a_str_campoTexto;

        public buscador()
        {
            SelectionMode = ListSelectionMode.Multiple;
        }

        public String ValorSeleccionado
        {
            get
            {
                // Joins the selected values in list order. For example, choosing ids 1 and 2 gives
                // "1,2"; nothing selected gives an empty string.
                String l_str_ids = "";
                foreach (Int32 l_int_indice in GetSelectedIndices())
                {
                    l_str_ids += (l_str_ids == "" ? "" : ",") + Items[l_int_indice].Value;
                }
                return l_str_ids;
            }
            set
            {
                // Setting null clears the selection.
                if (value == null)
                {
                    ClearSelection();
                }
            }
        }

        public Boolean a_bol_deshabilitar
        {
            get { return !Enabled; }
            set { Enabled = !value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Items load only on the first request because the ListBox keeps them in view state;
            // loading again on a postback would duplicate every entry. The text field serves both
            // as the order by and as the column aliased texto, and the source needs an id column.
            if (!Page.IsPostBack)
            {
                foreach (DataRow l_drw in conexion.f_dtt_consultar(a_str_fuente, a_str_filtro, a_str_campoTexto, "id," + a_str_campoTexto + " as texto", "").Rows)
                {
                    Items.Add(new ListItem(Convert.ToString(l_drw["texto"]), Convert.ToString(l_drw["id"])));
                }
            }
            base.OnLoad(e);
        }
    }
}

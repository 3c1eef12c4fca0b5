using System.Web.UI.WebControls;
using controles;
using reportes;

namespace samm_web
{
    public partial class forms_doc_itemDocumento
    {
        protected informacion inf_documento;
        protected Label lbl_contrato;
        protected ImageButton bti_mostrarContrato;
        protected Label lbl_mensaje;
        protected Label lbl_agregaCatalogo;
        protected DropDownList drp_tipoCatalogo;
        protected buscador bus_catalogo;
        protected buscador bus_catalogo_actividad;
        protected buscador bus_catalogo_equipo;
        protected buscador bus_catalogo_otro;
        protected buscador bus_catalogo_producto;
        protected buscador bus_catalogo_repuesto;
        protected ImageButton bti_agregarItem;
        protected ImageButton bti_actualizarGrilla;
        protected buscador bus_tempario;
        protected buscador bus_documento;
        protected ImageButton bti_documentoPadre;
        protected GridView grd_items;
        protected Label lbl_total;
        protected GridView grd_historico;
    }
}

/*
 * Document types, numbered like the ids that doc_documento.a_int_id_tipodocumento returns.
 */
namespace samm_controles
{
    public enum enu_tipoDocumento
    {
        Orden_de_trabajo = 1,
        Solicitud = 2,
        Cotizacion = 3
    }
}

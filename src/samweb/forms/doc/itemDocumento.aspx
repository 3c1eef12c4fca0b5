<%@ Page Language="C#" AutoEventWireup="true" Inherits="samm_web.forms_doc_itemDocumento" %>
<%@ Register TagPrefix="cnt" Namespace="controles" Assembly="samm_web" %>
<%@ Register TagPrefix="rep" Namespace="reportes" Assembly="samm_web" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Ítems del documento</title>
</head>
<body>
    <form id="frm_itemDocumento" runat="server">
        <rep:informacion ID="inf_documento" runat="server" />
        <asp:Label ID="lbl_contrato" runat="server" Text="Equipo en contrato" Visible="false" />
        <asp:ImageButton ID="bti_mostrarContrato" runat="server" AlternateText="Ver contrato" Visible="false" />
        <p><asp:Label ID="lbl_mensaje" runat="server" /> <asp:Label ID="lbl_agregaCatalogo" runat="server" /></p>
        <asp:DropDownList ID="drp_tipoCatalogo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drp_tipoCatalogo_SelectedIndexChanged">
            <asp:ListItem Value="" Text="Todos" />
            <asp:ListItem Value="actividad" Text="Actividad" />
            <asp:ListItem Value="equipo" Text="Equipo" />
            <asp:ListItem Value="otro" Text="Otro" />
            <asp:ListItem Value="producto" Text="Producto" />
            <asp:ListItem Value="repuesto" Text="Repuesto" />
        </asp:DropDownList>
        <cnt:buscador ID="bus_catalogo" runat="server" a_str_fuente="cat_catalogo" a_str_filtro="active=1" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <cnt:buscador ID="bus_catalogo_actividad" runat="server" Visible="false" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=3)" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <cnt:buscador ID="bus_catalogo_equipo" runat="server" Visible="false" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=1)" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <cnt:buscador ID="bus_catalogo_otro" runat="server" Visible="false" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=5)" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <cnt:buscador ID="bus_catalogo_producto" runat="server" Visible="false" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=4)" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <cnt:buscador ID="bus_catalogo_repuesto" runat="server" Visible="false" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=2)" a_str_campoTexto="codigoInventario || ' ' || catalogo" />
        <asp:ImageButton ID="bti_agregarItem" runat="server" AlternateText="Agregar ítems" OnClick="bti_agregarItem_Click" />
        <asp:ImageButton ID="bti_actualizarGrilla" runat="server" AlternateText="Actualizar" OnClick="bti_actualizarGrilla_Click" />
        <p>
            Tempario: <cnt:buscador ID="bus_tempario" runat="server" a_str_fuente="cat_catalogo" a_str_filtro="active=1 and id_subtipoCatalogo in (select id from cat_subtipoCatalogo where id_tipoCatalogo=3)" a_str_campoTexto="catalogo" />
            Documento padre: <cnt:buscador ID="bus_documento" runat="server" a_str_fuente="doc_documento" a_str_filtro="active=1" a_str_campoTexto="documento" />
            <asp:ImageButton ID="bti_documentoPadre" runat="server" AlternateText="Documento padre" />
        </p>
        <asp:GridView ID="grd_items" runat="server" AutoGenerateSelectButton="true" DataKeyNames="id" />
        <p>Total: <asp:Label ID="lbl_total" runat="server" /></p>
        <asp:GridView ID="grd_historico" runat="server" Caption="Histórico del catálogo en otros documentos" />
    </form>
</body>
</html>

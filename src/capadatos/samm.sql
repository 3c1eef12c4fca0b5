-- Esquema SQLite de samm_web
create table cat_tipoCatalogo (id integer primary key, tipoCatalogo text, afectaInventario integer not null default 0);
insert into cat_tipoCatalogo values (1, 'equipo', 1), (2, 'repuesto', 1), (3, 'actividad', 0), (4, 'producto', 1), (5, 'otro', 0);
create table cat_subtipoCatalogo (id integer primary key, subtipoCatalogo text, id_tipoCatalogo integer not null);
create table gen_impuesto (id integer primary key, impuesto text, valor real not null default 0);
create table cat_catalogo (id integer primary key, codigoInventario text, catalogo text, id_subtipoCatalogo integer not null, precioVenta real not null default 0, id_impuesto integer not null default 0, active integer not null default 1);
create table cat_catalogo_actividad (id integer primary key, id_catalogo integer not null, duracionEstimada real not null default 0);
create table gen_bodega_usuario (id integer primary key, id_bodega integer not null, id_usuario integer not null, sugerir integer not null default 0, active integer not null default 1);
create table cat_catalogo_bodega (id integer primary key, id_catalogo integer not null, id_bodega integer not null, existencia real not null default 0);
create table cat_listaPrecio (id integer primary key, listaPrecio text, id_moneda integer not null default 0, paraCompra integer not null default 0);
create table cat_catalogo_listaPrecio (id integer primary key, id_catalogo integer not null, id_listaPrecio integer not null, porcDto real, catalogo_listaPrecio text, active integer not null default 1);
create table ter_tercero_listaprecio (id integer primary key, id_tercero integer not null, id_listaprecio integer not null, active integer not null default 1);
create table doc_subtipoDocumento (id integer primary key, subtipoDocumento text, id_tipoDocumento integer not null, valUrgente integer not null default 0);
create table doc_documento (id integer primary key, documento text, id_subtipoDocumento integer not null, id_tercero_proveedor integer not null default 0, id_moneda integer not null default 0, id_equipo integer not null default 0, active integer not null default 1);
create table doc_itemDocumento (id integer primary key, id_documento integer not null, id_catalogo integer not null, id_bodega integer, id_itemDocumento_superior integer, itemDocumento text, cantidadPlaneado real, valorUnitarioPlaneado real, porcdto real, porciva real, esUrgente integer, active integer not null default 1);
create table equ_equipo (id integer primary key, equipo text);
create table con_contrato_equipo (id integer primary key, id_equipo integer not null, fechaInicio text not null, fechaFin text not null, active integer not null default 1);

create view view_cat_subtipoCatalogo as
    select s.*, t.afectaInventario as cat_tipocatalogo_afectaInventario from cat_subtipoCatalogo s join cat_tipoCatalogo t on t.id = s.id_tipoCatalogo;
create view view_ter_tercero_listaprecio as
    select t.*, l.id_moneda as cat_listaPrecio_id_moneda from ter_tercero_listaprecio t join cat_listaPrecio l on l.id = t.id_listaprecio;
create view view_cat_catalogo_bodega as
    select b.*, c.id_subtipoCatalogo as cat_catalogo_id_subtipocatalogo from cat_catalogo_bodega b join cat_catalogo c on c.id = b.id_catalogo;
create view view_doc_itemdocumento as
    select i.*, c.codigoInventario,
        i.cantidadPlaneado * i.valorUnitarioPlaneado * (1 - i.porcdto / 100.0) * (1 + i.porciva / 100.0) as valorTotal
    from doc_itemDocumento i join cat_catalogo c on c.id = i.id_catalogo;

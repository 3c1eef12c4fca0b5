-- Filas de prueba (y del ejemplo del README)
insert into cat_subtipoCatalogo values (1, 'Equipos', 1), (2, 'Repuestos', 2), (3, 'Actividades', 3), (4, 'Productos', 4), (5, 'Otros', 5);
insert into gen_impuesto values (1, 'IVA', 19);
insert into cat_catalogo (id, codigoInventario, catalogo, id_subtipoCatalogo, precioVenta, id_impuesto) values
    (1, 'P-001', 'Filtro de aceite', 4, 30, 1),
    (2, 'A-001', 'Cambio de aceite', 3, 0, 0),
    (3, 'A-002', 'Inspección sin duración', 3, 0, 0),
    (4, 'A-003', 'Lubricación', 3, 0, 0),
    (5, 'R-001', 'Rodamiento', 2, 0, 0),
    (6, 'P-002', 'Aceite 20W50', 4, 100, 1),
    (7, 'P-003', 'Correa', 4, 0, 0),
    (8, 'O-001', 'Transporte', 5, 0, 0),
    (9, 'R-002', 'Sello', 2, 0, 0);
insert into cat_catalogo_actividad (id_catalogo, duracionEstimada) values (2, 2.5), (3, 0), (4, 1);
insert into gen_bodega_usuario (id_bodega, id_usuario) values (3, 1);
insert into cat_catalogo_bodega (id_catalogo, id_bodega, existencia) values (1, 3, 12);
insert into cat_listaPrecio values (1, 'Proveedor en pesos', 1, 1), (2, 'Proveedor: repuestos', 1, 1);
insert into cat_catalogo_listaPrecio (id_catalogo, id_listaPrecio, porcDto, catalogo_listaPrecio) values (7, 1, 10, 'Correa del proveedor'), (9, 2, 2.5, 'Sello del proveedor');
insert into ter_tercero_listaprecio (id_tercero, id_listaprecio) values (1, 1), (1, 2);
insert into doc_subtipoDocumento values (1, 'Orden de trabajo correctiva', 1, 0), (2, 'Factura de venta', 9, 0), (3, 'Orden de compra', 7, 1);
insert into equ_equipo values (1, 'Compresor'), (2, 'Bomba'), (3, 'Caldera');
insert into con_contrato_equipo (id_equipo, fechaInicio, fechaFin) values
    (1, date('now', '-1 month'), date('now', '+1 year')),
    (2, date('now', '-2 year'), date('now', '-1 year'));
insert into doc_documento (id, documento, id_subtipoDocumento, id_tercero_proveedor, id_moneda, id_equipo, active) values
    (1, 'OT-0001', 1, 0, 0, 1, 1),
    (2, 'OT-0002', 1, 0, 0, 0, 0),
    (3, 'OT-0003', 1, 0, 0, 2, 1),
    (4, 'FV-0001', 2, 0, 0, 0, 1),
    (5, 'OC-0001', 3, 1, 1, 0, 1),
    (6, 'OT-0004', 1, 0, 0, 0, 1);
insert into doc_itemDocumento (id_documento, id_catalogo, id_bodega, itemDocumento, cantidadPlaneado, valorUnitarioPlaneado, porcdto, porciva) values
    (6, 5, 3, 'Rodamiento', 2, 0, 0, 0);

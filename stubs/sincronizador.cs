// Reemplazo del servicio externo de sincronización, que no es parte de este código: recibe los ids de ítems
// enviados (separados por comas) en http://127.0.0.1:9100/, responde "" cuando todos son enteros positivos e imprime
// cada uno, y si no responde el texto que nombra el id inválido.
using System;
using System.IO;
using System.Net;
using System.Text;

class sincronizador
{
    static void Main()
    {
        HttpListener l_lsn_servicio = new HttpListener();
        l_lsn_servicio.Prefixes.Add("http://127.0.0.1:9100/");
        l_lsn_servicio.Start();
        while (true)
        {
            HttpListenerContext l_ctx_pedido = l_lsn_servicio.GetContext();
            String[] l_arr_ids = new StreamReader(l_ctx_pedido.Request.InputStream).ReadToEnd().Split(',');
            String l_str_error = "";
            foreach (String l_str_id in l_arr_ids)
            {
                Int32 l_int_id;
                if (!Int32.TryParse(l_str_id, out l_int_id) || l_int_id <= 0)
                {
                    l_str_error = "Id de item no valido: " + l_str_id;
                    break;
                }
            }
            if (l_str_error == "")
            {
                foreach (String l_str_id in l_arr_ids)
                {
                    Console.WriteLine("Sincronizado el item " + l_str_id);
                }
            }
            byte[] l_arr_respuesta = Encoding.UTF8.GetBytes(l_str_error);
            l_ctx_pedido.Response.OutputStream.Write(l_arr_respuesta, 0, l_arr_respuesta.Length);
            l_ctx_pedido.Response.Close();
        }
    }
}

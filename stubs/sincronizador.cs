// Stand-in for the outside synchronization service, which is not part of this code: it takes the posted item ids
// (comma-separated) on http://127.0.0.1:9100/, answers "" when every one is a positive whole number and prints each,
// else answers the text that names the bad id.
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

using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.IO;

namespace CoreNet
{
    /// <summary>
    /// Usa la clase httpServer
    /// </summary>
    public partial class HttpServerOp
    {

        public HttpListener httpListener;
        private Thread thServer;
        private bool isRun;
        /// <summary>
        /// Editar repuesta
        /// </summary>
        public event Request RequestEvent;
        /// <summary>
        /// Inicia el Http
        /// </summary>
        /// <param name="Port">Por defecto es '80'</param>
        /// <param name="isPublic">Extender a la red publica</param>
        /// <returns></returns>
        public bool Run(int Port = 80, bool isPublic = true)
        {
            try
            {
                httpListener = new HttpListener();
                // With anonymous authentication no credentials are requested, so the user passed
                // to subscribers is expected to be null.
                httpListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                List<string> list = GetIP(Port, isPublic);

                foreach (string item in list)
                {
                    httpListener.Prefixes.Add(item);
                }
                // Any failure, for example a prefix the listener cannot register, makes Run return
                // false instead of throwing.
                httpListener.Start();
                isRun = true;

                // A new thread is started only when none exists; End clears it so a later Run
                // starts another, while Stop keeps it.
                if (thServer == null)
                {
                    thServer = new Thread(HilO1);
                    // A background thread does not keep the process alive on exit.
                    thServer.IsBackground = true;
                    thServer.Start();
                }
                return true;
            }
            catch (Exception) { return false; }
        }
        public bool End()
        {
            try
            {
                isRun = false;
                thServer = null;
                // Abort closes the listener at once and drops any queued requests, unlike Stop.
                httpListener.Abort();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public bool Stop()
        {
            try
            {
                httpListener.Stop();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void HilO1()
        {
            HttpListenerContext context;
            while (isRun)
            {
                try
                {
                    context = httpListener.GetContext();
                }
                catch (Exception) { break; } // End/Stop closed the listener
                // Set before the subscriber runs, so a handler can still replace it.
                context.Response.StatusCode = 200;
                if (RequestEvent != null)
                {
                    try
                    {
                        RequestEvent(context.Request, context.Response, context.User);
                    }
                    catch (Exception) { } // a subscriber's fault ends its own request, not the server

                    try
                    {
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }

            }
        }


        // FUNCIONES AUXILIARES
        /// <summary>
        /// Crea su propia respuesta
        /// </summary>
        /// <param name="text">Editas el contenido Text |</param>
        /// <param name="Sdat">Value: e.Resdat</param>
        public void SenText(string text, HttpListenerResponse Sdat)
        {
            StreamWriter output = new StreamWriter(Sdat.OutputStream);
            try
            {
                output.Write(text);
            }
            catch (Exception) { }
            finally
            {
                if (output != null)
                {
                    // Disposing the writer flushes the text and also closes the response output
                    // stream, so nothing more can be written to this response.
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// Crea su propia respuesta tipo 'byte[]' es decir 'Array byte'
        /// </summary>
        /// <param name="bytes">Editas el contenido byte[] bytes</param>
        /// <param name="Sdat">Value: e.Resdat</param>
        public void SenDat(byte[] bytes, HttpListenerResponse Sdat)
        {
            try
            {
                Stream Nen = Sdat.OutputStream;
                // Any exception here, including a null array, is swallowed. The stream is left
                // open, so repeated calls append to the same body.
                Nen.Write(bytes, 0, bytes.Length);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Crea su propia redpuesta tipo 'File'
        /// </summary>
        /// <param name="file">Editas la ruta del archivo a enviar</param>
        /// <param name="Sdat">Value: e.Resdat</param>
        public void SenFile(string file, HttpListenerResponse Sdat)
        {
            // A missing file leaves the body empty without raising an error.
            if (!File.Exists(file)) return;
            FileStream NenF = new FileStream(file, FileMode.Open, FileAccess.Read);
            try
            {
                using (BinaryReader reader = new BinaryReader(NenF))
                {
                    byte[] pagedata = reader.ReadBytes((int)NenF.Length);
                    SenDat(pagedata, Sdat);
                }
            }
            finally
            {
                if (NenF != null)
                {
                    // The reader has already closed this stream; a second Dispose has no effect.
                    NenF.Dispose();
                }
            }
        }

        /// <summary>
        /// Devuelve la ip local
        /// </summary>
        /// <param name="Port">Puerto a escuchar. Por lo general siempre es '80'</param>
        /// <param name="isPublic">Mostrar las ip publicas en caso que se tenga más de una ip conectadas</param>
        /// <param name="xy">Variable extra. Por lo general no se cambia el valor</param>
        /// <returns></returns>
        public static List<string> GetIP(int Port, bool isPublic, string xy = "http://")
        {
            string s = "";
            if (Port != 80)
            {
                s = string.Format(":{0}", Port);
            }

            // Each prefix ends with "/", as HttpListener requires.
            List<string> list = new List<string>();
            // guardar url/puerto
            list.Add(string.Format("{2}{0}{1}/", "localhost", s, xy)); // http://localhost{:80}/ http://localhost/
            list.Add(string.Format("{2}{0}{1}/", "127.0.0.1", s, xy)); // http://127.0.0.1{:80}/ http://127.0.0.1/


            // Encontrar Ip interna y externa
            if (isPublic)
            {
                // Si la ip es externa, escuchará por todas las ip y se tendrain que preveer varias
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    // IPv6 text always contains ':', so only IPv4 addresses are added.
                    if (ip.ToString().IndexOf(':') == -1) // Si no tiene los ':' que son de tipo IP v6
                    {
                        list.Add(string.Format("{2}{0}{1}/", ip, s, xy));
                    }

                }
            }
            return list;
        }


        public static List<string> GetIPPublic(int Port, bool isPublic, string xy = "http://")
        {
            string s = "";
            if (Port != 80)
            {
                s = string.Format(":{0}", Port);
            }

            List<string> list = new List<string>();

            // Encontrar Ip interna y externa
            if (isPublic)
            {
                // Si la ip es externa, escuchará por todas las ip y se tendrain que preveer varias
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    if (ip.ToString().IndexOf(':') == -1) // Si no tiene los ':' que son de tipo IP v6
                    {
                        list.Add(string.Format("{2}{0}{1}/", ip, s, xy));
                    }

                }
            }
            return list;
        }
    }
}

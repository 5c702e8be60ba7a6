using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

/// <summary>A web server on this machine, answering each request in turn, for the ad addresses.</summary>
static class Servidor {
	
	public static string Servir (params string[] respuestas)
	{
		TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
		libre.Start();
		string direccion = "http://127.0.0.1:" + ((IPEndPoint) libre.LocalEndpoint).Port + "/";
		libre.Stop();
		HttpListener servidor = new HttpListener();
		servidor.Prefixes.Add(direccion);
		servidor.Start();
		Task.Run(() => {
			foreach(string respuesta in respuestas)
			{
				HttpListenerContext pedido = servidor.GetContext();
				pedido.Response.OutputStream.Write(Encoding.UTF8.GetBytes(respuesta));
				pedido.Response.Close();
			}
			servidor.Close();
		});
		return direccion;
	}
	
	/// <summary>Points the character's ad addresses at the server.</summary>
	public static void Apuntar (personajeMov personaje, string direccion)
	{
		foreach(string campo in new[] { "URL_STRING_HTML", "URL_BANNER_HTML" })
			typeof(personajeMov).GetField(campo, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(personaje, direccion + campo);
	}
}

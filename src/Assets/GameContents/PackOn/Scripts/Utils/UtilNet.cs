/*
 * Resolves this machine's IPv4 address by looking up its own host name in DNS. If several exist,
 * the last one listed is returned. If there are none, an empty string is returned.
 */
using System.Net;
using UnityEngine;

public class UtilNet
{
	public static string clientIP
	{
		get
		{
			var host = Dns.GetHostEntry(Dns.GetHostName());
			var local = string.Empty;
			for (int i = 0; i < host.AddressList.Length; i++)
			{
				if (host.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
				{
					local = host.AddressList[i].ToString();
				}
			}
			return local;
		}
	}
}

/*
 * Holds the server host and port, filled with fixed defaults by the constructor.
 */
using UnityEngine;

public class NetWork  {

    public string remoteHost { get;set;}

    public int remotePort { get; set; }

	public NetWork(){
        remoteHost = "203.0.113.53";
        remotePort = 3456;
	}

}

// Stand-in for the game server, which is not here: it takes each command the game client sends,
// keeps it and prints its ID's name and data. It answers nothing.
using System;
using System.Collections.Generic;
using Server.Protocol;
using AldaRix.GameEngine.Network;

public class GameServer : ITCPClient
{
	/// <summary>Each command received, as its ID's name and data.</summary>
	public List<string> Received = new List<string>();

	public void SendCmd(int cmdID, string cmdData)
	{
		string cmd = (TCPGameServerCmds)cmdID + " " + cmdData;
		Received.Add(cmd);
		Console.WriteLine("server <- " + cmd);
	}
}

using UnityEngine;
using NetSocket;

/// <summary>
/// Holds the game's one socket client and, once a frame, hands what the socket received to the
/// game on the main thread (Connection.Update runs the queued connects, messages, errors and
/// disconnects; MessageHandler then gives each message to the handler MsgManager joined to it).
/// Sits on a persistent object of the first scene.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	public static ClientHandler ClientHandle = new ClientHandler();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// MsgManager joins the message handlers when it is first used; that must be before the
		// first message arrives.
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MsgManager).TypeHandle);
	}

	void Update()
	{
		Connection.Update();
	}
}

/// <summary>Another player on the map, moved by the server's messages.</summary>
public class RemotePlayerController : BaseController
{
	void Awake()
	{
		ObType = ObjectType.RemoteCharacter;
	}
}

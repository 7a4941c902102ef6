/// <summary>The kind of an object in the scene (BaseController.ObType).</summary>
public enum ObjectType
{
	MajorCharacter,
	RemoteCharacter,
	Monster,
	Boss,
	Npc,
	Mount,
	ModelObj,
	Elf,
	Baobao,
	DropItem
}

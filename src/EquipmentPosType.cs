/// <summary>
/// The equipment positions of the item configs ("pos" of an item's conf) as the character screen
/// lays them out: clothes 3 and weapon 6 are the ones the model parts use (EquipModelMgr), the mount
/// wing 8 and the pet 10 are not equipment slots of the screen (OnlineShop, UIExperienceTip).
/// </summary>
public enum EquipmentPosType
{
	pos_cap1 = 1,
	pos_cap2 = 2,
	pos_clothes = 3,
	pos_necklace = 4,
	pos_cuff = 5,
	pos_weapon = 6,
	pos_shoe = 7,
	pos_mountwing1 = 8,
	pos_auxiarmor = 9,
	pos_pet = 10,
	pos_physicalclothes = 11,
	pos_partuqiqi = 12,
	pos_pet_equipment = 13,
	pos_partuqiqi2 = 14,
	pos_baobao_weapon = 15,
	pos_baobao_clothes = 16,
	pos_baobao_cap1 = 17,
	pos_baobao_cap2 = 18,
	pos_baobao_necklace = 19,
	pos_baobao_cuff = 20,
	pos_baobao_shoe = 21
}

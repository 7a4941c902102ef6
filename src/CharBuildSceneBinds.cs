using UnityEngine;

/// <summary>
/// The objects of the character select scene (on "GameObjectBinds"): its camera, where the
/// camera and the model stand at the start (_0_0), and per class (1-4) and sex (1-2) the shown
/// model (named "class_sex"), its own place, its show effect and the camera's place for it, and
/// each class's weapon (class 2 has two). CharacterBuilder finds the fields by name.
/// </summary>
public class CharBuildSceneBinds : MonoBehaviour
{
	public GameObject MainCamera;
	public Transform cameraPos_0_0;
	public Transform charPos_0_0;
	public Transform cameraPos_1_1;
	public GameObject char_1_1;
	public Transform cameraPos_1_2;
	public GameObject char_1_2;
	public Transform cameraPos_2_1;
	public GameObject char_2_1;
	public Transform cameraPos_2_2;
	public GameObject char_2_2;
	public Transform cameraPos_3_1;
	public GameObject char_3_1;
	public Transform cameraPos_3_2;
	public GameObject char_3_2;
	public Transform cameraPos_4_1;
	public GameObject char_4_1;
	public Transform cameraPos_4_2;
	public GameObject char_4_2;
	public Transform charPos_1_1;
	public Transform charPos_1_2;
	public Transform charPos_2_1;
	public Transform charPos_2_2;
	public Transform charPos_3_1;
	public Transform charPos_3_2;
	public Transform charPos_4_1;
	public Transform charPos_4_2;
	public GameObject showeffect_1_1;
	public GameObject showeffect_1_2;
	public GameObject showeffect_2_1;
	public GameObject showeffect_2_2;
	public GameObject showeffect_3_1;
	public GameObject showeffect_3_2;
	public GameObject showeffect_4_1;
	public GameObject showeffect_4_2;
	public GameObject weapon_1_1;
	public GameObject weapon_2_1;
	public GameObject weapon_2_2;
	public GameObject weapon_3_1;
	public GameObject weapon_4_1;
}

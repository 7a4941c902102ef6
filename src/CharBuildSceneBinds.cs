using UnityEngine;

/// <summary>
/// The objects of the character select scene (on "GameObjectBinds"): its camera, where the
/// camera and the model stand at the start (_0_0), and per class (1-4) and sex (1-2) the shown
/// model and the camera's place for it. CharacterBuilder finds the fields by name.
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
}

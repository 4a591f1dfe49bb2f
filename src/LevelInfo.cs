using UnityEngine;

/// <summary>
/// One level's setup, filled in the Inspector and read by GameplayController.
/// </summary>
[System.Serializable]
public class LevelInfo {

	public bool havestartAnimation;
	public GameObject LevelStartAnimation;
	public GameObject cutScene;
	public float waitForStartAnimation;
	public GameObject CarStartPostion;
	public float levelEndTime;
	public string LevelObjectiveText;
	public GameObject[] levelEnableObjects;
	public GameObject[] levelDisAbleObjects;
	public bool isSetMaterail;
	public Material[] MaterailArray;
}

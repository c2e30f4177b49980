using UnityEngine;

/// <summary>
/// One wave of a mission as WaveManager.loadWave builds it: the enemy prefab name for each of the
/// four slots ("Empty" for none) and how many enemies must die before the wave is over.
/// </summary>
[System.Serializable]
public class Wave {
	public int waveNumber;
	public bool isBossWave;
	public bool isFinalBossWave;
	public string enemyL1Prefab;
	public string enemyL2Prefab;
	public string enemyR1Prefab;
	public string enemyR2Prefab;
	public int enemyCount;
}

using UnityEngine;

/// <summary>
/// Named indices of GlobalParam.abirtyBunas.
/// </summary>
public enum Abirty {
	EXPENCESAVE = 23,	//レベルアップコスト減少(%)
}

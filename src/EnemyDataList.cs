using UnityEngine;

/// <summary>
/// One entry of EnemyDataBuilder's encounter table: the monster row, its weight and its rank.
/// </summary>
public class EnemyDataList {

	public int ID;		//MonsterData の行
	public int par;		//出現の重み
	public int rank;	//ランク (HP の倍率%)

	public EnemyDataList(int ID, int par, int rank){
		this.ID = ID;
		this.par = par;
		this.rank = rank;
	}
}

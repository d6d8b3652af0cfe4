/*
 * Animates the gold and gem labels toward GlobalParam.haveGold and haveGem. Start shows the
 * current totals at once; each frame, Update moves any lagging shown value one step sized by its
 * gap, so large changes count up or down over several frames.
 */
using UnityEngine;

public class ShowGold : MonoBehaviour {

	//////////////////加算し続けていく値/////////////////

	double tmpGetGold;
	public UILabel getGoldLabel;
	public TweenScale goldSprite;

	double tmGetGem;
	public UILabel fearyPointLabel;
	public TweenScale gemSprite;


	// Use this for initialization
	void Start () {
		
		tmpGetGold = GlobalParam.haveGold;

		getGoldLabel.text = GlobalParam.NumChangeString(tmpGetGold);

		tmGetGem = GlobalParam.haveGem;

		fearyPointLabel.text = GlobalParam.NumChangeString(tmGetGem);

	}
	
	// Update is called once per frame
	void Update () {

		if(GlobalParam.haveGold != tmpGetGold){
			GetGoldCounter();
		}

		if(GlobalParam.haveGem != tmGetGem){
			GetFearyPointCounter();
		}

	}

	void GetGoldCounter(){

		double gap = GlobalParam.haveGold - tmpGetGold;
		if(gap > 0){
			
			if(gap < 1){
				
				// Gaps under 1, such as fractional gold, snap exactly.
				tmpGetGold = GlobalParam.haveGold;
			} else if(gap < 10){
				// The step shrinks with the gap: 350 goes +100 three times, then +10 five times.
				tmpGetGold += 1;
			} else if(gap < 100){
				tmpGetGold += 10;
			} else if(gap < 1000){
				tmpGetGold += 100;
			} else if(gap < 10000){
				tmpGetGold += 1000;
			} else {
				if((GlobalParam.haveGold - (tmpGetGold - gap * 0.1f)) > 0){
					// From 10000 up the step is a tenth of the gap, e.g. a gap of 50000 adds 5000.
					tmpGetGold += gap * 0.1f;
				} else {
					tmpGetGold += 10000;
				}
			}
		} else if(gap < 0){
			
			if(gap > -1){
				
				tmpGetGold = GlobalParam.haveGold;
			} else if(gap > -10){
				tmpGetGold -= 1;
			} else if(gap > -100){
				tmpGetGold -= 10;
			} else if(gap > -1000){
				tmpGetGold -= 100;
			} else if(gap > -10000){
				tmpGetGold -= 1000;
			} else {
				if((GlobalParam.haveGold - (tmpGetGold + gap * 0.1f)) < 0){
					tmpGetGold += gap * 0.1f;
				} else {
					tmpGetGold -= 10000;
				}
			}
		}


		getGoldLabel.text = GlobalParam.NumChangeString(tmpGetGold);
	}

	void GetFearyPointCounter(){

		double gap = GlobalParam.haveGem - tmGetGem;
		if(gap > 0){
			// Gem steps are 1, 5, 50, 500 or 5000 with no exact snap: a gap of 12 goes +5, then +1
			// seven times.
			if(gap < 10){
				tmGetGem += 1;
			} else if(gap < 100){
				tmGetGem += 5;
			} else if(gap < 1000){
				tmGetGem += 50;
			} else if(gap < 10000){
				tmGetGem += 500;
			} else {
				tmGetGem += 5000;
			}
		} else if(gap < 0){
			
			if(gap > -10){
				tmGetGem -= 1;
			} else if(gap > -100){
				tmGetGem -= 5;
			} else if(gap > -1000){
				tmGetGem -= 50;
			} else if(gap > -10000){
				tmGetGem -= 500;
			} else {
				tmGetGem -= 5000;
			}
		}

		
		fearyPointLabel.text = GlobalParam.NumChangeString(tmGetGem);
	}

}

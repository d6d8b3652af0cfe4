/*
 * Fills a label with one line per ability whose value in GlobalParam.abirtyBunas is nonzero,
 * taking each line's wording from AbirtyText.BuildAbirtyText and leaving out the IDs listed in
 * checkID.
 */
using UnityEngine;

public class AddEffectWindow : MonoBehaviour {

    public UILabel addEffectText;

    private int[] checkID = { 10, 24, 28, 29, 31, 32, 33, 34, 35, 36, 39, 40, 41 };
    private bool hitFlg;

    public void ShowWindow()
    {
        // hitFlg records whether a line has been written yet, so a newline goes only between
        // entries and never before the first.
        hitFlg = false;
        addEffectText.text = string.Empty;
        for (int i = 0; i < GlobalParam.abirtyBunas.Length; ++i)
        {
            double koukaNum = GlobalParam.abirtyBunas[i];
            if (koukaNum != 0 && !CheckShowFlg(i))
            {
                if (hitFlg)
                {
                    addEffectText.text += "\n";
                }
                else
                {
                    hitFlg = true;
                }
                addEffectText.text += AbirtyText.BuildAbirtyText(i, koukaNum);
            }
        }
    }

    /// <summary>
    /// Returns true when id appears in checkID, which makes ShowWindow skip that ability.
    /// </summary>
    private bool CheckShowFlg(int id)
    {
        bool hideFlg = false;

        for (int i = 0; i < checkID.Length; ++i)
        {
            if (id == checkID[i])
            {
                hideFlg = true;
                break;
            }
        }

        return hideFlg;
    }

}

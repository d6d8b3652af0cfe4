/*
 * Animates a pooled floating number and returns it to the pool. StartMove launches the object
 * according to moveType and schedules Destroy. BuffInstanse and DeBuffInstanse instead make Update
 * glide it up or down with a shrinking step.
 */
using UnityEngine;

public class DamageText : MonoBehaviour
{
    public int moveType;

    public Color healColor;

    public SettingManerger setting;

    private bool baffFlg;

    private bool debuffFlg;

    private int upCount = 60;

    public void StartMove()
    {
        switch (moveType)
        {
            case 0:
                // Type 0 throws the text upward with a small random sideways drift and keeps the
                // body's gravity scale, so it arcs. Types 1 and 2 turn gravity off and drift
                // slowly upward in healColor.
                float x = Random.Range(-0.25f, 0.25f);
                float y = Random.Range(2f, 3.25f);
                GetComponent<Rigidbody2D>().velocity = new Vector3(x, y, 0f);
                Invoke("Destroy", 0.7f);
                break;
            case 1:
                GetComponent<Rigidbody2D>().gravityScale = 0f;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0.7f);
                GetComponent<TextMesh>().color = healColor;
                Invoke("Destroy", 1f);
                break;
            case 2:
                // Type 2 starts 0.2 units higher.
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
                GetComponent<Rigidbody2D>().gravityScale = 0f;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0.3f);
                GetComponent<TextMesh>().color = healColor;
                Invoke("Destroy", 1.5f);
                break;
        }
    }

    private void Update()
    {
        if (baffFlg)
        {
            // upCount drops by one per frame from 60, so the step shrinks linearly and movement
            // stops after 60 frames. The first frame moves 0.008 × 59 × deltaTime, about 0.0079 at
            // 60 fps.
            upCount--;
            float riseStep = 0.008f * upCount * Time.deltaTime;
            if (upCount > 0)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + riseStep, 0f);
            }
            else
            {
                // Once upCount reaches zero the position is held, with only z forced to 0.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f);
            }
        }
        else if (debuffFlg)
        {
            upCount--;
            // Uses the same decay as the buff branch with a larger factor, so debuff text falls
            // faster than buff text rises.
            float fallStep = 0.015f * upCount * Time.deltaTime;
            if (upCount > 0)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - fallStep, 0f);
            }
            else
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f);
            }
        }
    }

    public void BuffInstanse()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f);
        baffFlg = true;
    }

    public void DeBuffInstanse()
    {
        // Starts 0.15 units higher before falling.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.15f, 0f);
        debuffFlg = true;
    }

    private void Destroy()
    {
        // Returns the object to the pool rather than destroying it. This relies on setting, which
        // BattleView assigns.
        setting.Pool.ObjDestroy1(gameObject);
    }
}

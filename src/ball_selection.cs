/*
 * Marks balls as owned and saves the chosen one as pl_ball1 in table 6, then lets UpgradeManager
 * refresh; each blockAnimUpd method plays upd on one upgrade block.
 */
using UnityEngine;

/// <summary>
/// The color page: balls 28 to 31 owned and chosen, and the upgrade blocks' animations.
/// </summary>
public class ball_selection : MonoBehaviour
{
    // Owned marks of balls 28, 29, 30 and 31.
    [SerializeField] GameObject[] balls;
    [SerializeField] Animator[] upgrade_blocks;

    public static ball_selection Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void selectBall2()
    {
        selectBall(29);
    }

    public void selectBall3()
    {
        selectBall(30);
    }

    public void selectBall4()
    {
        selectBall(31);
    }

    /// <summary>
    /// Only shows ball 31's mark; the choice is not saved and no refresh runs.
    /// </summary>
    public void selectBall4_restore()
    {
        balls[3].SetActive(true);
    }

    private void selectBall(int id)
    {
        // Ids 28 to 31 map to balls[0] to balls[3], so 30 shows balls[2]; the selectors here pass
        // only 29 to 31.
        balls[id - 28].SetActive(true);
        SavingManager.setData(6, "pl_ball1", id.ToString());
        UpgradeManager.Instance.updateValues();
    }

    public void blockAnimUpd1()
    {
        upgrade_blocks[0].Play("upd");
    }

    public void blockAnimUpd2()
    {
        upgrade_blocks[1].Play("upd");
    }

    public void blockAnimUpd3()
    {
        upgrade_blocks[2].Play("upd");
    }

    public void blockAnimUpd4()
    {
        upgrade_blocks[3].Play("upd");
    }

    public void blockAnimUpd5()
    {
        upgrade_blocks[4].Play("upd");
    }
}

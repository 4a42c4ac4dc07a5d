using UnityEngine;

public static class SoldierMove
{
    /// <summary>
    /// The soldier whose Movement is updating; the walks below move this one.
    /// </summary>
    public static Movement soldier;

    /// <summary>
    /// Walks the soldier on to the middle of its trench, holding fire until it is there.
    /// </summary>
    public static void PlayerWalkInTrench(float moveSpeed)
    {
        Vector3 position = soldier.transform.position;
        float middle = soldier.Trench.transform.position.x;
        soldier.transform.position = new Vector3(Mathf.MoveTowards(position.x, middle, moveSpeed * Time.deltaTime), position.y, position.z);
        soldier.closeToTrenchPlayer = soldier.transform.position.x != middle;
    }

    /// <summary>
    /// Walks the soldier back out of its trench, away from the enemy.
    /// </summary>
    public static void PlayerWalkOutTrench(float moveSpeed)
    {
        soldier.insideTrench = false;
        soldier.transform.position -= (Vector3)soldier.movement * moveSpeed * Time.deltaTime;
    }
}

public static class SoldierMove
{
    public static void PlayerWalkInTrench(float moveSpeed)
    {
    }

    public static void PlayerWalkOutTrench(float moveSpeed)
    {
    }
}

public static class UI
{
    public static void Ammo(int available, int max)
    {
    }
}

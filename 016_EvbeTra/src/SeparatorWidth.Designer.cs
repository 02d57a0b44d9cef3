namespace EvbeTra
{
    public enum SeparatorWidth
    {
        None = 0,
        Weak = 1,
        Normal = 2,
        Strong = 3
    }
}

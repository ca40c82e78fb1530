namespace Common
{
    /// <summary>
    /// Tag names that the run's objects carry.
    /// </summary>
    public static class Tags
    {
        public const string Border = "Border";
        public const string Magnet = "Magnet";
        public const string RoleBoddy = "RoleBoddy";
    }
}

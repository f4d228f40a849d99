namespace MelreNex.CyleBex.Shared.SharedExtensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// ToString of the value, or an empty string for null.
        /// </summary>
        public static string ToNullSafeString(this object value)
        {
            return value?.ToString() ?? string.Empty;
        }
    }
}

namespace MPT2HartCmd2
{
    /// <summary>
    /// The looked-up texts are not shipped, so every key reads as no text.
    /// </summary>
    internal static class StringLookup
    {
        internal static string s(int key)
        {
            return string.Empty;
        }
    }
}

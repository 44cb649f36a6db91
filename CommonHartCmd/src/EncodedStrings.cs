namespace CommonHartCmd
{
    /// <summary>
    /// The encoded texts are not shipped, so every key reads as no text.
    /// </summary>
    internal static class EncodedStrings
    {
        internal static string Get(int key)
        {
            return string.Empty;
        }
    }
}
